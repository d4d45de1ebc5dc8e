/*
 * Converts a stored form master into another repository: the master with the same Id is fetched or
 * created there, then the converter fills it using the given presentation and static calc
 * factories.
 */
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Standard;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Forms.Static;
using Sollavo.Runtime.Structure.Forms.Static.Standard;

namespace Sollavo.Runtime.Structure.Forms.Conversion
{
    public static class FormMasterConversionExtensions
    {
        public static IStoredFormMaster ConvertInto(
            this IStoredFormMaster master,
            IFormMasterRepository destinationRepository,
            IFormMasterConverter converter
            )
        {
            // Uses the standard presentation and static calc factories when the caller supplies
            // none.
            return ConvertInto(master, destinationRepository, converter,
                new StandardFormPresentationFactory(), new StandardStaticCalcFactory());
        }

        public static IStoredFormMaster ConvertInto(
            this IStoredFormMaster master,
            IFormMasterRepository destinationRepository,
            IFormMasterConverter converter,
            IFormPresentationFactory formPresentationFactory,
            IStaticCalcFormFactory staticCalcFormFactory
            )
        {
            bool created;
            // The created flag is ignored, so an existing master is converted just like a new one;
            // the source contributes only its Id in this method.
            IStoredFormMaster destination = destinationRepository.Masters.GetOrCreateItem(
                master.Id, out created);
            converter.Convert(destination, formPresentationFactory, staticCalcFormFactory);
            return destination;
        }
    }
}
