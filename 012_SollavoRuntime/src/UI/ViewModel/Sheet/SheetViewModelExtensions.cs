/*
 * Declares view-model types for sheet interaction: a selection hierarchy in which each selection
 * carries a ViewModel and narrows to rectangular and range selections, an abstract cell editing
 * control with begin, end and cancel, a container of selections, a focus coordinator holding the
 * focused cell, sheet, graphic and other objects, a formula editor model, and a scroll control
 * with a position and bounds. Every type derives from ViewModelBase.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Sollavo.Core;
using Sollavo.Core.Matrix;
using Sollavo.Core.Model;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class Selection : ViewModelBase
    {
        public ViewModelBase ViewModel { get; set; }
    }

    public class RectangularSelection : Selection
    {
        public void ExtendRight()
        {
        }
    }

    public class RangeSelection : RectangularSelection
    {
        /// <summary>
        /// With no access modifier this property is private to RangeSelection.
        /// </summary>
        MatrixRange Range { get; set; }
    }

    public abstract class CellEditControlModel : ViewModelBase
    {
        public abstract object TextSelection { get; }
        public bool IsVisible { get; set; }
        public abstract bool IsEditing { get; }

        public abstract void CancelEdit();
        public abstract void EndEdit();
        public abstract void BeginEdit();
    }

    public abstract class Selections : ViewModelBase
    {
        public ObservableCollection<Selection> Items { get; set; }

        public void Add(ViewModelBase item)
        {
            
        }

        public void Add(IEnumerable<ViewModelBase> items)
        {
        }
    }

    public abstract class ApplicationFocusCoordinator : ViewModelBase
    {
        /// <summary>
        /// Private setters here and on FocusedSheetModel and FocusedOtherThing mean only this class
        /// can change them, while FocusedObject, FocusedCell and FocusedGraphic are settable by
        /// anyone.
        /// </summary>
        public CellElement FocusedCellModel { get;private set; }
        public SheetViewModel FocusedSheetModel { get; private set; }
        public object FocusedObject { get; set; }
        public ICell FocusedCell { get; set; }
        public Presentation.IGraphic FocusedGraphic { get; set; }
        public object FocusedOtherThing { get; private set; }
    }

    public abstract class FormulaEditorViewModel : ViewModelBase
    {
        public string Formula { get; set; }

        public ICell ActiveCell { get; set; }

    }

    public class ScrollControl : ViewModelBase
    {
        public double Pos { get; set; }
        /// <summary>
        /// Min and Max can only be set inside ScrollControl, while Pos is open to any caller.
        /// </summary>
        public double Min { get; private set; }
        public double Max { get; private set; }
    }

}
