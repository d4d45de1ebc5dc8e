/*
 * Holds the validation metadata for one feature: classification flags, maximum length, allowed
 * literal values, mask strings, a regex and the names of validators to run. XmlSerializer
 * attributes let it load from XML, and Write and Read give a separate binary form in a fixed field
 * order. IsValueValid drives checking. It first runs the cached validators from GetValidators and
 * judges them by ValidatorMatchRequirement, then falls back to MatchesLiteral. Assigning Literals
 * keeps the Literal flag of Classification in step with the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using FenteDor.Forms.Core;
using FenteDor.Forms.Core.DataValidation;

namespace FenteDor.Forms.StaticData
{
    /// <summary>
    /// Contains metadata about validation for a specific feature.
    /// </summary>
    [Serializable]
    [DebuggerDisplay( 
        "ValidationInfo(FeatureName:{Feature.Name} Classification:{Classification} RegEx:{ValidationRegex} )" )]
    public class ValidationInfo
    {
        /// <summary>
        /// Defaults to None, so a default-constructed instance is bound to no real feature.
        /// </summary>
        private Feature _feature = Features.None;
        private Collection<String> _validatorNames = 
            new Collection<String>(); 
        /// <summary>
        /// Lazily built cache of Validator instances, null until GetValidators first runs.
        /// </summary>
        private List<Validator> _validators;
        private ValidatorMatchRequirement _validatorMatchRequirement;
        private int _maxLength;
        private ElementClassification _classification;
        private Collection<Literal> _literals = 
            new Collection<Literal>();
        private Collection<string> _maskStrings = 
            new Collection<string>();
        private string _validationRegex = String.Empty;

        #region Constructors
        public ValidationInfo()
        {
        }

        /// <summary>
        /// Null literals or validatorNames are skipped, leaving empty collections; items are added
        /// to the existing collection, so the Literal flag in classification is not set here.
        /// </summary>
        public ValidationInfo( Feature feature, ElementClassification classification, int maxLength,
            ValidatorMatchRequirement matchRequirement, 
            string validationRegex, IEnumerable<Literal> literals, 
            IEnumerable<string> validatorNames )
        {
            _feature = feature;
            _classification = classification;
            _maxLength = maxLength;
            _validatorMatchRequirement = matchRequirement;
            _validationRegex = validationRegex;

            if( literals != null )
            {
                foreach( Literal literal in literals )
                {
                    _literals.Add( literal );
                }
            }
            if( validatorNames != null )
            {
                foreach( String name in validatorNames )
                {
                    _validatorNames.Add( name );
                }
            }
        }

        public ValidationInfo( int maxLength )
        {
            _maxLength = maxLength;
        }

        /// <summary>
        /// literalValues must not be null because foreach over it throws; each string is wrapped in
        /// a new Literal, and Classification stays exactly as passed in.
        /// </summary>
        public ValidationInfo( ElementClassification classification,
            IEnumerable<String> literalValues )
        {
            _classification = classification;
            foreach( String stringValue in literalValues )
            {
                this.Literals.Add( new Literal( stringValue ) );
            }
        }

        public ValidationInfo( IEnumerable<String> literalValues )
            : this( ElementClassification.None, literalValues )
        {
        }

        public ValidationInfo( ElementClassification classification,
            IEnumerable<Literal> literals )
        {
            _classification = classification;
            foreach( Literal literal in literals )
            {
                this.Literals.Add( literal );
            }
        }

        public ValidationInfo( ElementClassification classification )
        {
            _classification = classification;
        }
        /// <summary>
        /// Fills in Features.None, a One match requirement, an empty regex and no validator names.
        /// </summary>
        public ValidationInfo( int maxLength, ElementClassification classification,
            IEnumerable<Literal> literals ) : this( Features.None, classification, maxLength,
            ValidatorMatchRequirement.One, String.Empty, literals, null )
        {

        }
        #endregion

        #region Properties
        [XmlElement]
        public Feature Feature
        {
            get { return _feature; }
            set { _feature = value; }
        }

        [XmlArray( ElementName = "ValidatorNames" )]
        [XmlArrayItem( ElementName = "Name", IsNullable = false, Type = typeof( String ) )]
        public Collection<String> ValidatorNames
        {
            get { return _validatorNames; }
            // Null becomes an empty collection; a validator cache already built is not rebuilt
            // from the new names.
            set
            {
                _validatorNames = value ?? new Collection<String>();
            }
        }

        [XmlElement]
        public ValidatorMatchRequirement ValidatorMatchRequirement
        {
            get { return _validatorMatchRequirement; }
            set { _validatorMatchRequirement = value; }
        }

        [XmlElement]
        public int MaxLength
        {
            get
            {
                return _maxLength;
            }
            set
            {
                _maxLength = value;
            }
        }

        [XmlElement]
        public ElementClassification Classification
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

        [XmlArray( ElementName = "Literals" )]
        [XmlArrayItem( ElementName = "Literal", IsNullable = false, Type = typeof( Literal ) )]
        public Collection<Literal> Literals
        {
            get
            {
                return _literals;
            }
            // A non-empty list sets the Literal flag and an empty or null one clears it, leaving
            // other flags intact; adding items to the existing collection through the getter does
            // not touch Classification.
            set
            {
                _literals = value ?? new Collection<Literal>();

                if( _literals.Count != 0 )
                {
                    this._classification |=
                        ElementClassification.Literal;
                }
                else
                {
                    this._classification &=
                        ~ElementClassification.Literal;
                }
            }
        }

        [XmlArray( ElementName = "Masks" )]
        [XmlArrayItem( ElementName = "Mask", IsNullable = true, 
            Type = typeof( String ) )]
        public Collection<String> MaskStrings
        {
            get
            {
                return _maskStrings;
            }
            // Unlike the other collection setters, this stores null as given.
            set
            {
                _maskStrings = value;
            }
        }

        [XmlElement]
        public String ValidationRegex
        {
            get { return _validationRegex; }
            set { _validationRegex = value; }
        }
        #endregion

        /// <summary>
        /// Processes the listing of <see cref="Validator"/> names and 
        /// acquires an instance of each <code>Validator</code> for 
        /// execution.
        /// </summary>
        /// <remarks>The instance of the Validator is cached for quicker
        /// subsequent retrieval.
        /// </remarks>
        /// <returns>a collection of instances available for data 
        /// validation purposes</returns>
        internal ICollection<Validator> GetValidators()
        {
            // After the first call the same list comes back, so later edits to ValidatorNames have
            // no effect on validation.
            if( _validators != null )
            {
                // Don't break cache, instance remains per runtime.
                return _validators;
            }

            _validators = new List<Validator>();

            foreach( String name in _validatorNames )
            {
                if( !String.IsNullOrEmpty( name ) )
                {
                    _validators.Add( Validator.GetValidator( name ) );
                }
            }

            return _validators;
        }

        /// <summary>
        /// Processes the listing of mask strings acquiring the mask
        /// specification instances.
        /// </summary>
        /// <returns>a collection of mask validation instances available for data validation purposes</returns>
        internal ICollection<MaskSpecification> GetMaskSpecifications()
        {
            // Parses every mask string on each call; nothing is cached, unlike GetValidators.
            List<MaskSpecification> specifications =
                new List<MaskSpecification>();

            foreach( String maskString in _maskStrings )
            {
                specifications.Add( MaskSpecification.Parse( maskString ) );
            }
            return specifications;
        }

        /// <summary>
        /// Works in two passes: a direct Equals against every literal value, then, for literals
        /// whose type code differs from the value's, a conversion of the literal to the value's
        /// type. value must not be null when literals exist.
        /// </summary>
        internal bool MatchesLiteral( object value )
        {
            if (Literals.Count == 0) return false;
            
            foreach (Literal literal in Literals )
            {
                if (value.Equals(literal.Value)) return true;
            }

            TypeCode typeCode = Type.GetTypeCode(value.GetType());

            foreach (Literal literal in Literals)
            {
                // Handle the cases where the actual type converting to the 
                // correct type for comparison will result in a match OR a 
                // close enough match that a match could be presumed without 
                // loss of data.
                
                if ( typeCode != Convert.GetTypeCode(literal.Value))
                {
                    object converted;
                    try
                    {
                        // Uses the invariant culture; e.g. Int32 5 against string literal "5"
                        // converts to 5 and matches, and decimal 5m against Int32 5 fails the
                        // first pass but matches here. Literals that cannot be parsed or cast are
                        // skipped, while other exceptions from ChangeType propagate.
                        converted = Convert.ChangeType(literal.Value, typeCode, 
                            System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch (FormatException)
                    {
                        continue;
                    }
                    catch (InvalidCastException)
                    {
                        continue;
                    }

                    if (value.Equals(converted)) return true;                     
                }
            }

            return false;
        }

        /// <summary>
        /// Validators run first, literals are tried when they give no pass, and only a valid
        /// outcome wipes the collected messages.
        /// </summary>
        internal bool IsValueValid( object value, ValidationResult validationResult )
        {
            bool valid = false;

            ICollection<Validator> validators = this.GetValidators();
            if( validators.Count > 0 )
            {
                bool atLeastOneFailureMessage = false;
                bool atLeastOneSuccessfulValidation = false;

                foreach( Validator validator in validators )
                {
                    ValidationResult result = validator.Validate( value );
                    // Overwritten by each validator in turn and replaced again at the end, so
                    // intermediate values carry no meaning for callers.
                    validationResult.IsValid = result.IsValid;

                    if( !result.IsValid )
                    {
                        validationResult.AddMessages( result.Messages );
                        atLeastOneFailureMessage = true;
                    }
                    else
                    {
                        atLeastOneSuccessfulValidation = true;
                    }
                }

                // One needs any validator to pass, All needs none to fail; e.g. with one pass and
                // one fail, One yields valid and All does not. Any other requirement leaves valid
                // false, as does having no validators.
                switch (this.ValidatorMatchRequirement) 
                {
                    case ValidatorMatchRequirement.One :
                        if( atLeastOneSuccessfulValidation == true )
                        {
                            valid =  true;
                        }
                        break;
                    case ValidatorMatchRequirement.All :
                        if( atLeastOneFailureMessage == false )
                        {
                            valid = true;
                        }
                        break;
                }
            }

            // A literal match accepts a value the validators rejected or that had no validators.
            if (!valid && this.Literals.Count > 0)
            {
                if (this.MatchesLiteral(value))
                {
                    valid = true;
                }
                else
                {
                    // The generic literal message is added only when validators left none, so it
                    // appears only when nothing else explains the failure.
                    if (validationResult.Messages.Count == 0)
                    {
                        validationResult.InsertMessage("The value {0} does not match any of the allowed literals.", value);
                    }
                }
            }

            if( valid )
            {
                // A passing value carries no failure messages from validators that disagreed.
                validationResult.Clear();
            }

            validationResult.IsValid = valid;
            return valid;
        }

        #region Serialization
        /// <summary>
        /// Writes feature scope and value, classification, max length and match requirement as
        /// Int32, the regex as a length-prefixed string, then counted literals and counted
        /// validator names, the order Read mirrors. ValidationRegex and each name must be non-null
        /// because BinaryWriter rejects null strings, and MaskStrings is not written.
        /// </summary>
        internal void Write( BinaryWriter writer )
        {
            writer.Write( this.Feature.Scope );
            writer.Write( this.Feature.Value );
            writer.Write( (int)Classification );
            writer.Write( MaxLength );
            writer.Write( (int)ValidatorMatchRequirement );
            writer.Write( ValidationRegex );

            writer.Write( Literals.Count );
            foreach( Literal literal in Literals )
            {
                literal.Write( writer );
            }

            writer.Write( ValidatorNames.Count );
            foreach( String name in ValidatorNames )
            {
                writer.Write( name );
            }
        }

        /// <summary>
        /// The feature is resolved through the registry, and the result comes from the full
        /// constructor, so Classification is used exactly as read and mask strings start empty.
        /// </summary>
        internal static ValidationInfo Read( BinaryReader reader )
        {
            int featureScope = reader.ReadInt32();
            int featureValue = reader.ReadInt32();
            Feature feature = Features.GetFeature( featureScope, featureValue );
            ElementClassification classification =
                (ElementClassification)reader.ReadInt32();
            int maxLength = reader.ReadInt32();
            ValidatorMatchRequirement matchRequirement =
                (ValidatorMatchRequirement)reader.ReadInt32();
            String regEx = reader.ReadString();
            Collection<Literal> literals = new Collection<Literal>();
            int count = reader.ReadInt32();
            if( count > 0 )
            {
                for( int i = 0; i < count; ++i )
                {
                    literals.Add( Literal.Read( reader ) );
                }
            }
            Collection<String> validatorNames = new Collection<String>();
            count = reader.ReadInt32();
            for( int i = 0; i < count; ++i )
            {
                validatorNames.Add( reader.ReadString() );
            }
            return new ValidationInfo( feature,
                classification, maxLength, matchRequirement,
                regEx, literals, validatorNames );
        }

        #endregion
    }
}
