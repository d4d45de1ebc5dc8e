/*
 * Ushort axis codes for formset domains, grouped as model factory domains and model element
 * references.
 */
namespace Sollavo.Runtime.Structure.Forms.Common
{
    public enum FormsetDomainAxes : ushort
    {
        // model factoy domains
        //------------------------------------------------------
        Formset = 10,
        Form,
        Sheet,
        Cell,
        LocalName,
        GlobalName,
        Metadata,
        Master,
        NamedCell,

        // model element references
        //------------------------------------------------------
        CurrentFormset = 19,
        /// <summary>
        /// Implicit values continue from the explicit 19, so CurrentForm is 20 and the run ends at
        /// FormPresentation, which is 28. The first group runs from Form at 11 to NamedCell at 18,
        /// so the two ranges never overlap.
        /// </summary>
        CurrentForm,
        CurrentSheet,
        FormsetView,
        FormView,
        SheetView,
        SheetViewInstance,
        ElementView,
        PositionedCell,
        FormPresentation,
    }
}
