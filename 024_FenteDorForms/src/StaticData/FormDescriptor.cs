namespace FenteDor.Forms.StaticData
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using FenteDor.Forms.Core;
    using System.Linq;

    /// <summary>
    /// FormDescriptor class provides information about a particular form in a module
    /// </summary>
    [Serializable]
    public class FormDescriptor : Descriptor<FormStaticData>
    {
        private Int32 _id;
        private Int32 _pageNumber;
        private String _name;
        private ElementReference _reference;
        private FormDescriptor _parent;
        private Int32 _totalCopies;
        private String _moduleName;
        private String _moduleDescription;

        private String _referenceText = String.Empty;
        private FormStatus _status = FormStatus.Unloaded;
        private Boolean _isSpawnable;
        private Boolean _isRemovable;
        private Int32 _formGroupNumber;
        private Boolean _isSupporting;
        private Boolean _isInBaseModule;
        private Boolean _isInternal;
        private Boolean _isScratchpad;
        private Boolean _isWorksheet;
        private Boolean _isStatement;
        private Boolean _isLinkableOnly;
        private Boolean _isEfileable;

        public FormDescriptor()
        {

        }

        /// <summary>
        /// Returns the form Id
        /// </summary>
        [XmlAttribute("Id")]
        public Int32 Id
        {
            get { return _id; }
            private set { _id = value; }
        }

        /// <summary>
        /// Returns the page no.
        /// </summary>
        [XmlAttribute("PageNumber")]
        public Int32 PageNumber
        {
            get { return _pageNumber; }
            private set { _pageNumber = value; }
        }

        /// <summary>
        /// Returns the form name as defined in the VML file
        /// </summary>
        [XmlAttribute("Name")]
        public String Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        /// <summary>
        /// Returns reference of the form
        /// </summary>
        [XmlElement("Reference")]
        public ElementReference Reference
        {
            get { return _reference; }
            internal set { _reference = value; }
        }

        /// <summary>
        /// Returns reference of the parent form
        /// </summary>
        [XmlElement("Parent")]
        public FormDescriptor Parent
        {
            get { return _parent; }
            internal set { _parent = value; }
        }

        /// <summary>
        /// Returns the form copy
        /// </summary>
        [XmlAttribute("TotalCopies")]
        public Int32 TotalCopies
        {
            get { return _totalCopies; }
            internal set { _totalCopies = value; }
        }

        /// <summary>
        /// Returns the module name from the reference text of the form, if any
        /// </summary>
        [XmlElement("ReferenceText")]
        public String ReferenceText
        {
            get { return _referenceText; }
            internal set { _referenceText = value; }
        }

        /// <summary>
        /// Returns the form's module name
        /// </summary>
        [XmlElement("ModuleName")]
        public String ModuleName
        {
            get { return _moduleName; }
            private set { _moduleName = value; }
        }

        /// <summary>
        /// Returns the destription name of the form module
        /// </summary>
        [XmlElement("ModuleDescription")]
        public String ModuleDescription
        {
            get { return _moduleDescription; }
            private set { _moduleDescription = value; }
        }

        /// <summary>
        /// Returns the status of the form
        /// </summary>
        [XmlAttribute("Status")]
        public FormStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Returns a flag indicating true/false whether the form is spawnable or not
        /// </summary>
        [XmlAttribute("IsSpawnable")]
        public Boolean IsSpawnable
        {
            get { return _isSpawnable; }
            set { _isSpawnable = value; }
        }

        /// <summary>
        /// Returns a flag indicating true/false whether the form is removable or not
        /// </summary>
        [XmlAttribute("IsRemovable")]
        public Boolean IsRemovable
        {
            get { return _isRemovable; }
            set { _isRemovable = value; }
        }

        /// <summary>
        /// Returns the form's group number
        /// </summary>
        [XmlAttribute("FormGroupId")]
        public Int32 FormGroupNumber
        {
            get { return _formGroupNumber; }
            set { _formGroupNumber = value; }
        }

        /// <summary>
        /// Returns a flag indicating true/false whether the form is supporting or not
        /// </summary>
        [XmlAttribute("IsSupporting")]
        public Boolean IsSupporting
        {
            get { return _isSupporting; }
            set { _isSupporting = value; }
        }

        /// <summary>
        /// Returns a flag indicated the module is base or not
        /// </summary>
        [XmlAttribute("IsInBaseModule ")]
        public Boolean IsInBaseModule
        {
            get { return _isInBaseModule; }
            set { _isInBaseModule = value; }
        }

        /// <summary>
        /// Returns a flag indication true/false whether the form is internal or not
        /// </summary>
        [XmlAttribute("IsInternal")]
        public Boolean IsInternal
        {
            get { return _isInternal; }
            set { _isInternal = value; }
        }

        /// <summary>
        /// Returns a flag indicating true/false whether the form is scratchpad or not
        /// </summary>
        [XmlAttribute("IsScratchpad")]
        public Boolean IsScratchpad
        {
            get { return _isScratchpad; }
            set { _isScratchpad = value; }
        }

        /// <summary>
        /// Returns a flag indicating true/false whether the form is worksheet or not
        /// </summary>
        [XmlAttribute("IsWorksheet")]
        public Boolean IsWorksheet
        {
            get { return _isWorksheet; }
            set { _isWorksheet = value; }
        }

        /// <summary>
        /// Returns a flag indicating true/false whetherthe form is statement or not
        /// </summary>
        [XmlAttribute("IsStatement")]
        public Boolean IsStatement
        {
            get { return _isStatement; }
            set { _isStatement = value; }
        }

        /// <summary>
        /// Returns a flag indicating true/false whether the form is linkable only or not
        /// </summary>
        [XmlAttribute("IsLinkableOnly")]
        public Boolean IsLinkableOnly
        {
            get { return _isLinkableOnly; }
            set { _isLinkableOnly = value; }
        }

        /// <summary>
        /// Returns a flag indicating true/false whether the form is Efileable only or not
        /// </summary>
        [XmlAttribute("IsEfileable")]
        public Boolean IsEfileable
        {
            get { return _isEfileable; }
            private set { _isEfileable = value; }
        }

        /// <summary>
        /// Returns a flag indicating true/false whether the reference is instance descriptor or not
        /// </summary>
        [XmlIgnore]
        public Boolean IsInstanceDescriptor
        {
            get
            {
                return Reference.IsInstanceReference;
            }
        }

        /// <summary>
        /// Returns a flag indicating true/false whether the form is loaded or not
        /// </summary>
        [XmlIgnore]
        public Boolean IsLoaded
        {
            get
            {
                // A descriptor counts as loaded whenever its reference is an instance reference;
                // the Status field is not consulted.
                return IsInstanceDescriptor;
            }
        }

        /// <summary>
        /// Throws on null; item.Parent must also be set, since module name and base flag are read
        /// from it.
        /// </summary>
        public override void PopulateFrom(FormStaticData item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            Id = item.Id;
            // The reference is shared with item and not copied.
            Reference = item.Reference;

            FormGroupNumber = item.FormGroupId;
            PageNumber = item.PageNumber;
            IsSpawnable = item.IsSpawnable;
            IsSupporting = item.IsSupporting;
            IsRemovable = item.IsRemovable;
            IsInternal = item.IsInternal;
            IsStatement = item.IsStatement;
            IsWorksheet = item.IsWorksheet;
            IsScratchpad = item.IsScratchpad;
            IsEfileable = item.IsEfileable;
            IsLinkableOnly = item.IsLinkableOnly;

            Name = item.Name;

            ModuleName = item.Parent.Name;
            IsInBaseModule = item.Parent.IsBaseModule;
            // The module description takes the module name here, since no separate description is
            // read.
            ModuleDescription = ModuleName;
        }

        /// <summary>
        /// Checks the equality of two forms based on the Reference property of this object and the passed object
        /// </summary>
        public Boolean Equals(FormDescriptor obj)
        {
            // Goes through the == operator, which compares by reference.
            return (this == obj);
        }

        /// <summary>
        /// Overrided method to check the equality of the this object with a reference
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            if (!(obj is FormDescriptor))
            {
                return false;
            }

            return (this == (FormDescriptor)obj);
        }

        /// <summary>
        /// Overrides method to retrive the hash code
        /// </summary>
        public override Int32 GetHashCode()
        {
            // Return the hash code of the form reference
            return Reference.GetHashCode();
        }

        /// <summary>
        /// Compares two descriptors by their form reference
        /// </summary>
        public static Boolean operator ==(FormDescriptor d1, FormDescriptor d2)
        {
            // Held as Object, the operands are checked for null without calling this operator again.
            Object fd1 = d1;
            Object fd2 = d2;

            if (fd1 == null && fd2 == null) return true;
            if (fd1 == null && fd2 != null) return false;
            if (fd1 != null && fd2 == null) return false;

            // Uses ElementReference's own == operator, whatever it compares.
            return (d1.Reference == d2.Reference);
        }

        /// <summary>
        /// Compares two descriptors by their form reference
        /// </summary>
        public static Boolean operator !=(FormDescriptor d1, FormDescriptor d2)
        {
            return !(d1 == d2);
        }
    }
}
