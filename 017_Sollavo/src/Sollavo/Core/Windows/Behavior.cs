/*
 * Supports attachable behaviors that live in dependency properties. SetBehavior refuses to store a
 * behavior on an object that does not match its AssociatedType. UpdateBehavior detaches the old
 * behavior, then pulls the new one off any object it is still attached to before attaching it to
 * the new object. Attach records the object and property before calling OnAttached. Detach calls
 * OnDetaching before clearing them, so overrides can still reach the object in both hooks.
 */
using System;
using System.Windows;

namespace Sollavo.Core.Windows
{
    using System.Windows.Controls;
    using Collections;

    /// <summary>
    /// Represents an element that encapsulates a reusable sub-component.
    /// </summary>
    public abstract class Behavior : DependencyObject
    {
        /// <summary>
        /// Being internal, this constructor lets only types in this assembly derive directly, and
        /// Behavior&lt;T&gt; does so by passing typeof(T).
        /// </summary>
        internal Behavior(Type associatedType)
        {
            AssociatedType = associatedType;
        }

        #region Properties
        protected internal DependencyObject AssociatedObject { get; private set; }
        protected internal DependencyProperty AssociatedProperty { get; private set; }
        public Type AssociatedType { get; private set; }

        #endregion

        #region Methods
        internal void Attach(DependencyObject associatedObject, DependencyProperty associatedProperty)
        {
            AssociatedObject = associatedObject;
            AssociatedProperty = associatedProperty;

            OnAttached();
        }

        internal void Detach()
        {
            OnDetaching();

            AssociatedObject = null;
            AssociatedProperty = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        #endregion

        #region Static Methods


        public static T GetBehavior<T>(DependencyObject obj,
          DependencyProperty prop)
          where T : Behavior
        {
            // A null stored value returns null, and a stored value of another behavior type makes
            // the cast throw InvalidCastException.
            return (T)obj.GetValue(prop);
        }

        public static void SetBehavior<T>(DependencyObject obj,
          DependencyProperty prop,
          T behavior)
          where T : Behavior
        {
            // A null behavior skips the type check, so null can always be stored to clear the
            // property.
            if (behavior != null)
            {
                Type requiredType = behavior.AssociatedType;
                // For example, a behavior whose AssociatedType is Control can go on a Button but
                // not on a bare DependencyObject.
                if (!requiredType.IsAssignableFrom(obj.GetType()))
                    throw new ArgumentException("The specified behavior could not be attached to the specified object.");
            }

            obj.SetValue(prop, behavior);
        }

        public static void UpdateBehavior<T>(DependencyObject obj,
          DependencyProperty prop,
          T oldBehavior,
          T newBehavior)
          where T : Behavior
        {
            if (oldBehavior != null)
            {
                oldBehavior.Detach();
            }

            if (newBehavior != null)
            {
                // Clearing the property on the previous owner removes the behavior there, so one
                // behavior instance is not held by two objects. For example, moving a behavior
                // from element A to element B first sets A's property to null.
                if (newBehavior.AssociatedObject != null)
                    newBehavior.AssociatedObject.SetValue(newBehavior.AssociatedProperty, null);

                // Attach overwrites AssociatedObject and AssociatedProperty with the new object
                // and property.
                newBehavior.Attach(obj, prop);
            }
        }

        #endregion
    }
}
