/*
 * Immutable interop ETL error made of an entry reference, a message and details. The details are
 * wrapped at construction in a ComLorviLinErrorDetailCollection.
 */
using System.Collections.Generic;
using Sollavo.Etl.LorviLin.Interop;

namespace Sollavo.Etl.LorviLin.Internal
{
    public class LorviLinEtlError : ILorviLinEtlError
    {
        private readonly ILorviLinErrorDetailCollection _errorDetails;

        public LorviLinEtlError(ILorviLinEntryReference entryReference, string message,
            IEnumerable<ILorviLinErrorDetail> errorDetails)
        {
            _errorDetails = new ComLorviLinErrorDetailCollection(errorDetails);
            EntryReference = entryReference;
            Message = message;
        }

        public ILorviLinEntryReference EntryReference { get; private set; }
        public string Message { get; private set; }

        public ILorviLinErrorDetailCollection ErrorDetail
        {
            // Every read returns the same wrapper created in the constructor.
            get { return _errorDetails; }
        }
    }
}
