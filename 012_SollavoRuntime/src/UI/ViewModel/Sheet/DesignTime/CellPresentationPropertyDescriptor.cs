/*
 * Exposes one sheet-level setting as a property of a cell presentation view model. Get and set
 * take the component's Sheet and pass it to the supplied delegates; without a setter the property
 * is read-only. Before each write, the current value is stored against the sheet's selected cell
 * presentation, so that ResetValue can later put it back. The stored values are held weakly and
 * disappear when their cell presentation is collected.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.DesignTime
{
    public class CellPresentationPropertyDescriptor<T>
        : PropertyDescriptor
    {
        private readonly Func<object, object> _getter;
        private readonly Action<object, object> _setter;
        /// <summary>
        /// Holds at most one earlier value per cell presentation, keyed by the selected cell at the
        /// time of the write.
        /// </summary>
        private readonly ConditionalWeakTable<object, object> _savedValues = new ConditionalWeakTable<object, object>();

        public CellPresentationPropertyDescriptor(
            string name,
            string categoryName,
            string description,
            Func<SheetViewModel, T> getter,
            Func<SheetViewModel, T, bool> setter = null)
            : base(
                name,
                new Attribute[]
                    {
                        new CategoryAttribute(categoryName),
                        new DescriptionAttribute(description)
                    })
        {
            // The component's Sheet must be a SheetViewModel, or the cast throws
            // InvalidCastException.
            _getter = o => getter((SheetViewModel)o);

            if (setter != null)
            {
                // The incoming value is cast to T, so a value of another type throws.
                _setter = (o, v) => setter((SheetViewModel)o, (T)v);
            }
        }

        public override bool CanResetValue(object component)
        {
            // Reset is offered whenever the property is writable, even before anything has been
            // saved.
            return !IsReadOnly;
        }

        public override object GetValue(object component)
        {
            if (_getter != null)
            {
                return _getter(((CellPresentationViewModel)component).Sheet);
            }
            return null;
        }

        /// <summary>
        /// Restores the value captured by the last SetValue on the same cell. Before any SetValue
        /// on that cell there is nothing to restore and nothing is written.
        /// </summary>
        public override void ResetValue(object component)
        {
            if (_setter == null)
            {
                return;
            }

            var sheet = ((CellPresentationViewModel)component).Sheet;
            object saved;
            if (sheet.SelectedCellPresentation == null || !_savedValues.TryGetValue(sheet.SelectedCellPresentation, out saved))
            {
                return;
            }

            _setter(sheet, saved);
        }

        public override void SetValue(object component, object value)
        {
            if (_setter == null)
            {
                return;
            }
            var sheet = ((CellPresentationViewModel)component).Sheet;
            if (sheet.SelectedCellPresentation != null)
            {
                // ConditionalWeakTable.Add throws on an existing key, so the old entry is removed
                // first. Only the latest earlier value is kept: starting at 8 and setting 10, then
                // 12, leaves 10 to restore.
                _savedValues.Remove(sheet.SelectedCellPresentation);
                // Read before the setter runs, so it captures the value being replaced.
                _savedValues.Add(sheet.SelectedCellPresentation, GetValue(component));
            }
            _setter(sheet, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            // Values are never marked for serialization.
            return false;
        }

        public override Type ComponentType
        {
            get { return typeof(CellPresentationViewModel); }
        }

        public override bool IsReadOnly
        {
            get { return _setter == null; }
        }

        public override Type PropertyType
        {
            get { return typeof(T); }
        }
    }
}
