/*
 * Gives each cell presentation view model a CellPresentationTypeDescriptor, so property inspection
 * shows its custom property list.
 */
using System;
using System.ComponentModel;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using HorizontalAlignment = Sollavo.Runtime.Presentation.HorizontalAlignment;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.DesignTime
{
    public class CellPresentationViewModelTypeDescriptionProvider
        : TypeDescriptionProvider
    {
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, Object instance)
        {
            // An instance that is not a CellPresentationViewModel makes this cast throw.
            return new CellPresentationTypeDescriptor((CellPresentationViewModel)instance);
        }
    }
}
