using System;
using System.Collections.Generic;


namespace Sollavo.Etl.LorviLin
{
    /// <summary>
    /// Represents a LorviLin data entry.
    /// </summary>
    public struct LorviLinEntryId
    {
        private readonly string _entry;
        private readonly string _form;
        private readonly string _module;
        private readonly string _package;
        /// <summary>
        /// Initializes a new instance of the <see cref="LorviLinEntryId"/> struct.
        /// </summary>
        /// <param name="package">The package name.</param>
        /// <param name="module">The module name.</param>
        /// <param name="form">The form name.</param>
        /// <param name="entry">The entry name.</param>
        public LorviLinEntryId(string package, string module, string form, string entry)
        {
            _package = package;
            _module = module;
            _form = form;
            _entry = entry;
        }

        /// <summary>
        /// Gets the package name.
        /// </summary>
        public string Package
        {
            get { return _package; }
        }

        /// <summary>
        /// Gets the module name.
        /// </summary>
        public string Module
        {
            get { return _module; }
        }

        /// <summary>
        /// Gets the form name.
        /// </summary>
        public string Form
        {
            get { return _form; }
        }

        /// <summary>
        /// Gets the entry name.
        /// </summary>
        public string Entry
        {
            get { return _entry; }
        }

        private static readonly IComparer<LorviLinEntryId> _defaultComparer = new LorviLinEntryIdDefaultComparer();

        /// <summary>
        /// Gets the default <see cref="IComparer{LorviLinEntryId}"/> instance.
        /// </summary>
        public static IComparer<LorviLinEntryId> DefaultComparer
        {
            get { return _defaultComparer; }
        }

        /// <summary>
        /// Parses the specified ID.
        /// </summary>
        /// <param name="id">The ID to parse.</param>
        /// <returns>The parsed ID.</returns>
        public static LorviLinEntryId Parse(string id)
        {
            if (String.IsNullOrEmpty(id)) throw new ArgumentNullException("id", "Null LorviLin ID passed for parsing as part of LorviLinEntryId.");
            // Splitting keeps empty pieces, so "P::F:E" is accepted with an empty module.
            var parts = id.Split(':');
            // Exactly four parts are required: package, module, form, entry.
            if (parts.Length != 4) throw new ArgumentException("Invalid LorviLin ID {0} passed for parsing as part of LorviLinEntryId.".FormatWith(id));
            return new LorviLinEntryId(parts[0], parts[1], parts[2], parts[3]);
        }

        /// <summary>
        /// Orders by package, then module, then form, then entry, stopping at the first difference.
        /// </summary>
        class LorviLinEntryIdDefaultComparer : IComparer<LorviLinEntryId> {
            public int Compare(LorviLinEntryId x, LorviLinEntryId y)
            {
                // Uses culture-sensitive string comparison; a null Package on x (as in a default
                // struct) throws NullReferenceException.
                var result = x.Package.CompareTo(y.Package);
                if (result != 0) return result;

                result = x.Module.CompareTo(y.Module);
                if (result != 0) return result;

                result = x.Form.CompareTo(y.Form);
                if (result != 0) return result;

                return x.Entry.CompareTo(y.Entry);
            }
        }
    }

}
