using System;
using Core = FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax {
    /// <summary>
    /// Holds the form and entry ids parsed from a message text. Both are zero when the text has no
    /// id prefix or cannot be read.
    /// </summary>
    internal class DiagnosticsMessageString {
        private readonly int _formId;
        private readonly int _entryId;
        private readonly string _message;
        
        public DiagnosticsMessageString(int formId, int entryId, string message) {
            _formId = formId;
            _entryId = entryId;
            _message = message;
        }

        public int FormId {
            get { return _formId; }
        }

        public int EntryId {
            get { return _entryId; }
        }

        public string Message {
            get { return _message; }
        }
    }

    /// <summary>
    /// Defines the interface for accessing diagnostic messages
    /// </summary>
    internal interface IDiagnosticMessageStringRepository {

        /// <summary>
        /// Gets a <see cref="DiagnosticsMessageString"/> by id
        /// </summary>
        /// <param name="messageId"><see cref="Int32"/> The unique id for the <see cref="DiagnosticsMessageString"/> to retrieve</param>
        /// <returns><see cref="DiagnosticsMessageString"/> The requested message</returns>
        DiagnosticsMessageString GetMessage(int messageId);
    }

    internal interface IDiagnosticMessageStringRepositoryBuilder {

        /// <summary>
        /// Creates an <see cref="IDiagnosticMessageStringRepository"/> for the exclusions.
        /// </summary>
        /// <param name="packageName"><see cref="String"/> The <see cref="Package"/> name</param>
        /// <param name="agencyId"><see cref="String"/> The office the return is going to </param>
        /// <param name="useExtensions"><see cref="Boolean"/> Whether the return is an extension.</param>
        IDiagnosticMessageStringRepository BuildExclusionsFactory(string packageName, string agencyId, bool useExtensions);

        /// <summary>
        /// Creates an <see cref="IDiagnosticMessageStringRepository"/> for the warnings.
        /// </summary>
        /// <param name="packageName"><see cref="String"/> the <see cref="Package"/> the return is in</param>
        /// <param name="agencyId"><see cref="String"/> The office the return is going to </param>
        /// <param name="useExtensions"><see cref="Boolean"/> Whether the return is an extension.</param>
        IDiagnosticMessageStringRepository BuildWarningsFactory(string packageName, string agencyId, bool useExtensions);
    }
}
