using System.Collections.Generic;

namespace FenteDor.Taxes
{
    /// <summary>
    /// Supplies prior-year carry-forward data; callers can check GetDataAvailability before calling
    /// GetData with the same query.
    /// </summary>
    public interface ICarryForwardDataProvider
    {
        bool GetDataAvailability(DataProviderQuery query);

        CarryForwardData GetData(DataProviderQuery query);

        /// <summary>
        /// This method pulls form specific binder overrides from the prior year ArchiveCenter files for a client.
        /// </summary>
        /// <param name="clientId">The client's Id.</param>
        /// <returns>Returns a collection of form specificbinder information.</returns>
        IEnumerable<BinderTemplateData> GetPriorYearBinderTemplateData(int clientId);

    }
}
