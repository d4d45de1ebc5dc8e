using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl
{
    /// <summary>
    /// A named setting handed to targets, formats and processors; names compare without case.
    /// </summary>
    public class Option
    {
        public Option(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; private set; }

        public static Option Create(string name, object value)
        {
            return new Option(name, value);
        }

        /// <summary>
        /// Text values are converted to T ("true" to bool); other values are cast.
        /// </summary>
        public T GetValue<T>()
        {
            if (Value is T) return (T)Value;
            return (T)Convert.ChangeType(Value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The options of a target, format or run, in the order added.
    /// </summary>
    public class Options
    {
        private readonly List<Option> _items = new List<Option>();

        public IEnumerable<Option> Items { get { return _items; } }

        public void Add(Option option)
        {
            _items.Add(option);
        }

        public bool HasOption(string name)
        {
            return _items.Any(o => string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The option last added under the name, or null.
        /// </summary>
        public Option Item(string name)
        {
            return _items.LastOrDefault(o => string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Reads one "name=value" (or "--name=value") option.
        /// </summary>
        public static Option Parse(string option)
        {
            return new DefaultOptionsParser().Parse(new[] { option }).Items.Single();
        }
    }
}
