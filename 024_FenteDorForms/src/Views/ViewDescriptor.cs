/*
 * Lightweight summary of a ViewDefinition that carries its identity, naming and shortcut fields
 * but none of its layout, stored as XML attributes. PopulateFrom copies the values across from a
 * definition, and ViewFamily keeps a list of these descriptors and indexes them by PrimaryForm.
 */
namespace FenteDor.Forms.Views
{
    using System;
    using System.Globalization;
    using System.Xml.Serialization;
    using FenteDor.Forms.Core;

    [Serializable]
    public class ViewDescriptor : Descriptor<ViewDefinition>
    {
        string _packageName;
        string _cultureName;
        string _familyName;
        string _name;
        string _longName;
        string _primaryForm;
        string _classification;
        string _shortCut;
        string _shortDescription;
        Guid _id;
        Guid _familyId;

        public ViewDescriptor()
        {
        }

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

        /// <summary>
        /// CultureInfo.GetCultureInfo returns a cached read-only instance, unlike
        /// ViewDefinition.Culture, which builds a new one each time; a null or unknown culture name
        /// throws here.
        /// </summary>
        [XmlIgnore]
        public CultureInfo Culture
        {
            get
            {
                return CultureInfo.GetCultureInfo(_cultureName);
            }
        }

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

        [XmlAttribute("culture")]
        public string CultureName
        {
            get
            {
                return _cultureName;
            }
            set
            {
                _cultureName = value;
            }
        }

        [XmlAttribute("family")]
        public string FamilyName
        {
            get
            {
                return _familyName;
            }
            set
            {
                _familyName = value;
            }
        }
        [XmlAttribute("familyId")]
        public Guid FamilyId
        {
            get
            {
                return _familyId;
            }
            set
            {
                _familyId = value;
            }
        }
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

        [XmlAttribute("displayName")]
        public string DisplayName
        {
            get
            {
                return _longName;
            }
            set
            {
                _longName = value;
            }
        }

        [XmlAttribute("primaryFormName")]
        public string PrimaryForm
        {
            get
            {
                return _primaryForm;
            }
            set
            {
                _primaryForm = value;
            }
        }

        [XmlAttribute("classification")]
        public string Classification
        {
            get
            {
                return _classification;
            }
            set
            {
                _classification = value;
            }
        }

        [XmlAttribute("shortcut")]
        public string Shortcut
        {
            get
            {
                return _shortCut;
            }
            set
            {
                _shortCut = value;
            }
        }
        [XmlAttribute("displayShortcut")]
        public string DisplayShortcut
        {
            get
            {
                return _shortDescription;
            }
            set
            {
                _shortDescription = value;
            }
        }

        /// <summary>
        /// Copies ten properties from the definition; FamilyId is not among them, so it keeps
        /// whatever it held before, which is Guid.Empty for a new descriptor. The copied values are
        /// strings and Guids, so later edits to the definition do not show here. A null item throws
        /// NullReferenceException on the first line.
        /// </summary>
        public override void PopulateFrom(ViewDefinition item)
        {
            Id = item.Id;
            CultureName = item.CultureName;
            Classification = item.Classification;
            FamilyName = item.FamilyName;
            DisplayName = item.DisplayName;
            Name = item.Name;
            PackageName = item.PackageName;
            PrimaryForm = item.PrimaryForm;
            Shortcut = item.Shortcut;
            DisplayShortcut = item.DisplayShortcut;
        }
    }
}
