/*
 * Wraps sequences of LorviLin error and reject details in COM-exposed collections; each class
 * passes the details to ComCollection and adds its own collection interface.
 */
using System.Collections.Generic;
using Sollavo.Etl.ComInterop;
using Sollavo.Etl.LorviLin.Interop;

namespace Sollavo.Etl.LorviLin.Internal
{
    public class ComLorviLinErrorDetailCollection : ComCollection<ILorviLinErrorDetail>, ILorviLinErrorDetailCollection
    {
        public ComLorviLinErrorDetailCollection(IEnumerable<ILorviLinErrorDetail> details) : base(details)
        {
        }
    }

    public class ComLorviLinRejectDetailCollection : ComCollection<ILorviLinRejectDetail>, ILorviLinRejectDetailCollection
    {
        public ComLorviLinRejectDetailCollection(IEnumerable<ILorviLinRejectDetail> details) : base(details)
        {
        }
    }
}
