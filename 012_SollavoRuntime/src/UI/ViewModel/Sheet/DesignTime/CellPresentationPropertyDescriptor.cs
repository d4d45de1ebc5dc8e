using System;
using System.ComponentModel;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.DesignTime
{
    /// <summary>
    /// Adapts a typed getter and optional setter on the sheet view model to a PropertyDescriptor.
    /// Read-only exactly when no setter is supplied.
    /// </summary>
    public class CellPresentationPropertyDescriptor<T>
        : PropertyDescriptor
    {
        private readonly Func<object, object> _getter;
        private readonly Action<object, object> _setter;
        private object _savedValue;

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
            // Accessors receive the sheet view model, which GetValue and SetValue obtain from the
            // presentation view model's Sheet.
            _getter = o => getter((SheetViewModel)o);

            if (setter != null)
            {
                // The value is cast to T unchecked; a value of another type throws
                // InvalidCastException.
                _setter = (o, v) => setter((SheetViewModel)o, (T)v);
            }
        }

        public override bool CanResetValue(object component)
        {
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
        /// Restores the value captured by the last SetValue. Before any SetValue the saved value is
        /// null, and it is shared across all components using this descriptor.
        /// </summary>
        public override void ResetValue(object component)
        {
            if (_setter == null)
            {
                return;
            }

            _setter(((CellPresentationViewModel)component).Sheet, _savedValue);
        }

        public override void SetValue(object component, object value)
        {
            if (_setter == null)
            {
                return;
            }
            // The current value is captured before writing so that ResetValue can undo this
            // change.
            _savedValue = GetValue(component);
            _setter(((CellPresentationViewModel)component).Sheet, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            // Returning false keeps these properties out of designer serialisation.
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
