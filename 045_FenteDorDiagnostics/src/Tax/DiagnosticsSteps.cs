/*
 * Runs the tax-specific diagnostic steps over a binder of returns and supplies the text they
 * report. Return-level steps ask the binder mediator to fill a list on the return context
 * (warnings, exclusion errors, restricted, estimated or overridden entries), then turn each item
 * into a message on the binder context, and some of them raise the binder status.
 * DiagnosticMessageStringRepositoryBuilder loads the text for warning and exclusion numbers from a
 * binary file chosen by package and agency under a configured folder. Binder-level steps settle
 * each return's e-file target, add a New York City return, and reject test EFINs or unauthorized
 * e-files, while dev mode keeps the status unchanged; DiagnosticMessages supplies their localized
 * text.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using Core = FenteDor.Diagnostics.Core;
using System.Linq;
using Serilog;
using FenteDor.Taxes;
using Sollavo.Taxes.ElectronicFiling;

namespace FenteDor.Diagnostics.Tax {
    internal sealed class DiagnosticMessageStringRepositoryBuilder : IDiagnosticMessageStringRepositoryBuilder {

        /// <summary>
        /// Example of the three cases: an individual package uses the agency id as is; a federal
        /// agency in another package uses the package's ShortName; agency "ny" in another package
        /// becomes "NY" followed by the package's CharName. The upper-casing follows the current
        /// culture.
        /// </summary>
        private static string GetMessageFileNamePrefix(string packageName, string agencyId) {
            string prefix;
            if (TaxUtilities.IsIndividualPackage(packageName)) {
                prefix = agencyId;
            } else if (TaxUtilities.IsFederalAgency(agencyId, packageName)) {
                prefix = Package.Parse(packageName, Package.NameLookupBy.PackageName).ShortName;
            } else {
                prefix = agencyId.ToUpper(CultureInfo.CurrentCulture) + Package.Parse(packageName, Package.NameLookupBy.PackageName).CharName;
            }
            return prefix;
        }

        /// <summary>
        /// Read on every call. A missing or empty setting falls back to the default folder under
        /// the application base directory, a relative setting is resolved against that directory,
        /// and a rooted setting is used unchanged.
        /// </summary>
        private static string BasePath {
            get {
                string path = ConfigurationManager.AppSettings[TaxDiagnosticGlobals.ExclusionsPath];
                if (string.IsNullOrEmpty(path)) {
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, TaxDiagnosticGlobals.DefaultMessagesPath);
                } else if (!Path.IsPathRooted(path)) {
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
                }
                return path;
            }
        }
        
        /// <summary>
        /// The file name is prefix + ExclusionsBaseName + ExtensionSuffix or RegularSuffix +
        /// MessageFileExtension. The moduleName parameter receives the agency id from
        /// BuildExclusionsFactory, so that id drives the prefix.
        /// </summary>
        private static string ComposeExclusionsName(string packageName, string moduleName, bool useExtensions) {
            string fileName =
                DiagnosticMessageStringRepositoryBuilder.GetMessageFileNamePrefix(packageName, moduleName) +
                TaxDiagnosticGlobals.ExclusionsBaseName +
                (useExtensions ? TaxDiagnosticGlobals.ExtensionSuffix : TaxDiagnosticGlobals.RegularSuffix) +
                TaxDiagnosticGlobals.MessageFileExtension;
            return Path.Combine(DiagnosticMessageStringRepositoryBuilder.BasePath, fileName);
        }
                
        /// <summary>
        /// Unlike exclusions, warnings have one file per prefix, with no extension variant.
        /// </summary>
        private static string ComposeWarningsName(string packageName, string moduleName) {
            string fileName = DiagnosticMessageStringRepositoryBuilder.GetMessageFileNamePrefix(packageName, moduleName) + TaxDiagnosticGlobals.WarningsBaseName + TaxDiagnosticGlobals.MessageFileExtension;
            return Path.Combine(DiagnosticMessageStringRepositoryBuilder.BasePath, fileName);
        }
        
        private static DiagnosticsMessageStringRepository InternalBuild(string filePath) {
            // File.OpenRead throws when the file is missing or cannot be opened, so a missing
            // message file surfaces as an exception from the step that asked for it.
            Stream stream = File.OpenRead(filePath);
            if (stream == null) {
                throw new Core.DiagnosticException(string.Format(CultureInfo.CurrentCulture, "Cannot find file {0}", filePath));
            }
            // The stream is disposed once the repository has copied its bytes, so the repository
            // keeps no file open.
            using (stream) {
                if (stream.Length == 0L) {
                    throw new ArgumentException("Messages stream is empty.");
                }
                return new DiagnosticsMessageStringRepository(stream);
            }
        }

        public IDiagnosticMessageStringRepository BuildExclusionsFactory(string packageName, string agencyId, bool useExtensions) {
            return InternalBuild(ComposeExclusionsName(packageName, agencyId, useExtensions));
        }

        /// <summary>
        /// useExtensions is accepted to satisfy the interface but not passed on, so extensions and
        /// regular returns read the same warnings file.
        /// </summary>
        public IDiagnosticMessageStringRepository BuildWarningsFactory(string packageName, string agencyId, bool useExtensions) {
            return InternalBuild(ComposeWarningsName(packageName, agencyId));
        }
    }
    
    /// <summary>
    /// Holds a whole message file in memory. It starts with an index of 4-byte offsets keyed by
    /// message id, followed by message bodies made of length-prefixed ASCII chunks.
    /// </summary>
    internal sealed class DiagnosticsMessageStringRepository : IDiagnosticMessageStringRepository {

        /// <summary>
        /// Null and empty streams are rejected. The stream must support Length, because Length
        /// sizes the buffer.
        /// </summary>
        internal DiagnosticsMessageStringRepository(Stream messagesStream) {
            if (messagesStream == null || messagesStream.Length == 0L) {
                throw new ArgumentException("messagesStream");
            }
            this._buffer = new byte[messagesStream.Length];
            // Reads until the buffer is full or the stream ends, as one Read may return less; a
            // byte array limits the file to 2 GB.
            int offset = 0, read;
            while (offset < this._buffer.Length && (read = messagesStream.Read(this._buffer, offset, this._buffer.Length - offset)) > 0) {
                offset += read;
            }
        }
        
        /// <summary>
        /// Splits a message of the form "form, entry text". Example: "12, 34 Amount is missing"
        /// gives form 12, entry 34 and the text "Amount is missing". With no comma, or with a comma
        /// in first place, the whole trimmed text comes back with both ids 0.
        /// </summary>
        private static DiagnosticsMessageString Parse(string message) {
            int formId = 0;
            int entryId = 0;
            string prepared = message.Trim();
            int separatorPosition = prepared.IndexOf(',');
            if (separatorPosition > 0) {
                try {
                    // Parse the form ID
                    formId = Convert.ToInt32(prepared.Substring(0, separatorPosition).TrimEnd(new Char[0]), CultureInfo.InvariantCulture);
                    // Trim calls given an empty array trim white space, so "12 ,  34 x" parses the
                    // same way.
                    prepared = prepared.Substring(separatorPosition + 1).TrimStart(new Char[0]);
                    // Parse the entry ID
                    separatorPosition = prepared.IndexOf(' ');
                    // If no space follows the entry id, Substring gets a length of -1 and throws
                    // ArgumentOutOfRangeException, which is handled like a parse failure.
                    entryId = Convert.ToInt32(prepared.Substring(0, separatorPosition), CultureInfo.InvariantCulture);
                    prepared = prepared.Substring(separatorPosition + 1).TrimStart(new Char[0]);
                } catch (Exception e) when (e is FormatException || e is ArgumentOutOfRangeException) {
                    // A failure in either number resets both ids and restores the whole trimmed
                    // text, so a form id is never returned without its entry id. Example: "12, abc
                    // def" gives (0, 0, "12, abc def").
                    formId = 0;
                    entryId = 0;
                    prepared = message.Trim();
                }
            }
            return new DiagnosticsMessageString(formId, entryId, prepared);
        }
        
        /// <summary>
        /// Example: id 3 reads the index at bytes 12 and 16. If they hold 400 and 0, and the next
        /// entry holds 460, the message spans bytes 400 to 460. A zero start means the id has no
        /// message. A zero end is skipped to the next non-zero entry, where the next stored message
        /// begins.
        /// </summary>
        private DiagnosticsMessageString Get(int messageId) {
            // Each call gets a fresh reader over the shared buffer, so lookups do not disturb each
            // other's position. BinaryReader reads the Int32 values little-endian.
            using (BinaryReader binaryDecoder = new BinaryReader(new MemoryStream(_buffer))) {
                // Each index entry is 4 bytes, so the shift multiplies the id by 4. A negative id
                // gives a negative position, which MemoryStream rejects with
                // ArgumentOutOfRangeException; that exception is not caught here.
                int messageOffsetPosition = messageId << 2; // Find the position of the given message offset and message length
                try {
                    binaryDecoder.BaseStream.Position = messageOffsetPosition;
                    int messageOffset = binaryDecoder.ReadInt32();	// This is the offset of the start of the message
                    int messageEnd = binaryDecoder.ReadInt32();	// This is the offset where the message ends

                    // Check for no message
                    if (messageOffset == 0) {
                        return CannotFindMessage(messageId);
                    }

                    // Find next non-zero offset to calculate accurate length of message
                    while (messageEnd == 0) {
                        messageEnd = binaryDecoder.ReadInt32();
                    }
                    
                    binaryDecoder.BaseStream.Position = messageOffset;
                    // _messageBuilder is one instance field reused by every call, so calls on the
                    // same repository must not overlap.
                    _messageBuilder.Length = 0;
                    // Each chunk is one length byte (0 to 255) followed by that many bytes. Chunks
                    // are joined with single spaces, so long texts are stored as several chunks,
                    // and the trailing space is trimmed before parsing.
                    while (binaryDecoder.BaseStream.Position < messageEnd) {
                        byte length = binaryDecoder.ReadByte();
                        byte[] messageBytes = binaryDecoder.ReadBytes(length);
                        // ASCII decoding turns any byte above 127 into '?'.
                        _messageBuilder.Append(_encoding.GetString(messageBytes)).Append(' ');
                    }
                    return Parse(_messageBuilder.ToString().Trim());
                } catch (EndOfStreamException) {
                    // Running off the end of the buffer while reading the index or a length byte
                    // yields the placeholder message instead of an exception.
                    return CannotFindMessage(messageId);
                }
            }
        }

        /// <summary>
        /// Returns a placeholder with both ids 0 instead of null, so callers of this repository
        /// always get a message object.
        /// </summary>
        private DiagnosticsMessageString CannotFindMessage(int messageId) {
            string message = string.Format(CultureInfo.InvariantCulture, "Could not read help text. Message Id = {0}", messageId);
            return new DiagnosticsMessageString(0, 0, message);
        }

        public DiagnosticsMessageString GetMessage(int messageId) {
            return Get(messageId);
        }

        private readonly byte[] _buffer;
        private readonly System.Text.StringBuilder _messageBuilder = new System.Text.StringBuilder();
        private readonly System.Text.ASCIIEncoding _encoding = (System.Text.ASCIIEncoding)System.Text.Encoding.ASCII;
    }
    
    /// <summary>
    /// Singleton that looks up user-facing strings in the resources named after this class, using
    /// the current culture. Each property reads its resource on every access, and
    /// ResourceManager.GetString returns null for an absent name. Several strings are format
    /// templates filled in by callers, such as NoEFileForTestEFIN with the EFIN and
    /// LegacyEFileDisallowed with the agency id.
    /// </summary>
    internal sealed class DiagnosticMessages {

        private readonly System.Resources.ResourceManager _resMgr;

        private DiagnosticMessages() {
            _resMgr = new System.Resources.ResourceManager(typeof(DiagnosticMessages).FullName, typeof(DiagnosticMessages).Assembly);
        }

        private static string GetString(string name) {
            return _instance._resMgr.GetString(name, System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Created once with the class; with the constructor private, every lookup shares this one
        /// ResourceManager.
        /// </summary>
        private static readonly DiagnosticMessages _instance = new DiagnosticMessages();

        public static string UnregisteredReturn {
            get {
                return GetString("UnregisteredReturn");
            }
        }

        public static string UnauthorizedReturn {
            get {
                return GetString("UnauthorizedReturn");
            }
        }

        public static string AcceptedReturn {
            get {
                return GetString("AcceptedReturn");
            }
        }

        public static string PendingReturn {
            get {
                return GetString("PendingReturn");
            }
        }

        public static string PaperReturn {
            get {
                return GetString("PaperReturn");
            }
        }

        public static string MailToIRS {
            get {
                return GetString("MailToIRS");
            }
        }

        public static string NoEFileErrors {
            get {
                return GetString("NoEFileErrors");
            }
        }

        public static string EFileErrorsDetected {
            get {
                return GetString("EFileErrorsDetected");
            }
        }

        public static string ReturnIsNotEFilable {
            get {
                return GetString("ReturnIsNotEFilable");
            }
        }

        public static string FederalEFileNotMade {
            get {
                return GetString("FederalEFileNotMade");
            }
        }

        public static string NoStateReturnsAvailable {
            get {
                return GetString("NoStateReturnsAvailable");
            }
        }

        public static string EFileOptionNotAvailable {
            get {
                return GetString("EFileOptionNotAvailable");
            }
        }

        public static string Accepted2350 {
            get {
                return GetString("Accepted2350");
            }
        }

        public static string Accepted4868 {
            get {
                return GetString("Accepted4868");
            }
        }

        public static string Pending2350 {
            get {
                return GetString("Pending2350");
            }
        }

        public static string Pending4868 {
            get {
                return GetString("Pending4868");
            }
        }

        public static string NoFillMessage {
            get {
                return GetString("NoFillMessage");
            }
        }

        public static string SSNDateOfBirthMissing {
            get {
                return GetString("SSNDateOfBirthMissing");
            }
        }

        public static string SSNDiagnosticsNotAvailable {
            get {
                return GetString("SSNDiagnosticsNotAvailable");
            }
        }

        public static string SSNNoConsistencyCheck {
            get {
                return GetString("SSNNoConsistencyCheck");
            }
        }

        public static string SSNStateMissing {
            get {
                return GetString("SSNStateMissing");
            }
        }

        public static string SSNWrongIssuanceYear {
            get {
                return GetString("SSNWrongIssuanceYear");
            }
        }

        public static string SSNNoIssuancePeriod {
            get {
                return GetString("SSNNoIssuancePeriod");
            }
        }

        public static string SSNYearMissing {
            get {
                return GetString("SSNYearMissing");
            }
        }

        public static string SSNAsPrimary {
            get {
                return GetString("SSNAsPrimary");
            }
        }

        public static string SSNAsSpouse {
            get {
                return GetString("SSNAsSpouse");
            }
        }

        public static string SSNAsDependent {
            get {
                return GetString("SSNAsDependent");
            }
        }

        public static string NoEFileForTestEFIN {
            get {
                return GetString("NoEFileForTestEFIN");
            }
        }

        /// <summary>
        /// The property name differs from its resource key, BinaryAttachmentsNotIncluded.
        /// </summary>
        public static string NoAttachmentsIncluded {
            get {
                return GetString("BinaryAttachmentsNotIncluded");
            }
        }

        public static string LegacyEFileDisallowed {
            get {
                return GetString("LegacyEFileDisallowed");
            }
        }

        public static string Accepted990_Automatic {
            get {
                return GetString("Accepted990_Automatic");
            }
        }

        public static string Accepted990_Additional {
            get {
                return GetString("Accepted990_Additional");
            }
        }

        public static string PendingOrNotAccepted990_Automatic {
            get {
                return GetString("PendingOrNotAccepted990_Automatic");
            }
        }

        public static string Pending990_Automatic {
            get {
                return GetString("Pending990_Automatic");
            }
        }

        public static string Pending990_Additional {
            get {
                return GetString("Pending990_Additional");
            }
        }

        public static string Accepted7004 {
            get {
                return GetString("Accepted7004");
            }
        }

        public static string Pending7004 {
            get {
                return GetString("Pending7004");
            }
        }

        public static string AcceptedNJ1065Ext {
            get {
                return GetString("AcceptedNJ1065Ext");
            }
        }

        public static string PendingNJ1065Ext {
            get {
                return GetString("PendingNJ1065Ext");
            }
        }

        public static string AcceptedExtension {
            get {
                return GetString("AcceptedExtension");
            }
        }

        public static string PendingExtension {
            get {
                return GetString("PendingExtension");
            }
        }

        public static string EfileNotEnabled {
            get {
                return GetString("EfileNotEnabled");
            }
        }
    }
    
    /// <summary>
    /// Reports agency warnings as messages but leaves the binder status alone, unlike
    /// CheckExclusions.
    /// </summary>
    internal class CheckWarnings : ReturnDiagnosticStep {

        private readonly IDiagnosticMessageStringRepositoryBuilder _messagesFactoryBuilder;

        protected internal CheckWarnings(TaxReturnDiagnosticContext returnContext, IDiagnosticMessageStringRepositoryBuilder messagesFactoryBuilder)
            : base(returnContext) { 
            if (messagesFactoryBuilder == null) {
                throw new ArgumentNullException(nameof(messagesFactoryBuilder));
            }
            this._messagesFactoryBuilder = messagesFactoryBuilder;
        }
        
        protected internal override void InternalPerform() {
            // The mediator is not asked when warnings are off for this agency. Otherwise it fills
            // ReturnContext.Warnings with message numbers.
            if (base.BinderMediator.WarningsAreActive(base.ReturnContext.AgencyId)) {
                base.BinderMediator.CheckWarnings(base.ReturnContext.AgencyId, base.ReturnContext.Warnings);
                if (base.ReturnContext.Warnings.Count > 0) {
                    // The message file is opened only when at least one warning exists, so returns
                    // without warnings need no warnings file.
                    IDiagnosticMessageStringRepository factory = this._messagesFactoryBuilder.BuildWarningsFactory(ReturnContext.BinderContext.PackageName, base.ReturnContext.AgencyId, base.ReturnContext.IsExtension);
                    foreach (int warningNum in base.ReturnContext.Warnings) {
                        DiagnosticsMessageString warningInfo = factory.GetMessage(warningNum);
                        // The file-backed repository returns a placeholder instead of null; this
                        // branch covers other repository implementations.
                        if (warningInfo == null) {
                            base.BinderContext.AddMessage(Core.MessageType.Warning, string.Format(CultureInfo.InvariantCulture, "Could not find message id = {0}", warningNum));
                        } else {
                            base.BinderContext.AddMessage(Core.MessageType.Warning, base.ReturnContext.AgencyId, warningInfo);
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Any restricted entry sets the binder status to Error, with no dev-mode exception. One
    /// message is added for each restricted link, naming the agency, the form and its copy, and the
    /// entry and its copy.
    /// </summary>
    internal class CheckRestrictedEntries : ReturnDiagnosticStep {
        protected internal CheckRestrictedEntries(TaxReturnDiagnosticContext returnContext)
            : base(returnContext) {
        }
        protected internal CheckRestrictedEntries(TaxReturnDiagnosticContext returnContext, Predicate<TaxReturnDiagnosticContext> predicate)
            : base(returnContext, predicate) {
        }
        protected internal override void InternalPerform() {
            base.BinderMediator.CheckRestrictedEntries(base.ReturnContext.AgencyId, base.ReturnContext.Restricted);
            if (base.ReturnContext.Restricted.Count > 0) {
                base.ReturnContext.BinderContext.Status = BinderStatus.Error;
                foreach (IEntryLink link in base.ReturnContext.Restricted) {
                    base.BinderContext.AddRestrictedEntryMessage(base.ReturnContext.AgencyId, link.Form.Name, link.Form.Copy, link.Entry.Name, link.Entry.Copy);
                }
            }
        }
    }
    
    /// <summary>
    /// Turns exclusion numbers into error messages. Outside dev mode any exclusion sets the binder
    /// status to Error; in dev mode the messages are still added but the status is kept.
    /// </summary>
    internal class CheckExclusions : ReturnDiagnosticStep {
        
        private readonly IDiagnosticMessageStringRepositoryBuilder _messageRepositoryBuilder;

        protected internal CheckExclusions(TaxReturnDiagnosticContext returnContext, IDiagnosticMessageStringRepositoryBuilder messageRepositoryBuilder)
            : base(returnContext) {
            if (messageRepositoryBuilder == null) {
                throw new ArgumentNullException(nameof(messageRepositoryBuilder));
            }
            this._messageRepositoryBuilder = messageRepositoryBuilder;
        }
        
        protected internal override void InternalPerform() {
            if (base.BinderMediator.ExclusionsAreActive(base.ReturnContext.AgencyId)) {
                base.BinderMediator.CheckExclusions(base.ReturnContext.AgencyId, base.ReturnContext.Errors);
                if (base.ReturnContext.Errors.Count > 0) {
                    if (!base.ReturnContext.BinderContext.IsDevModeEnabled) {
                        base.BinderContext.Status = BinderStatus.Error;
                    }
                    // The extension flag picks the extension variant of the exclusions file.
                    IDiagnosticMessageStringRepository factory = this._messageRepositoryBuilder.BuildExclusionsFactory(ReturnContext.BinderContext.PackageName, base.ReturnContext.AgencyId, base.ReturnContext.IsExtension);
                    foreach (int errorNum in base.ReturnContext.Errors) {
                        DiagnosticsMessageString errorInfo = factory.GetMessage(errorNum);
                        if (errorInfo == null) {
                            base.BinderContext.AddMessage(Core.MessageType.Error, string.Format(CultureInfo.InvariantCulture, "Could not find message id = {0}", errorNum));
                        } else {
                            base.BinderContext.AddMessage(Core.MessageType.Error, base.ReturnContext.AgencyId, errorInfo);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reports each estimated entry as an EstimatedEntry message unless the same entry already
    /// appears in EstimatedEntryErrors, so one entry is not reported twice.
    /// </summary>
    internal class CheckEstimatedEntries : ReturnDiagnosticStep {
        protected internal CheckEstimatedEntries(TaxReturnDiagnosticContext returnContext)
            : base(returnContext) {
        }
        protected internal override void InternalPerform() {
            base.BinderMediator.CheckEstimatedEntries(base.ReturnContext.AgencyId, base.ReturnContext.Estimated);
            if (base.ReturnContext.Estimated.Count > 0) {
                foreach(IEntryLink link in base.ReturnContext.Estimated) {
                    if (!EntryListContainsEntryLink(link, base.ReturnContext.EstimatedEntryErrors)) {
                        base.BinderContext.AddMessage(Core.MessageType.EstimatedEntry, string.Empty, base.ReturnContext.AgencyId, link.Form.Name, link.Form.Copy, link.Entry.Name, link.Entry.Copy);
                    }
                }
            }
        }

        /// <summary>
        /// A null link or a null error list counts as no match, so the entry is reported.
        /// </summary>
        private static bool EntryListContainsEntryLink(IEntryLink entryLink, IEntryLinksCollection entriesToCheck) {
            if (entryLink == null) {
                return false;
            }
            if (entriesToCheck == null) {
                return false;
            }
            return entriesToCheck.Cast<IEntryLink>().Any(errorLink => AreSameEstimatedEntry(entryLink, errorLink));
        }

        /// <summary>
        /// Uses case-sensitive ordinal string equality, unlike the case-insensitive == on FormId
        /// and EntryId, and also compares module names but not element references. Example: form
        /// "F1" copy 1, entry "A" copy 1 does not match form "f1" copy 1, entry "A" copy 1.
        /// </summary>
        private static bool AreSameEstimatedEntry(IEntryLink entryLinkA, IEntryLink entryLinkB) {
            return entryLinkA.Form.Name.Equals(entryLinkB.Form.Name) &&
                    entryLinkA.Form.Copy == entryLinkB.Form.Copy &&
                    entryLinkA.Entry.Name.Equals(entryLinkB.Entry.Name) &&
                    entryLinkA.Entry.Copy == entryLinkB.Entry.Copy &&
                    entryLinkA.ModuleName.Equals(entryLinkB.ModuleName);
        }
    }
    
    /// <summary>
    /// Reports each overridden entry except one whose entry name is exactly "X-DEVICE". The !=
    /// comparison is case-sensitive, so an entry named "x-device" is still reported.
    /// </summary>
    internal class CheckOverriddenEntries : ReturnDiagnosticStep {
        protected internal CheckOverriddenEntries(TaxReturnDiagnosticContext returnContext)
            : base(returnContext) {
        }
        protected internal override void InternalPerform() {
            base.BinderMediator.CheckOverriddenEntries(base.ReturnContext.AgencyId, base.ReturnContext.Overridden);
            if (base.ReturnContext.Overridden.Count > 0) {
                foreach (IEntryLink link in base.ReturnContext.Overridden) {
                    if (link.Entry.Name != "X-DEVICE") {
                        base.BinderContext.AddMessage(Core.MessageType.OverriddenEntry, string.Empty, base.ReturnContext.AgencyId, link.Form.Name, link.Form.Copy, link.Entry.Name, link.Entry.Copy);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Settles each return's e-file target after the earlier steps have set them. SetFedState runs
    /// first, so a return it promotes to FederalAndState is no longer StateLegacy when SetMef looks
    /// for state returns to move to StateMefOnly.
    /// </summary>
    internal class FinalizeEfileTypes : BinderDiagnosticStep {
        protected internal FinalizeEfileTypes(TaxBinderDiagnosticContext binderContext)
            : base(binderContext) {
        }
        private void SetFedState() {
            // Legacy federal e-file: when no return already files federal and state together, the
            // first return in index order that targets StateLegacy and prefers a combined filing
            // becomes FederalAndState. The break stops after that one return.
            if (base.BinderContext.IsFederalEfileLegacy) {
                if (!base.BinderContext.ContainsFederalState) {
                    for (int i = 0; i < BinderContext.ReturnCount; i++) {
                        TaxReturnDiagnosticContext context = this.BinderContext[i] as TaxReturnDiagnosticContext;
                        if (context != null && context.EFileAgencyTarget == EFileAgencyTarget.StateLegacy && context.PreferFedState) {
                            context.EFileAgencyTarget = EFileAgencyTarget.FederalAndState;
                            break;
                        }
                    }
                }
            } else {
                // Without legacy federal e-file, the return found under the FederalAndState
                // target, if there is one, stops e-filing.
                TaxReturnDiagnosticContext context = this.BinderContext[EFileAgencyTarget.FederalAndState] as TaxReturnDiagnosticContext;
                if (context != null) {
                    context.EFileAgencyTarget = EFileAgencyTarget.None;
                }
            }
        }
        private void SetMef() {
            if (BinderContext.IsMefEnabled) {
                // The federal MEF return moves to MEF only when it is eligible and no combined
                // federal-state return exists.
                TaxReturnDiagnosticContext context = this.BinderContext[EFileAgencyTarget.FederalMef] as TaxReturnDiagnosticContext;
                if (context != null) {
                    if (context.IsMefEligible && !BinderContext.ContainsFederalState) {
                        context.EFileAgencyTarget = EFileAgencyTarget.FederalMefOnly;
                    }
                }
                // Each state return on StateLegacy or StateMef that is MEF eligible moves to
                // StateMefOnly; an ineligible one keeps its target.
                foreach (TaxReturnDiagnosticContext each in BinderContext) {
                    if (each.EFileAgencyTarget == EFileAgencyTarget.StateLegacy || each.EFileAgencyTarget == EFileAgencyTarget.StateMef) {
                        if (each.IsMefEligible) {
                            each.EFileAgencyTarget = EFileAgencyTarget.StateMefOnly;
                        }
                    }
                }
            }
        }
        protected internal override void InternalPerform() {
            SetFedState();
            SetMef();
        }
    }
    
    /// <summary>
    /// Blocks e-filing with a test EFIN; a null or empty EFIN skips the check.
    /// </summary>
    internal class CheckTestEFIN : BinderDiagnosticStep {
        protected internal CheckTestEFIN(TaxBinderDiagnosticContext binderContext)
            : base(binderContext) {
        }
        protected internal override void InternalPerform() {
            string efin = BinderContext.BinderMediator.EFIN;
            if (efin == null || efin.Length == 0) {
                return;
            }
            // StartsWith without a comparison argument uses the current culture. Outside dev mode
            // the status becomes EFileReject; the error message, with the EFIN passed to the
            // template, is added in both modes.
            if (efin.StartsWith(TaxDiagnosticGlobals.TestDistrictCode)) {
                BinderContext.Status = BinderContext.IsDevModeEnabled ? BinderContext.Status : BinderStatus.EFileReject;
                BinderContext.AddMessage(Core.MessageType.Error, string.Format(DiagnosticMessages.NoEFileForTestEFIN, efin));
            }
        }
    }
    
    internal class CheckPayPerReturnOption : BinderDiagnosticStep {
        protected internal CheckPayPerReturnOption(TaxBinderDiagnosticContext binderContext)
            : base(binderContext) {
        }
        protected internal override void InternalPerform() {
            // Runs only while the status is still EFile, so a binder that an earlier step set to
            // Error or EFileReject gets no authorization message.
            if (BinderContext.Status == BinderStatus.EFile && !BinderContext.BinderMediator.IsAuthorizationValid) {
                BinderContext.Status = BinderContext.IsDevModeEnabled ? BinderContext.Status : BinderStatus.EFileReject;
                BinderContext.AddMessage(Core.MessageType.Error, string.Format(CultureInfo.CurrentCulture, DiagnosticMessages.UnauthorizedReturn));
            }
        }
    }
    
    /// <summary>
    /// Adds returns at binder level that the mediator does not list on its own; for packages that
    /// are not individual, that is a New York City return.
    /// </summary>
    internal class CustomBinderRules : BinderDiagnosticStep {
        protected internal CustomBinderRules(TaxBinderDiagnosticContext binderContext)
            : base(binderContext) {
        }
        private void HandleNYCity() {
            // Only the first return whose agency id is exactly "NY" is examined. Both breaks leave
            // the loop whether or not a city return was added, and leaving right after AddReturn
            // stops the loop from continuing over a binder that has just grown.
            for (int i = 0; i < BinderContext.BinderMediator.ReturnCount; i++) {
                if (BinderContext[i].AgencyId.Equals("NY")) {
                    Package package = Package.Parse(BinderContext.PackageName, Package.NameLookupBy.PackageName);
                    ITaxBinderAdaptor adaptor = BinderContext.BinderMediator;
                    // A city return is added for a C or S corporation with form NYC3-1 or NYC3-A1
                    // loaded, or for a partnership with NYC204-1 loaded.
                    if (((package == Package.Ccorp || package == Package.Scorp) &&
                                (adaptor.IsFormLoaded("NY", "NYC3-1") || adaptor.IsFormLoaded("NY", "NYC3-A1"))) ||
                                (package == Package.Partnership && adaptor.IsFormLoaded("NY", "NYC204-1"))) {
                        // The EF-Y entry decides whether the city return is e-filed. For
                        // corporations NYC3-1 takes precedence over NYC3-A1; a partnership reads
                        // NYC204-5, and without that form efy stays false.
                        bool efy = false;
                        if (package == Package.Ccorp || package == Package.Scorp) {
                            if (adaptor.IsFormLoaded("NY", "NYC3-1")) {
                                efy = adaptor.GetEntryBooleanValue("NY", "NYC3-1", "EF-Y");
                            } else if (adaptor.IsFormLoaded("NY", "NYC3-A1")) {
                                efy = adaptor.GetEntryBooleanValue("NY", "NYC3-A1", "EF-Y");
                            }
                        } else if (package == Package.Partnership && adaptor.IsFormLoaded("NY", "NYC204-5")) {
                            efy = adaptor.GetEntryBooleanValue("NY", "NYC204-5", "EF-Y");
                        }
                        ITaxReturnAdaptor source = BinderContext.BinderMediator[i];
                        // The city return is built over the NY return's adaptor. It targets
                        // StateMef when EF-Y is set and None otherwise.
                        TaxReturnDiagnosticContext returnContext = new TaxReturnDiagnosticContext(BinderContext, source) {
                            AgencyReturnKind = "NYCITY",
                            EFileAgencyTarget = efy ? EFileAgencyTarget.StateMef : EFileAgencyTarget.None,
                            PatternFormName = "0EFILE"
                        };
                        BinderContext.AddReturn(returnContext);
                        break;
                    }
                    break;
                }
            }
        }
        protected internal override void InternalPerform() {
            if (!TaxUtilities.IsIndividualPackage(BinderContext.PackageName)) {
                HandleNYCity();
            }
        }
    }
    
    /// <summary>
    /// Adjusts one return's e-file target for particular agencies, in a fixed order: Michigan and
    /// Idaho credit-only handling first, then the legacy e-file cutoff, which can set a target
    /// chosen above back to None.
    /// </summary>
    internal class CustomTaxRules : ReturnDiagnosticStep {
        private static readonly ILogger _log = Log.ForContext<CustomTaxRules>();

        protected internal CustomTaxRules(TaxReturnDiagnosticContext returnContext)
            : base(returnContext) {
        }

        [Obsolete("Most of this code is irrelevant, we need to clean it up.")]
        private void HandleMichiganCreditOnly() {
            // Reading the CREDIT entry can throw; the exception is logged at Verbose level and the
            // return is treated as not credit-only.
            if (base.ReturnContext.AgencyId.Equals("MI")) {
                bool creditOnly = false;
                try {
                    creditOnly = BinderMediator.GetEntryBooleanValue("MI", "MI1040-1", "CREDIT");
                } catch (Exception e) {
                    _log.Verbose(e, "Exception checking Michigan credit: {Message} ", e.Message);
                }
                // A credit-only Michigan return that is pending or accepted stops e-filing; any
                // other credit-only return goes to legacy state e-file. In both cases the return
                // keyed "US" stops e-filing.
                if (creditOnly) {
                    if (base.ReturnContext.EFileStatus == EFileStatus.Pending ||
                        base.ReturnContext.EFileStatus == EFileStatus.Accepted) {
                        base.ReturnContext.EFileAgencyTarget = EFileAgencyTarget.None;
                    } else {
                        base.ReturnContext.EFileAgencyTarget = EFileAgencyTarget.StateLegacy;
                    }
                    ((this.BinderContext["US"]) as TaxReturnDiagnosticContext).EFileAgencyTarget = EFileAgencyTarget.None;
                }
            }
        }

        [Obsolete("Most of this code is irrelevant, we need to clean it up.")]
        private void HandleIdahoCreditOnly() {
            // Non-resident Idaho returns are skipped. A credit-only return moves to legacy state
            // e-file, and the "US" return stops e-filing.
            if (base.ReturnContext.AgencyId.Equals("ID") && base.ReturnContext.Residency != StateResidency.NonResident) {
                bool creditOnly = false;
                try {
                    creditOnly = BinderMediator.GetEntryBooleanValue("ID", "ID40-1", "CREDIT");
                } catch (Exception e) {
                    _log.Verbose(e, "Exception checking Idaho credit: {Message} ", e.Message);
                }
                if (creditOnly) {
                    base.ReturnContext.EFileAgencyTarget = EFileAgencyTarget.StateLegacy;
                    ((this.BinderContext["US"]) as TaxReturnDiagnosticContext).EFileAgencyTarget = EFileAgencyTarget.None;
                }
            }
        }

        [Obsolete("Most of this code is irrelevant, we need to clean it up.")]
        private void CheckLegacyEFileDisallowed() {
            // Applies only to Individual and Fiduciary packages, and only to returns that are not
            // MEF eligible.
            if ((ReturnContext.BinderContext.PackageName == "Individual" || ReturnContext.BinderContext.PackageName == "Fiduciary") && !ReturnContext.IsMefEligible) {
                // From the fixed cutoff date on, a return that still has a target loses it and
                // gets an error message with its agency id passed to the template.
                if (DateTime.Today.CompareTo(DateTime.Parse("10/22/2013", CultureInfo.InvariantCulture)) >= 0 && ReturnContext.EFileAgencyTarget != EFileAgencyTarget.None) {
                    ReturnContext.EFileAgencyTarget = EFileAgencyTarget.None;
                    string message = string.Format(DiagnosticMessages.LegacyEFileDisallowed, ReturnContext.AgencyId);
                    BinderContext.AddMessage(Core.MessageType.Error, message, ReturnContext.AgencyId);
                    // Adding 0 to Errors gives the return a non-empty error list alongside the
                    // message.
                    ReturnContext.Errors.Add(0);
                }
            }
        }

        protected internal override void InternalPerform() {
            HandleMichiganCreditOnly();
            HandleIdahoCreditOnly();
            CheckLegacyEFileDisallowed();
        }

    }
}
