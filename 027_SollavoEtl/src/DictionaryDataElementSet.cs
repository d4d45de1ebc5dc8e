/*
 * Keeps data elements keyed by their slot, so at most one element per equal slot is held and a
 * later add replaces an earlier one.
 */
namespace Sollavo.Etl
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Simple dictionary backed <see cref="IDataElementSet"/>.
    /// </summary>
    public class DictionaryDataElementSet : IDataElementSet
    {
        private readonly IDictionary<DataSlot, IDataElement> _elements
            = new Dictionary<DataSlot, IDataElement>( EqualityComparer<DataSlot>.Default );

        public DictionaryDataElementSet()
        {
        }

        /// <summary>
        /// The supplied dictionary is used as-is, with whatever key comparer it was built with,
        /// instead of the default DataSlot equality.
        /// </summary>
        public DictionaryDataElementSet( IDictionary<DataSlot, IDataElement> elements )
        {
            _elements = elements;
        }

        #region Implementation of IDataElementSet

        public IEnumerable<IDataElement> Elements
        {
            get { return _elements.Values; }
        }

        public bool HasData
        {
            get { return _elements.Count > 0; }
        }

        public void Add( IDataElement element )
        {
            // Indexer assignment overwrites any element already stored under an equal slot rather
            // than throwing on a duplicate.
            _elements[element.Slot] = element;
        }

        public bool ContainsElementWithSlot( DataSlot slot )
        {
            return _elements.Keys.Contains( slot );
        }

        #endregion
    }
}
