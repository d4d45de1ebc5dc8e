namespace FenteDor.Forms.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using FenteDor.Forms.Core;
    using FenteDor.Forms.StaticData;

    /// <summary>
    /// Structure holding the discovery information for a form link
    /// <para/>
    /// <remarks>Public facing API only through derived classes</remarks>
    /// </summary>
    public class FormLink
    {
        /// <summary>
        /// Set only by the Form constructor; null for NewLoad and NewSpawn links built from static
        /// data.
        /// </summary>
        private Form _form;
        private FormStaticData _formStaticData;

        private ElementReference _linkFrom;

        private readonly ElementReference _linkedToParent;

        private readonly FormLinkClassification _classification;

        private double                     _carryValue    = 0;
        private String                     _carryPrefix   = String.Empty;

        /// <summary>
        /// Build link to formObject
        /// </summary>
        /// <param name="linkFrom">Reference to field linking to form</param>
        /// <param name="classification">Kind of link</param>
        /// <param name="form">formObject the link points to</param>
        public FormLink( ElementReference linkFrom, FormLinkClassification classification, Form form )
        {
            if ( form == null )
            {
                throw new ArgumentNullException( "form" );
            }

            _linkFrom = linkFrom;

            _classification = classification;

            _form = form;
            _formStaticData = _form.StaticData;
            _linkedToParent = form.ParentForm == null ? null : form.ParentForm.Reference;
        }

        /// <summary>
        /// The form stays null here, so this constructor must not be used for Existing links, which
        /// read the form's status and reference.
        /// </summary>
        public FormLink( ElementReference linkFrom, FormLinkClassification classification, FormStaticData staticData, ElementReference parent )
        {
            _linkFrom = linkFrom;

            _classification = classification;

            _formStaticData = staticData;
            _linkedToParent = parent;
        }

        public FormLink( ElementReference linkFrom, FormLinkClassification classification, FormStaticData staticData )
            : this( linkFrom, classification, staticData, null ) { }

        private ElementReference LinkFrom
        {
            get
            {
                return _linkFrom;
            }
        }

        private FormStatus LinkedToStatus
        {
            get
            {
                // Only Existing links have a Form whose status can be read; every other kind
                // reports Unloaded.
                if ( _classification == FormLinkClassification.Existing )
                {
                    return _form.Status;
                }
                else
                {
                    return FormStatus.Unloaded;
                }
            }
        }

        private bool LinkedToFormIsLoaded
        {
            get
            {
                return _classification == FormLinkClassification.Existing;
            }
        }

        private bool LinkedToFormIsSpawnable
        {
            get
            {
                return _formStaticData.IsSpawnable;
            }
        }

        public bool LinkedToFormIsSupporting
        {
            get
            {
                return _formStaticData.IsSupporting;
            }
        }

        private ElementReference LinkedToParent
        {
            get
            {
                return _linkedToParent;
            }
        }

        /// <summary>
        /// Returns object of type <see cref="Form"/> to wich this link refers
        /// </summary>
        public Form Form
        {
            get { return _form; }
        }

        /// <summary>
        /// Returns object of type <see cref="FormStaticData"/> representing the form to which this link refers
        /// </summary>
        public FormStaticData StaticData
        {
            get { return _formStaticData; }
        }

        /// <summary>
        /// Returns <h>FormLinkClassification</h> type of the link
        /// </summary>
        public FormLinkClassification Classification
        {
            get { return _classification; }
        }

        /// <summary>
        /// Returns reference (of type <see cref="ElementReference"/>) to the form to which this link refers
        /// </summary>
        public ElementReference LinkedTo
        {
            get
            {
                // Existing links point at the instance reference with its copy number; others
                // point at the static form reference.
                if ( _classification == FormLinkClassification.Existing )
                {
                    return _form.Reference;
                }
                else
                {
                    return _formStaticData.Reference;
                }
            }
        }

        /// <summary>
        /// Used only in case of "transfer to table" type of links
        /// Returns the value of the field which is referred by the this link
        /// </summary>
        public double CarryValue
        {
            get { return _carryValue; }
            set { _carryValue = value; }
        }

        /// <summary>
        /// Used only in case of "transfer to table" type of links
        /// Returns the prefix of the field which is referred by the this link
        /// </summary>
        public String CarryPrefix
        {
            get { return _carryPrefix; }
            set { _carryPrefix = value; }
        }

        /// <summary>
        /// Not an override, since it lacks the override keyword; it is only called through a
        /// FormLink-typed variable.
        /// </summary>
        public string ToString()
        {
            List<string> list = new List<string>();

            FormStaticData data = StaticDataManager.GetFormStaticData(LinkedTo);
            list.Add(data.Name);

            list.Add(Classification.ToString());
            // Invariant culture keeps the copy number the same in every locale.
            list.Add( LinkedTo.FormCopy.ToString( CultureInfo.InvariantCulture ) );
            list.Add( LinkedToStatus.ToString() );

            if ( LinkedToParent != null )
            {
                data = StaticDataManager.GetFormStaticData( LinkedToParent );

                list.Add( data.Name );
                list.Add( LinkedToParent.FormCopy.ToString( CultureInfo.InvariantCulture ) );
            }

            // Gives name, kind, copy, status and, when a parent is set, the parent name and copy,
            // joined by commas.
            return String.Join( ",", list.ToArray() );
        }
    }

    /// <summary>
    /// Defines the package to be reference to process FormLinkFilter requests
    /// </summary>
    [AttributeUsage( AttributeTargets.Assembly, AllowMultiple = true )]
    public sealed class FormLinkFilterAttribute : Attribute
    {
        private String _typeName;

        /// <summary>
        /// Constructs a FormLinkfilterAttribute for the given type
        /// </summary>
        /// <param name="typeName">Indicates the type for form link filter</param>
        public FormLinkFilterAttribute( String typeName )
        {
            _typeName = typeName;
        }

        /// <summary>
        /// Returs the name of type for FormLinkfilter
        /// </summary>
        public String TypeName
        {
            get { return _typeName; }
        }
    }
}
