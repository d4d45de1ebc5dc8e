/*
 * Test doubles for the diagnostics engine that answer the binder, return and person adaptor
 * interfaces from in-memory lists and flags. A test builds Return objects, fills their exclusion,
 * warning and entry lists, and adds them to a Binder. The engine then calls the binder's Check
 * methods with collections that are filled from the matching return, looked up by agency id.
 * MessageFiles writes the HELP message file the diagnostics read, in the layout described on that
 * class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenteDor.Diagnostics.Core;
using FenteDor.Diagnostics.Tax;
using FenteDor.Diagnostics.Tax.SSNDiagnostics;
using Sollavo.Taxes.ElectronicFiling;

namespace FenteDor.Diagnostics.Tests
{
    /// <summary>
    /// The desktop program's side of a diagnosis: a binder and its returns, as the adaptors it hands in.
    /// </summary>
    class Binder : ITaxBinderAdaptorExtended
    {
        public readonly List<Return> Returns = new List<Return>();
        public readonly List<Person> People = new List<Person>();
        public string PackageName { get; set; } = "Individual";
        public bool IsRegistrationValid { get; set; } = true;
        public bool IsAuthorizationValid { get; set; } = true;
        public bool IsMefEnabled { get; set; } = true;
        public bool IsDevModeEnabled { get; set; }
        public bool DisplayEstimatedEntriesAsErrors { get; set; }
        public string EFIN { get; set; } = "123456";
        public string TIN { get { return "400-12-3456"; } }
        public bool IsFederalPaper { get { return false; } }

        public Binder Add(Return r) { Returns.Add(r); return this; }
        /// <summary>
        /// Returns null when no return has that agency id; with duplicate ids the first one added
        /// wins. The exclusion, warning and entry methods below dereference the result directly, so
        /// they need a matching return. GetEfileApprovalStatus instead falls back to NotEligible.
        /// </summary>
        Return Find(string agencyId) { return Returns.FirstOrDefault(r => r.AgencyId == agencyId); }

        public bool ExclusionsAreActive(string agencyId) { return Find(agencyId).ExclusionsActive; }
        public void CheckExclusions(string agencyId, IIntegerCollection exclusions) { Find(agencyId).Exclusions.ForEach(n => exclusions.Add(n)); }
        public bool WarningsAreActive(string agencyId) { return Find(agencyId).WarningsActive; }
        public void CheckWarnings(string agencyId, IIntegerCollection warnings) { Find(agencyId).Warnings.ForEach(n => warnings.Add(n)); }
        /// <summary>
        /// Each restricted entry name becomes a reference of the form agency.entry on form "F1", so
        /// agency "US" with entry "L5" gives "US.L5". That matches the format GetEntryReference
        /// builds.
        /// </summary>
        public void CheckRestrictedEntries(string agencyId, IEntryLinksCollection entries) { Find(agencyId).Restricted.ForEach(e => entries.Add(agencyId + "." + e, agencyId, "F1", 1, e, 1)); }
        public void CheckOverriddenEntries(string agencyId, IEntryLinksCollection entries) { }
        public void CheckEstimatedEntries(string agencyId, IEntryLinksCollection entries) { Find(agencyId).Estimated.ForEach(e => entries.Add(agencyId + "." + e, agencyId, "F1", 1, e, 1)); }
        /// <summary>
        /// Reports every estimated entry, which is consistent with IsFormActive treating every form
        /// as active.
        /// </summary>
        public void CheckActiveFormEstimatedEntries(string agencyId, IEntryLinksCollection entries) { CheckEstimatedEntries(agencyId, entries); }
        public bool IsFormActive(string moduleName, string formName) { return true; }
        public int ReturnCount { get { return Returns.Count; } }
        /// <summary>
        /// Null until a return with agency id "US" has been added.
        /// </summary>
        public ITaxReturnAdaptor FederalReturn { get { return Find("US"); } }
        public ITaxReturnAdaptor this[int index] { get { return Returns[index]; } }
        public ITaxReturnAdaptor this[string moduleName] { get { return Find(moduleName); } }
        /// <summary>
        /// Names are made from the ids, so form 3 is "F3" and entry 7 is "L7".
        /// </summary>
        public string GetFormName(string moduleName, int formId) { return "F" + formId; }
        public string GetEntryName(string moduleName, int formId, int entryId) { return "L" + entryId; }
        public string GetEntryReference(string moduleName, string formName, string entryName) { return moduleName + "." + entryName; }
        public bool GetEntryBooleanValue(string moduleName, string formName, string entryName) { return false; }
        public bool IsFormLoaded(string moduleName, string formName) { return false; }
        public EfileApproval GetEfileApprovalStatus(string agencyId, string efKind) { return Find(agencyId)?.Approval ?? EfileApproval.NotEligible; }
        public string CrossCheckTIN(PersonRole role, string tin) { return string.Empty; }
        public bool CanCrossCheckTIN { get { return false; } }
        /// <summary>
        /// Each call wraps the same People list rather than a copy, so people added later are
        /// visible through a wrapper obtained earlier.
        /// </summary>
        public IPersonsCollection Persons { get { return new Persons(People); } }
    }

    class Persons : IPersonsCollection
    {
        /// <summary>
        /// Holds the caller's list by reference; Count and the indexer read it live.
        /// </summary>
        readonly List<Person> _people;
        public Persons(List<Person> people) { _people = people; }
        public int Count { get { return _people.Count; } }
        public IPersonData this[int index] { get { return _people[index]; } }
    }

    class Person : IPersonData
    {
        public Person(PersonRole role, string ssn, string dateOfBirth) { Role = role; SSN = ssn; DateOfBirth = dateOfBirth; }
        public PersonRole Role { get; set; }
        public string SSN { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        public string DateOfBirth { get; set; }
    }

    class Return : ITaxReturnAdaptorExtended
    {
        /// <summary>
        /// A new return starts with empty lists, exclusions and warnings active, and Approval set
        /// to Approved; tests change these fields to shape each case.
        /// </summary>
        public Return(string agencyId, string title) { AgencyId = agencyId; AgencyTitle = title; }
        public readonly List<int> Exclusions = new List<int>();
        public readonly List<int> Warnings = new List<int>();
        public readonly List<string> Restricted = new List<string>();
        public readonly List<string> Estimated = new List<string>();
        public bool ExclusionsActive { get; set; } = true;
        public bool WarningsActive { get; set; } = true;
        public EfileApproval Approval { get; set; } = EfileApproval.Approved;
        public string PackageName { get { return null; } }
        public string AgencyId { get; }
        public string AgencyReturnKind { get; set; } = "Default";
        public string AgencyTitle { get; }
        public StateResidency Residency { get; set; } = StateResidency.Resident;
        public bool IsAgencyReturnKindEnabled { get { return true; } }
        public bool IsEFileMade { get { return true; } }
        public bool IsExtension { get; set; }
        public bool IsPaper { get; set; }
        public bool IsAccepted { get; set; }
        public bool IsPending { get; set; }
        public bool IsMefEligible { get; set; } = true;
        public bool IsFedStatePreferred { get { return false; } }
        public IBinaryAttachmentCollection BinaryAttachments { get { return null; } }
        public bool IsAmended { get { return false; } }
        public ExtensionType ExtensionType { get; set; }
        public bool IsExtensionAccepted { get; set; }
        public bool IsExtensionPending { get; set; }
        public bool Is990ThreeMonthExtensionAccepted { get { return false; } }
    }

    /// <summary>
    /// Writes the message files (.HLP) the diagnostics read from the application's HELP folder: an
    /// index of 4-byte start offsets, one a message id, then each text as length-prefixed chunks.
    /// </summary>
    static class MessageFiles
    {
        public static void Write(string name, params string[] texts)
        {
            // The folder sits under the application's base directory, so the file lands beside the
            // test binaries.
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HELP");
            Directory.CreateDirectory(folder);
            var body = new MemoryStream();
            // The header is a leading 0, one start offset per text, and a closing end offset,
            // which is why the header takes (texts.Length + 2) * 4 bytes. For texts "Hi" and "Bye"
            // the header is 16 bytes and the offsets are 0, 16, 19 and 23.
            var offsets = new List<int> { 0 };
            int start = (texts.Length + 2) * 4;
            foreach (string text in texts)
            {
                // Each offset is the header size plus the body written so far, so it points into
                // the finished file rather than into the body stream.
                offsets.Add(start + (int)body.Length);
                // The length prefix is a single byte, so each text must be at most 255 characters.
                body.WriteByte((byte)text.Length);
                // ASCII writes one byte per character, so text.Length is also the byte count
                // written.
                body.Write(System.Text.Encoding.ASCII.GetBytes(text), 0, text.Length);
            }
            // The closing offset marks where the last text ends, which lets the length of every
            // text be found from consecutive offsets.
            offsets.Add(start + (int)body.Length);
            // File.Create replaces any existing file of that name.
            using (var file = new BinaryWriter(File.Create(Path.Combine(folder, name))))
            {
                // This uses BinaryWriter.Write(int), so each offset takes 4 little-endian bytes,
                // ahead of the body.
                offsets.ForEach(file.Write);
                file.Write(body.ToArray());
            }
        }
    }
}
