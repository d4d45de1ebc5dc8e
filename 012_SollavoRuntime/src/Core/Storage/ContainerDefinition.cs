/*
 * Describes one container type: the factory and metadata reader and writer its containers use,
 * plus the definitions allowed for child containers and contents, each keyed by the text of its
 * item type. Definitions nest, so a tree of them mirrors the tree of stored containers.
 */
using System.Collections.Generic;
using Sollavo.Core.Values;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// A container type: how its containers are kept, their metadata file, and the types of child
    /// containers and contents they may hold.
    /// </summary>
    public class ContainerDefinition
    {
        /// <summary>
        /// Keyed by the item type's text, so two Variants with the same text name the same type.
        /// </summary>
        private readonly Dictionary<string, ContainerDefinition> _containerTypes = new Dictionary<string, ContainerDefinition>();
        private readonly Dictionary<string, ContentDefinition> _contentTypes = new Dictionary<string, ContentDefinition>();

        public ContainerDefinition(IContainerFactory containerFactory, IDescriptorReader metadataReader, IDescriptorWriter metadataWriter)
        {
            ContainerFactory = containerFactory;
            MetadataReader = metadataReader;
            MetadataWriter = metadataWriter;
        }

        public IContainerFactory ContainerFactory { get; private set; }

        public IDescriptorReader MetadataReader { get; private set; }

        public IDescriptorWriter MetadataWriter { get; private set; }

        internal IDictionary<string, ContainerDefinition> ContainerTypes
        {
            get { return _containerTypes; }
        }

        internal IDictionary<string, ContentDefinition> ContentTypes
        {
            get { return _contentTypes; }
        }

        public void AddContainerType(Variant itemType, ContainerDefinition definition)
        {
            // Dictionary.Add throws on a type text that was already added, so each child type can
            // be defined only once per container type.
            _containerTypes.Add(itemType.AsString, definition);
        }

        public void AddContentType(Variant itemType, ContentDefinition definition)
        {
            _contentTypes.Add(itemType.AsString, definition);
        }
    }
}
