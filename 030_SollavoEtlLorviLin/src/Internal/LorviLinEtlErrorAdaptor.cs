/*
 * Converts engine IEtlError objects whose reference points at a data slot into interop errors with
 * entry references and detail lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Etl.LorviLin.Interop;

namespace Sollavo.Etl.LorviLin.Internal
{
    public class LorviLinEtlErrorAdaptor
    {
        public ILorviLinEtlError Convert(IEtlError error)
        {
            var reference = error.Reference as IDataSlotErrorReference;

            if (reference == null)
            {
                // A non-slot reference cannot become an entry reference, so the single-error
                // overload rejects it.
                throw new Exception(
                    "Unable to create a ILorviLinEtlError form the " +
                    "passed IEtlError because the reference is not a IDataSlotErrorReference.");
            }

            return new LorviLinEtlError(LorviLinEntryReference.From(reference.Slot), error.Error,
                Convert(error.GetAllDetail()));
        }

        public IEnumerable<ILorviLinEtlError> Convert(IEnumerable<IEtlError> errors)
        {
            // Errors without a slot reference are filtered out first, so this deferred sequence
            // never reaches the exception above. Conversion runs as the sequence is enumerated.
            return errors
                .Where(error => error.Reference is IDataSlotErrorReference)
                .Select(error => Convert(error));
        }

        public IEnumerable<ILorviLinErrorDetail> Convert(IEnumerable<IEtlErrorDetail> detail)
        {
            return detail.Select(d => new LorviLinErrorDetail(d.Name, d.Text)).Cast<ILorviLinErrorDetail>();
        }
    }
}
