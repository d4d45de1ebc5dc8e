/*
 * Groups the descriptors of related views under one family id and name, together with the names of
 * the modules the family depends on, and reads and writes the whole group as XML through
 * XmlSerializer. GetViewsForPrimaryForm builds a case-insensitive index from Members on its first
 * call and answers later calls from that index. A lock ensures that only one thread builds the
 * index.
 */
namespace FenteDor.Forms.Views
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Xml.Serialization;
    using FenteDor.Forms.Core;
    using Wintellect.PowerCollections;

    [Serializable]
    [XmlRoot(ElementName = "viewfamily", IsNullable = false)]
    public class ViewFamily
    {
        /// <summary>
        /// Built lazily from Members and never rebuilt, so descriptors added to or removed from
        /// Members after the first lookup, or a replaced Members collection, are not seen; being
        /// private, it is not part of the XML form.
        /// </summary>
        private MultiDictionary<string, ViewDescriptor> _viewsByPrimaryForm;

        private Guid _id;

        [XmlAttribute("id")]
        public Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        string _name;
        [XmlAttribute("name")]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        string _packageName;
        [XmlAttribute("package")]
        public string PackageName
        {
            get
            {
                return _packageName;
            }
            set
            {
                _packageName = value;
            }
        }

        Collection<ViewDescriptor> _members = new Collection<ViewDescriptor>();
        [XmlArrayItem(ElementName = "descriptor", IsNullable = false, Type = typeof(ViewDescriptor))]
        [XmlArray("familyMembers", IsNullable = false)]
        public Collection<ViewDescriptor> Members
        {
            get
            {
                return _members;
            }
            set
            {
                _members = value;
            }
        }

        Collection<string> _dependentModules = new Collection<string>();
        [XmlArrayItem(ElementName = "module", IsNullable = false)]
        [XmlArray("dependsOnModules", IsNullable = false)]
        public Collection<string> DependentModules
        {
            get
            {
                return _dependentModules;
            }
            set
            {
                _dependentModules = value;
            }
        }

        /// <summary>
        /// Keys compare with OrdinalIgnoreCase, so "Invoice" and "INVOICE" find the same views. The
        /// false argument tells the multi-dictionary not to keep duplicate values under one key.
        /// The null check is repeated inside the lock so that a second thread waiting on it does
        /// not rebuild the index.
        /// </summary>
        public ICollection<ViewDescriptor> GetViewsForPrimaryForm(string primaryFormName)
        {
            if (_viewsByPrimaryForm == null)
            {
                lock (_sync)
                {
                    if (_viewsByPrimaryForm == null)
                    {
                        MultiDictionary<string, ViewDescriptor> dictionary =
                            new MultiDictionary<string, ViewDescriptor>(false, StringComparer.OrdinalIgnoreCase);
                        foreach (ViewDescriptor descriptor in Members)
                        {
                            dictionary.Add(descriptor.PrimaryForm, descriptor);
                        }
                        _viewsByPrimaryForm = dictionary;
                    }
                }
            }
            return _viewsByPrimaryForm[primaryFormName];
        }

        /// <summary>
        /// Set by its initializer, which also runs when XmlSerializer creates the object through
        /// the public constructor, so families loaded from XML have an object to lock on.
        /// </summary>
        private object _sync = new object(); // synchronization object for multithreaded access

        public ViewFamily()
        {
        }

        /// <summary>
        /// A new XmlSerializer is created on each call; Deserialize reads from the stream's current
        /// position and leaves the stream open.
        /// </summary>
        public static ViewFamily Load(Stream stream)
        {
            XmlSerializer serializer =
                new XmlSerializer(typeof(ViewFamily));
            return ((ViewFamily)serializer.Deserialize(stream));
        }

        public static ViewFamily Load(byte[] data)
        {
            using (Stream stream = new MemoryStream(data))
            {
                return Load(stream);
            }
        }

        /// <summary>
        /// Writes the public properties as the viewfamily element; the caller keeps ownership of
        /// the stream, which is not closed here.
        /// </summary>
        public void Save(Stream stream)
        {
            XmlSerializer serializer =
                new XmlSerializer(typeof(ViewFamily));
            serializer.Serialize(stream, this);
        }
    }
}
