/*
 * Contracts for a pool of bindings queried by slot, the data elements and element sets that flow
 * through it, and an error reference tied to a slot.
 */
using System.Collections.Generic;
using Sollavo.Etl.Model;

namespace Sollavo.Etl
{
    public enum BindingSelector
    {
        Source,
        Destination
    }

    public interface IBindingPool : IPool<Binding>
    {
        /// <summary>
        /// The BindingSelector argument picks which side of a binding, source or destination, the
        /// given slot is matched against.
        /// </summary>
        IEnumerable<Binding> GetBindings(DataSlot slot, BindingSelector selector);
    }

    public interface IDataElement
    {
        /// <summary>
        /// Original links an element to the element it was produced from.
        /// </summary>
        IDataElement Original { get; }

        DataSlot Slot { get; }

        object Value { get; }

        bool IsEtlSystemElement { get; }

        int Order { get; }

        IDataElement RootOriginal { get; }
    }

    public interface IDataElementSet
    {
        IEnumerable<IDataElement> Elements { get; }

        bool HasData { get; }

        void Add(IDataElement element);

        bool ContainsElementWithSlot(DataSlot slot);
    }

    public interface IDataSlotErrorReference : IErrorReference
    {
        DataSlot Slot { get; }
    }
}
