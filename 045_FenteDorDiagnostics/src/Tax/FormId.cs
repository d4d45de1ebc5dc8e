/*
 * Identifies a form by its name and copy number as a serializable value type, whose name and copy
 * can also be changed after construction through the IFormId properties. Equality and hashing both
 * treat the name case-insensitively under the invariant culture and compare the copy number
 * exactly, so values that compare equal also hash alike.
 */
using System;
using System.Globalization;

namespace FenteDor.Diagnostics.Tax
{
    [Serializable()]
    public struct FormId : IFormId
    {
        /// <summary>
        /// An empty name with copy 0; any FormId with an empty name and copy 0 compares equal to
        /// it.
        /// </summary>
        public static readonly FormId Empty = new FormId(string.Empty, 0);

        private string _formName;
        private int _copyNumber;

        public FormId(string formName, int copyNumber)
        {
            _formName = formName;
            _copyNumber = copyNumber;
        }

        public static bool operator==(FormId left, FormId right)
        {
            // Example: ("W2", 1) equals ("w2", 1) but not ("W2", 2); two null names also compare
            // equal.
            return (string.Compare(left._formName, right._formName, true, CultureInfo.InvariantCulture) == 0 &&
                    left._copyNumber == right._copyNumber);
        }

        public static bool operator!=(FormId left, FormId right)
        {
            return (!(left == right));
        }

        public override bool Equals(object obj)
        {
            return this == (FormId)obj;
        }

        /// <summary>
        /// Hashes the name case-insensitively, as equality compares it; a null name hashes as zero.
        /// </summary>
        public override int GetHashCode()
        {
            // The copy number is added to the name hash, so copies 1 and 2 of one form hash to
            // consecutive values.
            return (_formName == null ? 0 : StringComparer.InvariantCultureIgnoreCase.GetHashCode(_formName)) + _copyNumber;
        }

        #region IFormId Members

        public string Name {
            get { return _formName; }
            set { _formName = value; }
        }

        public int Copy {
            get { return _copyNumber; }
            set { _copyNumber = value; }
        }

        #endregion
    }
}
