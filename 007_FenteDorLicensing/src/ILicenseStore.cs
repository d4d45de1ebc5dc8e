/*
 * Contract for persisting licenses, with each call scoped to a context string that partitions the
 * stored set.
 */
using System.Collections.Generic;

namespace FenteDor.Licensing
{
    public interface ILicenseStore
    {
        void Add(string context, SoftwareLicense license);
        void Remove(string context, SoftwareLicense license);
        ICollection<SoftwareLicense> GetAll(string context);
    }
}
