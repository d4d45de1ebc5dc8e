/*
 * Base for wrappers that keep an inner object for reads. Subclasses throw the ReadOnly exception,
 * a fresh NotSupportedException each time, from members that would change it.
 */
using System;

namespace Sollavo.Runtime.Presentation.Standard
{
    public abstract class ReadonlyProxy<T>
    {
        private readonly T _inner;

        protected ReadonlyProxy(T inner)
        { _inner = inner; }

        protected static Exception ReadOnly
        { get { return new NotSupportedException("Object is Read Only!"); } }

        protected T Inner
        { get { return _inner; } }
    }
}
