using System;
using System.Collections.Generic;
using System.Text;

namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// Base class that provides common information for individual
    /// results of a binder update operation.
    /// </summary>
    public abstract class EntryUpdateResult
    {
        /// <summary>
        /// Constructs an instance of result item.
        /// </summary>
        /// <param name="reference">Reference the source of the result.</param>
        /// <param name="message">Message describing the result.</param>
        public EntryUpdateResult(Core.ElementReference reference, string message)
        {
            // The message is stored as given, with no formatting, so braces in it are kept
            // literally.
            _message = message;
            _reference = reference;
        }

        /// <summary>
        /// Constructs a result item with a formattable message.
        /// </summary>
        /// <param name="reference">Reference the source of the result.</param>
        /// <param name="message">Message describing the result.</param>
        /// <param name="args">Arguments that will be inserted into the message.</param>
        public EntryUpdateResult(Core.ElementReference reference, string message,params object[] args)
        {
            // Formatting uses the current culture, and a message whose placeholders exceed the
            // args throws a FormatException from the constructor.
            _message = string.Format(message, args);
            _reference = reference;
        }

        /// <summary>
        /// Gets the message that describes the result of
        /// the binder update operation.
        /// </summary>
        public string Message
        {
            get { return _message; }
        }

        /// <summary>
        /// Gets a reference (module, form and, if applicable, entry identifier) of
        /// where the update operation resulted.
        /// </summary>
        public Core.ElementReference Reference
        {
            get { return _reference; }
        }

        private string _message;
        private Core.ElementReference _reference;
    }

    /// <summary>
    /// Represents an individual binder update result of type error.
    /// </summary>
    public sealed class EntryUpdateError : EntryUpdateResult
    {
        /// <summary>
        /// Constructs an instance of error result item.
        /// </summary>
        /// <param name="reference">Reference the source of the error.</param>
        /// <param name="message">Message describing the error.</param>
        /// <param name="exception">Exception reason for the error.</param>
        public EntryUpdateError(Core.ElementReference reference, string message, Exception exception) : base(reference, message)
        {
            // The exception may be null; the error is recorded either way.
            _exception = exception;
        }

        /// <summary>
        /// Constructs an instance of error result item.
        /// </summary>
        /// <param name="reference">Reference the source of the error.</param>
        /// <param name="message">Message describing the error.</param>
        /// <param name="exception">Exception reason for the error.</param>
        /// <param name="args">Arguments that will be inserted into the message.</param>
        public EntryUpdateError(Core.ElementReference reference, string message, Exception exception, params object[] args)
            : base(reference, message, args)
        {
            _exception = exception;
        }

        /// <summary>
        /// Gets the exception that caused the error during update.
        /// </summary>
        public Exception Exception
        {
            get { return _exception; }
        }

        private Exception _exception;
    }

    /// <summary>
    /// Represents an individual binder update result of type information.
    /// </summary>
    public sealed class EntryUpdateInformation : EntryUpdateResult
    {
        /// <summary>
        /// Constructs an instance of information result item.
        /// </summary>
        /// <param name="reference">Reference the source of the information.</param>
        /// <param name="message">Message describing the information.</param>
        public EntryUpdateInformation(Core.ElementReference reference, string message) : base(reference, message)
        {
        }

        /// <summary>
        /// Constructs an instance of information result item.
        /// </summary>
        /// <param name="reference">Reference the source of the information.</param>
        /// <param name="message">Message describing the information.</param>
        /// <param name="args">Arguments that will be inserted into the message.</param>
        public EntryUpdateInformation(Core.ElementReference reference, string message, params object[] args)
            : base(reference, message, args)
        {
        }
    }

    /// <summary>
    /// Represents an individual binder update result of type warning.
    /// </summary>
    public sealed class EntryUpdateWarning : EntryUpdateResult
    {
        /// <summary>
        /// Constructs an instance of warning result item.
        /// </summary>
        /// <param name="reference">Reference the source of the warning.</param>
        /// <param name="message">Message describing the warning.</param>
        public EntryUpdateWarning(Core.ElementReference reference, string message)
            : base(reference, message)
        {
        }

        /// <summary>
        /// Constructs an instance of warning result item.
        /// </summary>
        /// <param name="reference">Reference the source of the warning.</param>
        /// <param name="message">Message describing the warning.</param>
        /// <param name="args">Arguments that will be inserted into the message.</param>
        public EntryUpdateWarning(Core.ElementReference reference, string message, params object[] args)
            : base(reference, message, args)
        {
        }
    }

    /// <summary>
    /// Collection of results generated during a binder update.  The collection
    /// contains information about each individual result.
    /// </summary>
    public sealed class BinderUpdateResults
    {
        #region Public Properties

        /// <summary>
        /// Gets a value indicating whether the result contains any
        /// errors of the type EntryUpdateError.
        /// </summary>
        public bool HasErrors { get { return _errors.Count > 0; } }

        /// <summary>
        /// Gets a value indicating whether the result contains any
        /// results of the type EntryUpdateWarning.
        /// </summary>
        public bool HasWarnings { get { return _warnings.Count > 0; } }

        /// <summary>
        /// Gets a value indicating whether the result contains any
        /// results of the type EntryUpdateInformation.
        /// </summary>
        public bool HasInformation { get { return _information.Count > 0; } }

        /// <summary>
        /// Gets a value indicating whether the result contains any
        /// results of the type EntryValidationResult.
        /// </summary>
        public bool HasValidationErrors { get { return _validationErrors.Count > 0; } }

        /// <summary>
        /// Gets a value indicating whether the result contains any
        /// <see cref="Core.Literal"/> items.
        /// </summary>
        public bool HasLiterals { get { return _literals.Count > 0; } }

        /// <summary>
        /// Gets a collection of information about each
        /// occurance of a serialization error that occurred
        /// during a binder update.
        /// </summary>
        public ICollection<EntryUpdateError> Errors { get { return _errors; } }

        /// <summary>
        /// Gets a collection of information about each
        /// occurance of a serialization warning that occurred
        /// during a binder update.
        /// </summary>
        public ICollection<EntryUpdateWarning> Warnings { get { return _warnings; } }

        /// <summary>
        /// Gets a collection of information about each
        /// occurance of a serialization informational items that occurred
        /// during a binder update.
        /// </summary>
        public ICollection<EntryUpdateInformation> Information { get { return _information; } }

        /// <summary>
        /// Gets the validation that could not be performed at the time of
        /// the update.  For example, validation of a text box that is clicked
        /// on to perform a just-in-time update won't get validated.
        /// </summary>
        public ICollection<EntryValidationResult> ValidationResults { get { return _validationErrors; } }

        /// <summary>
        /// Gets result object in a form of <see cref="Core.Literal"/>
        /// class.
        /// </summary>
        public ICollection<Core.Literal> Literals { get { return _literals; } }
        #endregion

        #region Public Methods
        /// <summary>
        /// Gets the list of errors contained within this results collection.
        /// </summary>
        /// <returns></returns>
        public ICollection<EntryUpdateError> GetErrors()
        {
            // The live list is returned, not a copy, so callers that add or remove items change
            // this result directly.
            return _errors;
        }

        /// <summary>
        /// Gets the list of warnings contained within this results collection.
        /// </summary>
        /// <returns></returns>
        public ICollection<EntryUpdateWarning> GetWarnings()
        {
            return _warnings;
        }

        /// <summary>
        /// Gets the list of informational results contained within this results collection.
        /// </summary>
        /// <returns></returns>
        public ICollection<EntryUpdateInformation> GetInformation()
        {
            return _information;
        }

        /// <summary>
        /// Gets the list of validation errors contained within this results collection.
        /// </summary>
        /// <returns></returns>
        public ICollection<EntryValidationResult> GetValidationResults()
        {
            return _validationErrors;
        }

        /// <summary>
        /// Gets the list of literals contained within this results collection.
        /// </summary>
        /// <returns></returns>
        public ICollection<Core.Literal> GetLiterals()
        {
            return _literals;
        }

        /// <summary>
        /// Adds an error to the results collection.
        /// </summary>
        /// <param name="item"></param>
        public EntryUpdateError Add(EntryUpdateError item)
        {
            // The item is returned so a caller can build, add and keep a reference in one
            // expression.
            _errors.Add(item);
            return item;
        }

        /// <summary>
        /// Adds a warning to the results collection.
        /// </summary>
        /// <param name="item"></param>
        public EntryUpdateWarning Add(EntryUpdateWarning item)
        {
            _warnings.Add(item);
            return item;
        }

        /// <summary>
        /// Adds an information item to the results collection.
        /// </summary>
        /// <param name="item"></param>
        public EntryUpdateInformation Add(EntryUpdateInformation item)
        {
            _information.Add(item);
            return item;
        }

        /// <summary>
        /// Adds a literal to the results collection.
        /// </summary>
        /// <param name="item"></param>
        public Core.Literal Add(Core.Literal item)
        {
            _literals.Add(item);
            return item;
        }

        /// <summary>
        /// Adds a validation result to the collection.
        /// </summary>
        /// <param name="validationResult"></param>
        public void Add(EntryValidationResult validationResult)
        {
            // Validation results have their own list and are not counted by HasErrors.
            _validationErrors.Add(validationResult);
        }

        /// <summary>
        /// Adds a set of validation results to the validation
        /// results collection.
        /// </summary>
        /// <param name="validationResults"></param>
        public void Add(IEnumerable<EntryValidationResult> validationResults)
        {
            _validationErrors.AddRange(validationResults);
        }

        /// <summary>
        /// Adds a set of results to the literal
        /// results collection.
        /// </summary>
        /// <param name="item"></param>
        public void Add(IEnumerable<Core.Literal> item)
        {
            _literals.AddRange(item);
        }

        /// <summary>
        /// Merges the contents of one result to another.
        /// </summary>
        /// <param name="resultsToMerge"></param>
        public void Merge(BinderUpdateResults resultsToMerge)
        {
            // Merge appends, so merging the same results twice duplicates every item in the lists.
            _errors.AddRange(resultsToMerge.GetErrors());
            _warnings.AddRange(resultsToMerge.GetWarnings());
            _information.AddRange(resultsToMerge.GetInformation());
            _validationErrors.AddRange(resultsToMerge.GetValidationResults());
            _literals.AddRange(resultsToMerge.GetLiterals());

            // A name that already exists here, compared case-insensitively, takes the value from
            // the merged results.
            foreach (var resultValue in resultsToMerge._resultValues)
                _resultValues[resultValue.Key] = resultValue.Value;
        }


        /// <summary>
        /// create a human readable representation of the errors/warnings/etc
        /// </summary>
        /// <returns>a multi-line string containing errors, warnings, etc., descriptions or an empty string if there are none</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Each section after the first starts with a blank line; with nothing recorded the
            // result is an empty string. Literals are never printed.
            if (HasErrors) {
                sb.AppendLine("ERRORS:");
                foreach(EntryUpdateError ee in GetErrors()) {
                    // Each line is tab-indented as "reference: message", with the reference
                    // written in its "N" format.
                    sb.AppendFormat("\t{0}: {1}", ee.Reference.ToString("N"), ee.Message);
                    sb.AppendLine();
                }
            }
            if (HasWarnings) {
                sb.AppendLine();
                sb.AppendLine("WARNINGS:");
                foreach(EntryUpdateWarning ew in GetWarnings()) {
                    sb.AppendFormat("\t{0}: {1}", ew.Reference.ToString("N"), ew.Message);
                    sb.AppendLine();
                }
            }
            if (HasInformation) {
                sb.AppendLine();
                sb.AppendLine("INFORMATION:");
                foreach(EntryUpdateInformation ei in GetInformation()) {
                    sb.AppendFormat("\t{0}: {1}", ei.Reference.ToString("N"), ei.Message);
                    sb.AppendLine();
                }
            }
            if (HasValidationErrors) {
                sb.AppendLine();
                sb.AppendLine("VALIDATION ERRORS:");
                foreach (EntryValidationResult evr in GetValidationResults()) {
                    sb.AppendFormat("\t{0}", evr.Reference.ToString("N"));
                    sb.AppendLine();
                    // Validation messages sit one tab deeper, under their reference line.
                    foreach (string m in evr.Messages) {
                        sb.AppendFormat("\t\t{0}", m);
                        sb.AppendLine();
                    }
                }
            }
            return sb.ToString();

        }


        #endregion

        #region Internal Methods
        /// <summary>
        /// Lookup is case-insensitive; a missing name gives default(T), and a stored value of
        /// another type throws InvalidCastException on the cast.
        /// </summary>
        internal T GetResultItem<T>(string name)
        {
            if (_resultValues.ContainsKey(name))
                return (T)_resultValues[name];

            return default(T);
        }

        internal void AddResultItem(string name,object item)
        {
            // The indexer overwrites any earlier value under the same name, as Merge does.
            _resultValues[name] = item;
        }
        #endregion


        private List<EntryUpdateError> _errors = new List<EntryUpdateError>();
        private List<EntryUpdateWarning> _warnings = new List<EntryUpdateWarning>();
        private List<EntryUpdateInformation> _information = new List<EntryUpdateInformation>();
        private List<EntryValidationResult> _validationErrors = new List<EntryValidationResult>();
        /// <summary>
        /// Keys compare with OrdinalIgnoreCase, so names differing only in case share one slot.
        /// </summary>
        private Dictionary<string, object> _resultValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private List<Core.Literal> _literals = new List<Core.Literal>();
    }
}
