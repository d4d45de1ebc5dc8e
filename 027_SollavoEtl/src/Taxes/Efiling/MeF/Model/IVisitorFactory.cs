using Sollavo.Etl.Model;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model
{
    /// <summary>
    /// Interface for creating visitor factories for the SollavoMeF target export provider.
    /// </summary>
    public interface IVisitorFactory
    {
        /// <summary>
        /// Creates a visitor that is responsible for post-processing data.
        /// </summary>
        /// <returns>The <see cref="IValueNodeVisitor{MefValueNode}"/>.</returns>
        IValueNodeVisitor<MefValueNode> CreateVisitor();
    }
}
