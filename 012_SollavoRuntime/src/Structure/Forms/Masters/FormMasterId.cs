/*
 * Identifies a form master by year, optional period, name and optional version. Names are stored
 * uppercased with the invariant culture, and a null name reads back as empty. Equality and hashing
 * use all four parts. Ordering goes year, then period, then name, then version, and a period or
 * version that is missing on either side counts as equal.
 */
namespace Sollavo.Runtime.Structure.Forms.Masters
{
    using System;
    using System.Runtime.Serialization;
	using System.Collections.Generic;

    [DataContract]
    public class FormMasterId : IEquatable<FormMasterId>, IComparable<FormMasterId>
    {
        private string _name;
        
        [DataMember(Order = 1)]
        public int Year { get; set; }

        [DataMember(Order = 2)]
        public int? Period { get; set; }

        [DataMember(Order = 3)]
        public string Name 
        {
            get { return _name ?? string.Empty; } 
            // Uppercasing here makes names such as "abc" and "ABC" equal and hash alike.
            set { _name = value == null ? null : value.ToUpperInvariant(); }
        }

        [DataMember(Order = 4)]
        public int? Version { get; set; }

        public bool IsNullId
        {
            get
            {
                // Missing and zero count the same here, so Default, built with all zeros and an
                // empty name, is a null id.
                return string.IsNullOrEmpty(_name) && Version.GetValueOrDefault() == 0 && Period.GetValueOrDefault() == 0 && Year == 0;
            }
        }
        
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type check means subclasses never equal a FormMasterId.
            if (obj.GetType() != typeof(FormMasterId)) return false;
            return Equals((FormMasterId)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = Year.GetHashCode();
                hashCode = (hashCode * 397) ^ (Period.HasValue ? Period.Value : 0);
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Version.HasValue ? Version.Value : 0);
                return hashCode;
            }
        }

        public override string ToString()
        {
            return ToString(FormMasterIdFormatterDefault.Default);
        }

        public string ToString(IFormMasterIdFormatter formatter)
        {
            return formatter.Format(this);
        }

        public static FormMasterId Create(FormMasterId id) {
            return Create(id.Year, id.Name, id.Period, id.Version);
        }

        public static FormMasterId Create(int year, string name, int? period = null, int? version = null) {
            return new FormMasterId { Year = year, Name = name, Period = period, Version = version };
        }

        /// <summary>
        /// Shared instance; CreateDefault returns a fresh copy, since the properties are settable.
        /// </summary>
        public static readonly FormMasterId Default = Create(0, string.Empty, 0, 0);
        public static FormMasterId CreateDefault() {
            return Create(Default);
        }

        public static FormMasterId Parse(string s, IFormMasterIdParser parser)
        {
            return parser.Parse(s);
        }

        public bool Equals(FormMasterId other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Nullable equality treats a null period or version as different from 0, unlike
            // IsNullId.
            return other.Year == Year && other.Period.Equals(Period) && Equals(other.Name, Name) && other.Version.Equals(Version);
        }

	    public int CompareTo(FormMasterId other)
	    {
            int result = Comparer<int>.Default.Compare(Year, other.Year);
	        if (result != 0) return result;
            
            // If either period is missing, periods are skipped. For example, (2020, null, "A") and
            // (2020, 3, "B") are ordered by name alone.
            if (Period.HasValue && other.Period.HasValue)
            {
                result = Comparer<int>.Default.Compare(Period.Value, other.Period.Value);    
            }

			if (result != 0) return result;

            result = Comparer<string>.Default.Compare(Name, other.Name);
			if (result != 0) return result;

            if (Version.HasValue && other.Version.HasValue)
            {
                result = Comparer<int>.Default.Compare(Version.Value, other.Version.Value);    
            }

	        return result;
	    }
    }
}
