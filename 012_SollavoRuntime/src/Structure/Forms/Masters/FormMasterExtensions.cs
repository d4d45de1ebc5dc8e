/*
 * Copies a stored form master's static calcs and then its form presentation into another master,
 * loading each from the source and saving it into the destination.
 */
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Structure.Forms.Static;

namespace Sollavo.Runtime.Structure.Forms.Masters
{
    public static class FormMasterExtensions
    {
        public static IStoredFormMaster CopyInto(this IStoredFormMaster master, IFormMasterRepository destinationRepository)
        {
            bool created;
            // The copy is saved into an existing master with the same Id if the repository already
            // has one; created is not used.
            var newMaster = destinationRepository.Masters.GetOrCreateItem(master.Id, out created);
            return CopyInto(master, newMaster);
        }

        public static IStoredFormMaster CopyInto(this IStoredFormMaster srcMaster, IStoredFormMaster dstMaster)
        {
            var staticCalcForm = srcMaster.LoadStaticCalcs();
            dstMaster.SaveStaticCalcs(staticCalcForm);

            var formPresentation = srcMaster.LoadFormPresentation();
            dstMaster.SaveFormPresentation(formPresentation);

            return dstMaster;
        }
    }
}
