using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl
{
    /// <summary>
    /// A named list of items.
    /// </summary>
    public class Pool<TItem> : IPool<TItem>
    {
        private readonly List<TItem> _items = new List<TItem>();

        public Pool(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public int Count => _items.Count;

        public IList<TItem> Items => _items;

        public void Add(TItem item)
        {
            _items.Add(item);
        }

        public bool Remove(TItem item)
        {
            return _items.Remove(item);
        }
    }

    /// <summary>
    /// Bindings from source slots to destination slots. A slot finds the bindings whose chosen
    /// side names the same segments, whatever their copies.
    /// </summary>
    public class BindingPool : Pool<Binding>, IBindingPool
    {
        public BindingPool(string name) : base(name)
        {
        }

        public IEnumerable<Binding> GetBindings(DataSlot slot, BindingSelector selector)
        {
            var key = slot.ToNonInstanceSlot();
            return Items.Where(b => (selector == BindingSelector.Source ? b.Source : b.Destination).ToNonInstanceSlot() == key).ToList();
        }
    }

    /// <summary>
    /// A named list of slots.
    /// </summary>
    public class DataSlotPool : Pool<DataSlot>, IDataSlotPool
    {
        public DataSlotPool(string name) : base(name)
        {
        }
    }
}
