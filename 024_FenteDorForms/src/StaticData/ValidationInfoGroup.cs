using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using FenteDor.Forms.Core;

namespace FenteDor.Forms.StaticData
{
    /// <summary>
    /// Collection of Validation Information for a particular XForm 
    /// Package (library).
    /// </summary>
    [XmlRoot( "ValidationInfoGroup" )]
    public sealed class ValidationInfoGroup
    {
        private String _defaultStringValiationRegex = String.Empty;

        private String _defaultNumericValidationRegex = String.Empty;

        private bool _indexed;

        /// <summary>
        /// Keyed by Feature using its default equality, so lookups need the same instances the
        /// registry hands out, and Index swaps them in for exactly that reason.
        /// </summary>
        private Dictionary<Feature, ValidationInfo> _lookup =
            new Dictionary<Feature, ValidationInfo>();

        private Collection<ValidationInfo> _items =
            new Collection<ValidationInfo>();

        #region Constructors
        public ValidationInfoGroup()
        {
        }

        public ValidationInfoGroup( IEnumerable<ValidationInfo> validationItems )
        {
            foreach( ValidationInfo info in validationItems )
            {
                _items.Add( info );
            }
        }
        #endregion

        #region Properties and Accessors
        [XmlElement]
        public String DefaultStringValiationRegex
        {
            get
            {
                return _defaultStringValiationRegex;
            }
            set
            {
                _defaultStringValiationRegex = value;
            }
        }

        [XmlElement]
        public String DefaultNumericValidationRegex
        {
            get
            {
                return _defaultNumericValidationRegex;
            }
            set
            {
                _defaultNumericValidationRegex = value;
            }
        }

        /// <summary>
        /// the ValidationInfo items to add to this group
        /// </summary>
        [XmlArray( ElementName = "Items" )]
        [XmlArrayItem( ElementName = "Info", IsNullable = false, 
            Type = typeof( ValidationInfo ) )]
        public Collection<ValidationInfo> Items
        {
            get { return _items; }
            set
            {
                _items = value ?? new Collection<ValidationInfo>();
            }
        }  
        #endregion

        #region Lookup Implementation
        /// <summary>
        /// Ensure we only index once, so we aren't repeating ourselves during 
        /// deserialization. Makes sense to do this after it's populated, ready
        /// for lookups.
        /// </summary>
        private void Index()
        {
            // Index adds entries with Dictionary.Add, so running it twice would throw on duplicate
            // keys; the flag prevents that.
            if( _indexed == true )
            {
                return; // No need to index multiple times.
            }

            foreach( ValidationInfo info in this.Items )
            {
                // XML deserialization creates new Feature objects, so each is replaced with the
                // registered instance before it is used as a key.
                info.Feature = Features.GetFeature(
                    info.Feature.Scope, info.Feature.Value );
                // Two items for the same feature throw ArgumentException here, which makes a
                // duplicate an error when loading.
                _lookup.Add( info.Feature, info );
            }

            _indexed = true;
        }

        /// <summary>
        /// Returns null when no entry exists. Groups built with a constructor are never indexed, so
        /// they always return null.
        /// </summary>
        public ValidationInfo GetValidationInfo( Feature feature )
        {
            ValidationInfo info = null;
            _lookup.TryGetValue( feature, out info );

            return info;
        }
        #endregion

        #region Loading
        /// <summary>
        /// Load the ValidationInfoGroup given the stream of Xml data.
        /// </summary>
        /// <param name="data">the stream of serialized ValidationInfo group</param>
        /// <returns>a group of deserialized validation infos</returns>
        public static ValidationInfoGroup Read( Stream data )
        {
            XmlSerializer serializer = new XmlSerializer( typeof( ValidationInfoGroup ) );
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTDs are prohibited and no resolver is set, so the XML cannot pull in external
            // entities or documents.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;

            ValidationInfoGroup group;
            using( XmlReader reader = XmlReader.Create( data, settings ) )
            {
                group = (ValidationInfoGroup) serializer.Deserialize( reader );
            }
            // Index runs only after deserialization finishes, because Items is filled during
            // Deserialize.
            group.Index();

            return group;
        }

        /// <summary>
        /// Loads the validation info based on the pacakge name into the 
        /// runtime resources
        /// </summary>
        /// <param name="resources">the resources to ask for the resource</param>
        /// <param name="packageName">the full package name of the xform library</param>
        /// <returns>a fully loaded ValidationInfoGroup or null.</returns>
        public static ValidationInfoGroup Load( 
            IRuntimeResources resources, String packageName )
        {
            // For example, package "Acme.Tax" looks for "ValidationInfo.Acme.Tax.xml". A missing
            // resource returns null instead of throwing.
            String resource = String.Format( "ValidationInfo.{0}.xml", packageName );

            if( !resources.ResourceExists( resource ) )
            {
                return null;
            }

            using( System.IO.Stream stream = resources.GetResourceData( resource ) )
            {
                return ValidationInfoGroup.Read( stream );
            }
        } 
        #endregion
    }
}
