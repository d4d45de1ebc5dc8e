using System.Windows;

namespace Sollavo.Core.Windows
{
    using System.Windows.Controls;
    using Collections;

    /// <summary>
    /// Represents an element that encapsulates a reusable sub-component.
    /// </summary>
    public abstract class Behavior<T> : Behavior
        where T : DependencyObject
    {
        /// <summary>
        /// Passes T as the required type, so SetBehavior rejects objects not assignable to T and
        /// the cast below cannot fail.
        /// </summary>
        protected Behavior()
            : base(typeof(T))
        {
        }

        #region Properties

        /// <summary>
        /// Gets the object to which the behavior is attached.
        /// </summary>
        protected new T AssociatedObject
        {
            // Returns null while the behavior is detached.
            get { return (T)base.AssociatedObject; }
        }

        #endregion
    }
}
