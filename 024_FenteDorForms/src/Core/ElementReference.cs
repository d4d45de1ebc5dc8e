using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using FenteDor.Forms.StaticData;
using S = FenteDor.Forms.Properties.Resources;

namespace FenteDor.Forms.Core
{
    /// <summary>
    /// Contains an Element Reference into any Tax Smart Form Module.
    /// </summary>
    [Serializable]
    [XmlRoot("elref")]
    [System.Diagnostics.DebuggerTypeProxy(typeof(ElementReferenceProxy))]
    [System.Diagnostics.DebuggerDisplay("ElementReference({ToString(\"I\")} Instance:{IsInstanceReference} )")]
    public class ElementReference : IEquatable<ElementReference>
    {
        /// <summary>
        /// Debugger view. It shows names only when the module is already loaded, so inspecting a
        /// value never triggers a static data load and never shows "???" placeholders.
        /// </summary>
        internal class ElementReferenceProxy
        {
            private readonly ElementReference _reference;
            public ElementReferenceProxy(ElementReference reference)
            {
                _reference = reference;
            }
            public string Reference
            {
                get
                {
                    if (_reference == Empty)
                        return "[Empty]";

                    if (StaticDataManager.IsModuleLoaded(_reference.PackageId, _reference.ModuleId))
                        return _reference.ToString("N");

                    return _reference.ToString("I");
                }
            }
        }

        /// <summary>
        /// Byte layout of _referenceData, which excludes the flag byte that GetBytes puts in front:
        /// package at 0 and module at 2, each two bytes; form at 4 and entry at 6, each two bytes;
        /// form copy at 8 and entry copy at 12, each four bytes.
        /// </summary>
        const int packageOffset = 0;
        const int moduleOffset = 2;
        const int formOffset = 4;
        const int entryOffset = 6;

        const int formCopyOffset = 8;
        const int entryCopyOffset = 12;

        /// <summary>
        /// Each length is the array size for one kind of reference. A FormInstance is 12 bytes, so
        /// its entry bytes 6 and 7 stay zero but still take part in equality and hashing.
        /// </summary>
        const int packageLength = 2;
        const int moduleLength = 4;
        const int formLength = 6;
        const int entryLength = 8;
        const int formInstanceLength = 12;
        const int entryInstanceLength = 16;

        const string MissingName = "???";

        /// <summary>
        /// The FormatSpecifier enum is used to select a string format from
        /// an array of format strings depending on the kind of format that
        /// the string is going to be used for.
        /// </summary>
        enum FormatSpecifier
        {
            Bracket = 0,
            Uri = 1
        }

        private delegate object[] GetStringSegments();

        /// <summary>
        /// Rows are indexed by FormatSpecifier and columns by the number of segments. Only 1, 2, 4
        /// and 6 segments occur, because form and entry always come with their copy, so columns 0,
        /// 3 and 5 are empty. For package 3, module 5, form 7 copy 0, the Bracket row gives
        /// "[3:5:7(0)]" and the Uri row gives "3/5/7:0".
        /// </summary>
        static readonly string[,] _formatStrings = {
            {string.Empty, "[{0}]", "[{0}:{1}]", string.Empty, "[{0}:{1}:{2}({3})]", string.Empty, "[{0}:{1}:{2}({3}):{4}({5})]"},
            {string.Empty, "{0}", "{0}/{1}", string.Empty, "{0}/{1}/{2}:{3}", string.Empty, "{0}/{1}/{2}:{3}/{4}:{5}"}
        };

        static ElementReference()
        {
            // Always! Always! Always! Makes sure the URI scheme for ElementReferences 
            // is registered with the .NET framework so that Resource Resolution works
            // as expected.
            ElementReferenceUriParser.RegisterSchema();
        }

        /// <summary>
        /// An empty ElementReference
        /// </summary>
        public static ElementReference Empty = new ElementReference();

        ElementReferenceFlags _flags;
        byte[] _referenceData = new byte[0];

        /// <summary>
        /// Takes ownership of data without copying it. The caller must not change the array
        /// afterwards.
        /// </summary>
        private ElementReference(ElementReferenceFlags flags, byte[] data)
        {
            _flags = flags;
            _referenceData = data;
        }

        /// <summary>
        /// The flags choose the buffer size and which ids are written. The nullable ids needed for
        /// that kind must have values, or .Value throws InvalidOperationException. Ids beyond those
        /// the kind needs are ignored.
        /// </summary>
        private ElementReference(ElementReferenceFlags flags, int? packageId, int? moduleId, int? formId, int? formCopy, int? entryId, int? entryCopy)
        {
            _flags = flags;

            switch (_flags)
            {
                case ElementReferenceFlags.None:
                    _referenceData = new byte[0];
                    break;

                case ElementReferenceFlags.PackageElement:
                case ElementReferenceFlags.PackageInstance:
                    _referenceData = new byte[packageLength];
                    LoadPackage(packageId.Value);
                    break;

                case ElementReferenceFlags.ModuleElement:
                case ElementReferenceFlags.ModuleInstance:
                    _referenceData = new byte[moduleLength];
                    LoadPackage(packageId.Value);
                    LoadModule(moduleId.Value);
                    break;

                case ElementReferenceFlags.FormElement:
                    _referenceData = new byte[formLength];
                    LoadPackage(packageId.Value);
                    LoadModule(moduleId.Value);
                    LoadFormReference(formId.Value);
                    break;

                case ElementReferenceFlags.EntryElement:
                    _referenceData = new byte[entryLength];
                    LoadPackage(packageId.Value);
                    LoadModule(moduleId.Value);
                    LoadFormReference(formId.Value);
                    LoadEntryReference(entryId.Value);
                    break;

                case ElementReferenceFlags.FormInstance:
                    _referenceData = new byte[formInstanceLength];
                    LoadPackage(packageId.Value);
                    LoadModule(moduleId.Value);
                    LoadFormInstance(formId.Value, formCopy.Value);
                    break;

                case ElementReferenceFlags.EntryInstance:
                    _referenceData = new byte[entryInstanceLength];
                    LoadPackage(packageId.Value);
                    LoadModule(moduleId.Value);
                    LoadFormInstance(formId.Value, formCopy.Value);
                    LoadEntryInstance(entryId.Value, entryCopy.Value);
                    break;
            }
        }

        /// <summary>
        /// Creates an empty ElementReference.
        /// </summary>
        public ElementReference()
        {
        }

        /// <summary>
        /// Segments are formatted with the invariant culture and then upper-cased, so the name form
        /// is case-normalized ("w2" becomes "W2"). An empty segment list gives an empty string.
        /// </summary>
        private static string GetToStringResult(FormatSpecifier specifier, GetStringSegments retriever)
        {
            var val = retriever();

            int length = val.Length;
            if (length == 0)
                return string.Empty;

            string fs = GetFormatString(specifier, val.Length);

            return string.Format(CultureInfo.InvariantCulture, fs, val).ToUpperInvariant();

        }

        /// <summary>
        /// Segments are collected from the outermost inward and stop at the first level flag that
        /// is set. The entry check comes first in the flag tests, so an entry reference returns all
        /// six values.
        /// </summary>
        private object[] GetIdSegments()
        {
            var ret = new List<object>();

            ret.Add(PackageId);
            if (IsPackageElement)
                return ret.ToArray();

            ret.Add(ModuleId);
            if (IsModuleElement)
                return ret.ToArray();

            ret.Add(FormId);
            ret.Add(FormCopy);
            if (IsFormElement)
                return ret.ToArray();

            ret.Add(EntryId);
            ret.Add(EntryCopy);

            return ret.ToArray();
        }

        /// <summary>
        /// Same shape as GetIdSegments, but with names from static data. A name that cannot be
        /// resolved becomes "???", so the result always has the same segment count as the id form.
        /// </summary>
        private object[] GetNameSegments()
        {
            var ret = new List<object>();

            string s = StaticDataManager.PackageIdToName(PackageId);
            ret.Add(string.IsNullOrEmpty(s) ? MissingName : s);
            if (IsPackageElement)
                return ret.ToArray();

            s = StaticDataManager.ModuleIdToName(PackageId, ModuleId);
            ret.Add(string.IsNullOrEmpty(s) ? MissingName : s);
            if (IsModuleElement)
                return ret.ToArray();

            s = StaticDataManager.FormIdToName(PackageId, ModuleId, FormId);
            ret.Add(string.IsNullOrEmpty(s) ? MissingName : s);
            ret.Add(FormCopy.ToString(CultureInfo.InvariantCulture));
            if (IsFormElement)
                return ret.ToArray();

            s = StaticDataManager.EntryIdToName(PackageId, ModuleId, FormId, EntryId);
            ret.Add(string.IsNullOrEmpty(s) ? MissingName : s);
            ret.Add(EntryCopy.ToString(CultureInfo.InvariantCulture));

            return ret.ToArray();
        }

        /// <summary>
        /// Only the first two bytes that BitConverter produces are kept, so ids are cut to 16 bits
        /// and read back as Int16. For example, 70000 reads back as 4464, and 40000 reads back as
        /// -25536.
        /// </summary>
        void LoadPackage(int packageId)
        {
            byte[] val = BitConverter.GetBytes(packageId);
            _referenceData[0] = val[0];
            _referenceData[1] = val[1];
        }

        void LoadModule(int moduleId)
        {
            byte[] val = BitConverter.GetBytes(moduleId);
            _referenceData[2] = val[0];
            _referenceData[3] = val[1];
        }

        void LoadFormReference(int formId)
        {
            byte[] val = BitConverter.GetBytes(formId);
            _referenceData[4] = val[0];
            _referenceData[5] = val[1];
        }

        /// <summary>
        /// The form copy keeps all four bytes, so copies cover the full Int32 range, unlike the
        /// 16-bit ids.
        /// </summary>
        void LoadFormInstance(int formId, int formCopy)
        {
            byte[] val = BitConverter.GetBytes(formId);
            _referenceData[4] = val[0];
            _referenceData[5] = val[1];

            val = BitConverter.GetBytes(formCopy);
            _referenceData[8] = val[0];
            _referenceData[9] = val[1];
            _referenceData[10] = val[2];
            _referenceData[11] = val[3];
        }

        void LoadEntryReference(int entryId)
        {
            byte[] val = BitConverter.GetBytes(entryId);
            _referenceData[6] = val[0];
            _referenceData[7] = val[1];
        }

        void LoadEntryInstance(int entryId, int entryCopy)
        {
            byte[] val = BitConverter.GetBytes(entryId);
            _referenceData[6] = val[0];
            _referenceData[7] = val[1];

            val = BitConverter.GetBytes(entryCopy);
            _referenceData[12] = val[0];
            _referenceData[13] = val[1];
            _referenceData[14] = val[2];
            _referenceData[15] = val[3];
        }

        private static string GetFormatString(FormatSpecifier specifier, int numberOfElements)
        {
            return _formatStrings[(int)specifier, numberOfElements];
        }

        private static FormEngineException GetSegmentResolutionException(Exception ex, string segmentName, Uri uri)
        {
            return new FormEngineException(S.ERefUriUnableToResolveElement, ex, new object[] { segmentName, uri.OriginalString });
        }

        /// <summary>
        /// Returns six slots: package, module, form, form copy, entry, entry copy. Empty segments
        /// leave their slot null. Any conversion or lookup failure is wrapped in a
        /// FormEngineException that names the segment and carries the original URI string.
        /// </summary>
        private static int?[] Extract(Uri uri, string[] segments, bool referencesAreByName)
        {
            int?[] ret = { null, null, null, null, null, null };
            int segment = 0;
            string[] formVals = new string[0];
            foreach (var s in segments)
            {
                switch (segment)
                {
                    case 0: // Package
                        if (!string.IsNullOrEmpty(s))
                        {
                            try
                            {
                                // The by-name package lookup only maps the name. Module loading
                                // happens in the module segment.
                                if (!referencesAreByName)
                                    ret[0] = Convert.ToInt32(s, CultureInfo.InvariantCulture);
                                else
                                    ret[0] = StaticDataManager.PackageNameToId(s);
                            }
                            catch (Exception ex)
                            {
                                throw GetSegmentResolutionException(ex, "Package", uri);
                            }
                        }
                        break;
                    case 1: // Module
                        if (!string.IsNullOrEmpty(s))
                        {
                            try
                            {
                                if (!referencesAreByName)
                                {
                                    ret[1] = Convert.ToInt32(s, CultureInfo.InvariantCulture);
                                }
                                else
                                {
                                    var moduleName = s;
                                    // Name lookups below module level need the module's static
                                    // data, so a module that is available but not loaded is loaded
                                    // here as a side effect. A module that is not available is
                                    // rejected.
                                    if (!StaticDataManager.IsModuleLoaded(segments[0], moduleName))
                                    {
                                        if(!StaticDataManager.IsModuleAvailable(segments[0], moduleName))
                                            throw new ArgumentException(string.Format(S.ElementURLReferencesUnavilableModule, moduleName));
                                        StaticDataManager.LoadModule(segments[0], moduleName);
                                    }
                                    // By-name lookups key on the raw package and module segment
                                    // text, not on the ids already resolved into ret.
                                    ret[1] = StaticDataManager.ModuleNameToId(segments[0], moduleName);
                                }
                            }
                            catch (Exception ex)
                            {
                                throw GetSegmentResolutionException(ex, "Module", uri);
                            }
                        }
                        break;
                    case 2: // Form and FormCopy
                        if (!string.IsNullOrEmpty(s))
                        {
                            // The form segment is "form" or "form:copy". A later entry lookup by
                            // name reuses formVals[0]. When the form segment is empty, formVals
                            // stays empty and a by-name entry lookup fails with an index error,
                            // which is wrapped as an Entry failure.
                            formVals = s.Split(new []{':'});

                            try
                            {
                                if (!referencesAreByName)
                                    ret[2] = Convert.ToInt32(formVals[0], CultureInfo.InvariantCulture);
                                else
                                    ret[2] = StaticDataManager.FormNameToId(segments[0], segments[1], formVals[0]);
                            }
                            catch (Exception ex)
                            {
                                throw GetSegmentResolutionException(ex, "Form", uri);
                            }

                            if (formVals.Length > 1)
                            {
                                try
                                {
                                    ret[3] = Convert.ToInt32(formVals[1], CultureInfo.InvariantCulture);
                                }
                                catch (Exception ex)
                                {
                                    throw GetSegmentResolutionException(ex, "FormCopy", uri);
                                }
                            }
                        }
                        break;
                    case 3: // Entry && EntryCopy
                        if (!string.IsNullOrEmpty(s))
                        {
                            // Entry ref may contain ':' for entry copy reference
                            // so we tokenize that (which will mean the trailing '/'
                            // has been removed).
                            var vals = s.Split(new[] { ':' });
                            try
                            {
                                if (!referencesAreByName)
                                    ret[4] = Convert.ToInt32(vals[0], CultureInfo.InvariantCulture);
                                else
                                    ret[4] = StaticDataManager.EntryNameToId(segments[0], segments[1], formVals[0], vals[0]);
                            }
                            catch (Exception ex)
                            {
                                throw GetSegmentResolutionException(ex, "Entry", uri);
                            }

                            // The instance levels are kept consistent. An entry copy without a
                            // form copy gives form copy 1, and a form copy without an entry copy
                            // gives entry copy 1. Either way, ExtractFlags then sees an entry copy
                            // and yields EntryInstance.
                            if (vals.Length > 1)
                            {
                                try
                                {
                                    ret[5] = Convert.ToInt32(vals[1], CultureInfo.InvariantCulture);
                                    if (!ret[3].HasValue)
                                        ret[3] = 1;
                                }
                                catch (Exception ex)
                                {
                                    throw GetSegmentResolutionException(ex, "EntryCopy", uri);
                                }
                            }
                            else if (ret[3].HasValue)
                            {
                                ret[5] = 1;
                            }
                        }
                        break;
                }
                segment++;
            }

            // A URI that resolves no segment at all is rejected instead of producing an empty
            // reference.
            bool isValid = false;
            foreach (var i in ret)
                isValid |= i.HasValue;

            if (!isValid)
                throw new FormEngineException(S.ERefUriUnableToResolveElement, new object[] { "All Segments Null", uri.OriginalString });
            return ret;
        }

        /// <summary>
        /// The checks run from the most specific slot to the least, so the flags reflect the
        /// deepest level given. A copy in slot 5 or 3 outranks the plain entry and form ids.
        /// </summary>
        private static ElementReferenceFlags ExtractFlags(int?[] values)
        {
            ElementReferenceFlags ret = ElementReferenceFlags.None;
            if (values[5].HasValue)
                ret = ElementReferenceFlags.EntryInstance;
            else if (values[3].HasValue)
                ret = ElementReferenceFlags.FormInstance;
            else if (values[4].HasValue)
                ret = ElementReferenceFlags.EntryElement;
            else if (values[2].HasValue)
                ret = ElementReferenceFlags.FormElement;
            else if (values[1].HasValue)
                ret = ElementReferenceFlags.ModuleElement;
            else if (values[0].HasValue)
                ret = ElementReferenceFlags.PackageElement;
            return ret;
        }

        /// <summary>
        /// The binder id goes where the host is, in "N" format (32 hex digits, no dashes), followed
        /// by the reference path.
        /// </summary>
        internal Uri ToUri(Guid binderId, bool useNames)
        {
            var uriString = "telrolix.forms://" + binderId.ToString("N", CultureInfo.InvariantCulture) + "/";

            if (useNames)
            {
                uriString += GetToStringResult(FormatSpecifier.Uri, GetNameSegments);
            }
            else
            {
                uriString += GetToStringResult(FormatSpecifier.Uri, GetIdSegments);
            }
            return new Uri(uriString);
        }

        /// <summary>
        /// The stream format is an Int32 byte count followed by the GetBytes payload, with the flag
        /// byte first, matching Write.
        /// </summary>
        internal static ElementReference Read(BinaryReader reader)
        {
            int length = reader.ReadInt32();
            var data = reader.ReadBytes(length);
            return Parse(data);
        }

        internal void Write(BinaryWriter writer)
        {
            var data = GetBytes();
            writer.Write(data.Length);
            writer.Write(data);
        }

        /// <summary>
        /// Gets a value that indicates the kind of ElementReference this is.
        /// </summary>
        [XmlIgnore]
        internal ElementReferenceFlags Flags
        {
            get { return _flags; }
        }

        /// <summary>
        /// Gets the package element of the reference (as an Int16). 
        /// </summary>
        [XmlIgnore]
        public int PackageId
        {
            // The id properties throw FormEngineException when the data is too short for that
            // level. The copy properties return 0 instead.
            get
            {
                if (_referenceData != null && _referenceData.Length >= packageLength)
                    return BitConverter.ToInt16(_referenceData, packageOffset);

                throw new FormEngineException(S.ElementReferenceMissingItem, new object[] { "PackageId" });
            }
        }

        /// <summary>
        /// Gets the module element of the reference (as an Int16).
        /// </summary>
        [XmlIgnore]
        public int ModuleId
        {
            get
            {
                if (_referenceData != null && _referenceData.Length >= moduleLength)
                    return BitConverter.ToInt16(_referenceData, moduleOffset);

                throw new FormEngineException(S.ElementReferenceMissingItem, new object[] { "ModuleId" });
            }
        }

        /// <summary>
        /// Gets the form element of the reference (as an Int16).
        /// </summary>
        [XmlIgnore]
        public int FormId
        {
            get
            {
                if (_referenceData != null && _referenceData.Length >= formLength)
                    return BitConverter.ToInt16(_referenceData, formOffset);

                throw new FormEngineException(S.ElementReferenceMissingItem, new object[] { "FormId" });
            }
        }

        /// <summary>
        /// Gets the entry element of the reference (as an Int16).
        /// </summary>
        [XmlIgnore]
        public int EntryId
        {
            get
            {
                if (_referenceData != null && _referenceData.Length >= entryLength)
                    return BitConverter.ToInt16(_referenceData, entryOffset);

                throw new FormEngineException(S.ElementReferenceMissingItem, new object[] { "EntryId" });
            }
        }

        /// <summary>
        /// Gets the form copy of the reference (as an Int32), or 0 if there is none.
        /// </summary>
        [XmlIgnore]
        public int FormCopy
        {
            get
            {
                if (_referenceData != null && _referenceData.Length >= formInstanceLength)
                    return BitConverter.ToInt32(_referenceData, formCopyOffset);
                return 0;
            }
        }

        /// <summary>
        /// Gets the entry copy of the reference (as an Int32), or 0 if there is none.
        /// </summary>
        [XmlIgnore]
        public int EntryCopy
        {
            get
            {
                // This uses an exact length match, so only a 16-byte entry instance reports an
                // entry copy.
                if (_referenceData != null && _referenceData.Length == entryInstanceLength)
                    return BitConverter.ToInt32(_referenceData, entryCopyOffset);
                return 0;
            }
        }

        /// <summary>
        /// Gets or Sets a Base64 encoded instance of the ElementReference.
        /// </summary>
        [XmlAttribute("elrefdata")]
        public string SerializedData
        {
            get { return this.ToString(); }
            // Used by XmlSerializer through the elrefdata attribute. It replaces both the flags
            // and the data with those parsed from the Base64 text, so the object deserialized from
            // XML takes on that reference.
            set
            {
                ElementReference reference = Parse(value);
                _flags = reference._flags;
                _referenceData = reference._referenceData;
            }
        }

        /// <summary>
        /// Returns true if this ElementReference references a Tax Smart Form.
        /// </summary>
        [XmlIgnore]
        public bool HasFormData
        {
            get { return this.IsFormElement || this.IsEntryElement; }
        }

        /// <summary>
        /// Returns true if this ElementReference references an Entry.
        /// </summary>
        [XmlIgnore]
        public bool HasEntryData
        {
            get { return this.IsEntryElement; }
        }
        
        /// <summary>
        /// Returns true if this ElementReference references a specific component instance.
        /// </summary>
        [XmlIgnore]
        public bool IsInstanceReference
        {
            get
            {
                // The flag byte is masked with 16 (entryInstanceLength) to detect the instance
                // kinds.
                return ((byte)_flags & entryInstanceLength) == entryInstanceLength;
            }
        }

        /// <summary>
        /// Returns true if this ElementReference references a Package.
        /// </summary>
        [XmlIgnore]
        public bool IsPackageElement
        {
            get { return ((byte)_flags & (byte)ElementReferenceFlags.PackageElement) == (byte)ElementReferenceFlags.PackageElement; }
        }

        /// <summary>
        /// Returns true if this ElementReference references a Module.
        /// </summary>
        [XmlIgnore]
        public bool IsModuleElement
        {
            get { return ((byte)_flags & (byte)ElementReferenceFlags.ModuleElement) == (byte)ElementReferenceFlags.ModuleElement; }
        }

        /// <summary>
        /// Returns true if this ElementReference references a Form.
        /// </summary>
        [XmlIgnore]
        public bool IsFormElement
        {
            // Level tests use raw bit masks on the flag byte. The form bit is 0x02 and the entry
            // bit is 0x01, so an entry reference can also pass other level tests. This is why
            // callers test entry before form.
            get { return ((byte)_flags & (byte)ElementReferenceFlags.FormElement) == (byte)ElementReferenceFlags.FormElement; }
        }

        /// <summary>
        /// Returns true if this ElementReference references an Entry.
        /// </summary>
        [XmlIgnore]
        public bool IsEntryElement
        {
            get { return ((byte)_flags & (byte)ElementReferenceFlags.EntryElement) == (byte)ElementReferenceFlags.EntryElement; }
        }

        /// <summary>
        /// Returns true if this ElementReference references a specific instance of a Form which
        /// can be resolved to a Package, Module, Form, and FormCopy.
        /// If this is true a reference to the ElementReference as a static (ElementReference for the Form as a class), can
        /// be created, if needed, by calling ToStaticReference().
        /// </summary>
        [XmlIgnore]
        public bool IsFormInstanceReference
        {
            get { return IsFormElement && IsInstanceReference; }
        }

        /// <summary>
        /// Returns true if this ElementReference references a specific instance of an Entry which
        /// can be resolved to a Package, Module, Form, FormCopy, Entry, and EntryCopy.
        /// If this is true a reference to the ElementReference as a static (ElementReference for the Entry as a class), can
        /// be created, if needed, by calling ToStaticReference().
        /// </summary>
        [XmlIgnore]
        public bool IsEntryInstanceReference
        {
            get { return IsEntryElement && IsInstanceReference; }
        }

        /// <summary>
        /// Converts a 'raw' binary ElementReference to an ElementReference object.
        /// </summary>
        /// <param name="data">A binary representation of an ElementReference (i.e. GetBytes())</param>
        /// <returns>A new instance of an ElementReference.</returns>
        public static ElementReference Parse(byte[] data)
        {
            var ret = new ElementReference();
            ret._flags = (ElementReferenceFlags) data[0];
            ret._referenceData = new byte[data.Length - 1];
            Buffer.BlockCopy(data, 1, ret._referenceData, 0, data.Length - 1);
            return ret;
        }

        /// <summary>
        /// Converts a Uri which resolves to an ElementReference to an ElementReference object.
        /// </summary>
        /// <param name="uri">A Uri to parse.</param>
        /// <returns>A new ElementReference object.</returns>
        public static ElementReference Parse(Uri uri)
        {
            // The id values are 16-bit ids that get cut when stored. See LoadPackage.
            var referenceSegments = ElementReferenceUriParser.GetReferenceSegments(uri);
            bool byName = ElementReferenceUriParser.IsByName(uri);
            var vals = Extract(uri, referenceSegments, byName);
            var flags = ExtractFlags(vals);
            return new ElementReference(flags, vals[0], vals[1], vals[2], vals[3], vals[4], vals[5]);
        }

        /// <summary>
        /// Converts a base64 encoded ElementReference (i.e. ToString()) to an ElementReference object.
        /// </summary>
        /// <param name="base64Value">A base64 representation of an ElementReference (i.e. ToString())</param>
        /// <returns>A new instance of an ElementReference.</returns>
        public static ElementReference Parse(string base64Value)
        {
            var data = Convert.FromBase64String(base64Value);
            return Parse(data);
        }

        /// <summary>
        /// Creates an empty ElementReference.
        /// </summary>
        /// <returns>An ElementReference of an empty type.</returns>
        public static ElementReference Create()
        {
            return new ElementReference();
        }

        /// <summary>
        /// Creates a PackageElement ElementReference.
        /// </summary>
        /// <param name="packageId">A PackageId.</param>
        /// <returns>A PackageElement ElementReference.</returns>
        public static ElementReference Create(int packageId)
        {
            return new ElementReference(
                ElementReferenceFlags.PackageElement,
                packageId,
                null, null, null, null, null);
        }

        /// <summary>
        /// Creates a ModuleElement ElementReference.
        /// </summary>
        /// <param name="packageId">A PackageId.</param>
        /// <param name="moduleId">A ModuleId.</param>
        /// <returns>A ModuleElement ElementReference.</returns>
        public static ElementReference Create(int packageId, int moduleId)
        {
            return new ElementReference(
                ElementReferenceFlags.ModuleElement,
                packageId, moduleId, null, null, null, null);
        }

        /// <summary>
        /// Creates a FormElement ElementReference.
        /// </summary>
        /// <param name="packageId">A PackageId.</param>
        /// <param name="moduleId">A ModuleId.</param>
        /// <param name="formId">A FormId.</param>
        /// <returns>A FormElement ElementReference.</returns>
        public static ElementReference Create(int packageId, int moduleId, int formId)
        {
            return new ElementReference(
                ElementReferenceFlags.FormElement, packageId, moduleId,
                formId, null, null, null);
        }

        /// <summary>
        /// Creates a EntryElement ElementReference.
        /// </summary>
        /// <param name="packageId">A PackageId.</param>
        /// <param name="moduleId">A ModuleId.</param>
        /// <param name="formId">A FormId.</param>
        /// <param name="entryId">An EntryId.</param>
        /// <returns>A EntryElement ElementReference.</returns>
        public static ElementReference Create(int packageId, int moduleId, int formId, int entryId)
        {
            return new ElementReference(
                ElementReferenceFlags.EntryElement,
                packageId, moduleId, formId, null, entryId, null);
        }

        /// <summary>
        /// Creates a PackageInstance ElementReference.
        /// </summary>
        /// <param name="packageId">A PackageId.</param>
        /// <returns>A PackageInstance ElementReference.</returns>
        public static ElementReference CreateInstance(int packageId)
        {
            return new ElementReference(
                ElementReferenceFlags.PackageInstance,
                packageId, null, null, null, null, null);
        }

        /// <summary>
        /// Creates a ModuleInstance ElementReference.
        /// </summary>
        /// <param name="packageId">A PackageId.</param>
        /// <param name="moduleId">A ModuleId.</param>
        /// <returns>A ModuleInstance ElementReference.</returns>
        public static ElementReference CreateInstance(int packageId, int moduleId)
        {
            return new ElementReference(
                ElementReferenceFlags.ModuleInstance,
                packageId, moduleId, null, null, null, null);
        }

        /// <summary>
        /// Creates a FormInstance ElementReference.
        /// </summary>
        /// <param name="packageId">A PackageId.</param>
        /// <param name="moduleId">A ModuleId.</param>
        /// <param name="formId">A FormId.</param>
        /// <param name="formCopy">A FormCopy.</param>
        /// <returns>A FormInstance ElementReference.</returns>
        public static ElementReference CreateInstance(int packageId, int moduleId, int formId, int formCopy)
        {
            return new ElementReference(
                ElementReferenceFlags.FormInstance,
                packageId, moduleId, formId, formCopy, null, null);
        }

        /// <summary>
        /// Creates an EntryInstance ElementReference.
        /// </summary>
        /// <param name="packageId">A PackageId.</param>
        /// <param name="moduleId">A ModuleId.</param>
        /// <param name="formId">A FormId.</param>
        /// <param name="formCopy">A FormCopy.</param>
        /// <param name="entryId">An EntryId.</param>
        /// <param name="entryCopy">An EntryCopy.</param>
        /// <returns>An EntryInstance ElementReference.</returns>
        public static ElementReference CreateInstance(int packageId, int moduleId, int formId, int formCopy, int entryId, int entryCopy)
        {
            return new ElementReference(
                ElementReferenceFlags.EntryInstance,
                packageId, moduleId, formId, formCopy, entryId, entryCopy);
        }

        /// <summary>
        /// Creates a FormInstance or EntryInstace ElementReference.
        /// </summary>
        /// <param name="reference">An ElementReference which identifies a Package, Module, Form, and, possibly, an Entry.</param>
        /// <param name="formCopy">A FormCopy</param>
        /// <returns>If the reference to form (PackageId.ModuleId.FormId's only) a FormInstance ElementReference is returned, otherwise an EntryInstance is returned.</returns>
        public static ElementReference CreateInstance(ElementReference reference, int formCopy)
        {
            if (reference == null)
                throw new ArgumentNullException("reference");

            if (reference.IsEntryElement)
            {
                int entryCopy = reference.EntryCopy;
                return CreateInstance(reference.PackageId, reference.ModuleId, reference.FormId, formCopy, reference.EntryId, entryCopy);
            }

            return CreateInstance(reference.PackageId, reference.ModuleId, reference.FormId, formCopy);
        }

        /// <summary>
        /// Creates an EntryInstance ElementReference.
        /// </summary>
        /// <param name="reference">An ElementReference which identifies a Package, Module, and Form.</param>
        /// <param name="formCopy">A FormCopy</param>
        /// <param name="entryCopy">An EntryCopy</param>
        /// <returns>An EntryInstance ElementReference.</returns>
        public static ElementReference CreateInstance(ElementReference reference, int formCopy, int entryCopy)
        {
            if (reference == null)
                throw new ArgumentNullException("reference");

            // The source must have entry data, or EntryId throws.
            return CreateInstance(reference.PackageId, reference.ModuleId, reference.FormId, formCopy, reference.EntryId, entryCopy);
        }

        /// <summary>
        /// Gets a binary representation of this ElementReference. ('Raw' bytes).
        /// </summary>
        /// <returns>A byte array containing the ElementReference data.</returns>
        public byte[] GetBytes()
        {
            // Output is the flag byte followed by a copy of the payload. Empty gives a single
            // byte.
            byte[] ret = new byte[_referenceData.Length + 1];
            Buffer.BlockCopy(_referenceData, 0, ret, 1, _referenceData.Length);
            ret[0] = (byte)_flags;
            return ret;
        }

        /// <summary>
        /// The Default Formatter for ElementReferences.
        /// </summary>
        /// <returns>A Base64 encoded string containing an ElementReferences.</returns>
        public override string ToString()
        {
            return ToString("B");
        }

        /// <summary>
        /// Converts an ElementReference to a specific format. Known formats are:
        /// 'B' - Base64 representation of a 'raw' ElementReference.
        /// 'I' - A bracketed [] string containing all or part of the ElementReference ids as a string.
        /// 'N' - A bracketed [] string containing all or part of the ElementReference segment names as a string.
        /// 'UI' - ElementReference as a Uri contining all or part of a ElementReference's ids.
        /// 'UN' - ElementReference as a Uri containing all or part of a ElementReference's segment names.
        /// </summary>
        /// <param name="format">The format that the ElementReference is to be transferred.</param>
        /// <returns>An string representation of the ElementReference in the required format.</returns>
        /// <exception cref="FormatException">The ElementReference is not convertable to the requested format.</exception>
        public string ToString(string format)
        {
            // A null or empty format means "B". Matching is case-insensitive.
            if (string.IsNullOrEmpty(format))
                format = "B";

            // Make it upper case. We don't support I18n in the code symbology for Element References).
            format = format.ToUpperInvariant();

            switch (format)
            {
                case "B":
                    return Convert.ToBase64String(GetBytes());
                case "I":
                    // Empty has no package bytes, so building segments would throw. It is
                    // special-cased to "[]". "UI" and "UN" have no such guard.
                    if (this == Empty) return "[]";
                    return GetToStringResult(FormatSpecifier.Bracket, GetIdSegments);
                case "N":
                    if (this == Empty) return "[]";
                    return GetToStringResult(FormatSpecifier.Bracket, GetNameSegments);
                case "UI":
                    // These strings carry no binder host. The internal ToUri(Guid, bool) adds one.
                    return "telrolix.forms://" + GetToStringResult(FormatSpecifier.Uri, GetIdSegments);
                case "UN":
                    return "telrolix.forms://" + GetToStringResult(FormatSpecifier.Uri, GetNameSegments);
            }

            throw new FormatException(string.Format(CultureInfo.InvariantCulture, "Unknown Format Specifier {0} passed to ElementReference.ToString().", format));
        }

        /// <summary>
        /// Converts an ElementReference to a Uri.
        /// </summary>
        /// <param name="useNames">Use static data names for uri segments if true, otherwise use id's</param>
        /// <returns>A Uri representing the element reference.</returns>
        public Uri ToUri(bool useNames)
        {
            if (useNames)
                return new Uri(ToString("UN"));
            return new Uri(ToString("UI"));
        }

        /// <summary>
        /// Converts an ElementReference to a Uri using the Tax Smart Form ids.
        /// </summary>
        /// <returns>A Uri representing the element reference.</returns>
        public Uri ToUri()
        {
            return ToUri(false);
        }

        /// <summary>
        /// Indicates whether the current instance is equal to another instance of the same type.
        /// </summary>
        /// <param name="other">An instance to compare with this object.</param>
        /// <returns>True if the current instance is equal to the other parameter; otherwise, false.</returns>
        public bool Equals(ElementReference other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is ElementReference && (ElementReference)obj == this;
        }

        /// <summary>
        /// The hash is built over the same flag and bytes that == compares, so equal references
        /// hash equally. For flags 0 and no data, the result is 7*31 = 217.
        /// </summary>
        public override int GetHashCode()
        {
            int ret = 7;
            ret = ret * 31 + (byte)_flags;
            foreach ( byte r in this._referenceData)
            {
                ret = ret * 31 + r;
            }
            return ret;
        }

        /// <summary>
        /// Equality is by value: the same flags and the same bytes in the same order. Two nulls are
        /// equal.
        /// </summary>
        public static bool operator ==(ElementReference el1, ElementReference el2)
        {
            if (ReferenceEquals(el1, null) && ReferenceEquals(el2, null))
                return true;

            if (ReferenceEquals(el1, null) && !ReferenceEquals(el2, null))
                return false;

            if (!ReferenceEquals(el1, null) && ReferenceEquals(el2, null))
                return false;

            if (el1._flags == el2._flags && el1._referenceData.Length == el2._referenceData.Length)
            {
                for (int ii = el1._referenceData.Length - 1; ii >= 0; ii--)
                {
                    if (el1._referenceData[ii] != el2._referenceData[ii]) return false;
                }
                return true;
            }
            return false;
        }
        public static bool operator ==(ElementReference reference, object obj)
        {
            return reference.Equals(obj);
        }
        public static bool operator !=(ElementReference referenceOne, ElementReference referenceTwo)
        {
            return !(referenceOne == referenceTwo);
        }
        public static bool operator !=(ElementReference reference, object obj)
        {
            return !reference.Equals(obj);
        }

        /// <summary>
        /// Indicates whether the specified ElementReference defines the same Package as this ElementReference.
        /// </summary>
        /// <param name="el">An ElementReference</param>
        /// <returns>If the specified ElementReference defines the same package as this ElementReference, true, otherwise false.</returns>
        public bool IsSamePackage(ElementReference el)
        {
            if (el == null)
                return false;

            // Data too short for a level gives false instead of the getter's exception. Each
            // deeper check first requires the shallower ones to match.
            if (_referenceData.Length < packageLength || el._referenceData.Length < packageLength)
                return false;

            return this.PackageId == el.PackageId;
        }

        /// <summary>
        /// Indicates whether the specified ElementReference defines the same Module as this ElementReference.
        /// </summary>
        /// <param name="el">An ElementReference</param>
        /// <returns>If the specified ElementReference defines the same module as this ElementReference, true, otherwise false.</returns>
        public bool IsSameModule(ElementReference el)
        {
            if (el == null)
                return false;

            if (!this.IsSamePackage(el))
                return false;

            if (this._referenceData.Length < moduleLength || el._referenceData.Length < moduleLength)
                return false;

            return this.ModuleId == el.ModuleId;
        }


        /// <summary>
        /// Indicates whether the specified ElementReference defines the same Form as this ElementReference.
        /// </summary>
        /// <param name="el">An ElementReference</param>
        /// <returns>If the specified ElementReference defines the same Form as this ElementReference, true, otherwise false.</returns>
        public bool IsSameForm(ElementReference el)
        {
            if (el == null)
                return false;

            if (!this.IsSameModule(el))
                return false;

            if (this._referenceData.Length < formLength || el._referenceData.Length < formLength)
                return false;

            return this.FormId == el.FormId;
        }

        /// <summary>
        /// Indicates whether the specified ElementReference defines the same FormCopy as this ElementReference.
        /// </summary>
        /// <param name="el">An ElementReference</param>
        /// <returns>If the specified ElementReference defines the same FormCopy as this ElementReference, true, otherwise false.</returns>
        public bool IsSameFormCopy(ElementReference el)
        {
            if (el == null)
                return false;

            if (!this.IsSameForm(el))
                return false;

            if (this._referenceData.Length < formInstanceLength || el._referenceData.Length < formInstanceLength)
                return false;

            return this.FormCopy == el.FormCopy;
        }

        /// <summary>
        /// Indicates whether the specified ElementReference defines the same Entry as this ElementReference.
        /// </summary>
        /// <param name="el">An ElementReference</param>
        /// <returns>If the specified ElementReference defines the same Entry as this ElementReference, true, otherwise false.</returns>
        public bool IsSameEntry(ElementReference el)
        {
            if (el == null)
                return false;

            // This does not compare form copies, so entries on different copies of the same form
            // match.
            if (!this.IsSameForm(el))
                return false;

            if (this._referenceData.Length < entryLength || el._referenceData.Length < entryLength)
                return false;

            return this.EntryId == el.EntryId;
        }

        /// <summary>
        /// Converts an ElementReference which resolves to Form into a reference to an instance of the Form.
        /// </summary>
        /// <returns>An ElementReference which represents an instance of the Form (and more if the Instance had Entry elements).</returns>
        /// <exception cref="FormEngineException">Thrown when an instance cannot be created because the ElementReference has no Form data.</exception>
        public ElementReference ToInstanceReference(int formCopy)
        {
            // An entry reference also passes the form-bit test, so it becomes an entry instance
            // with the existing entry copy.
            if (!this.IsFormElement)
                throw new FormEngineException("An ElementReference must have form data to convert to a Form InstanceReference. {0}, {1}, {2}",
                    new object[] { this.ToString("B"), this.ToString("I"), this.ToString("N") });

            return CreateInstance(this, formCopy);
        }

        /// <summary>
        /// Converts an ElementReference which resolves to Entry to an instance of the Entry.
        /// </summary>
        /// <returns>An ElementReference which represents an instance of the Entry which it refernces.</returns>
        /// <exception cref="FormEngineException">Thrown when an instance cannot be created because the ElementReference has no Entry data.</exception>
        public ElementReference ToInstanceReference(int formCopy, int entryCopy)
        {
            if (!this.IsEntryElement)
                throw new FormEngineException("An ElementReference must have entry data to convert to a Entry InstanceReference. {0}, {1}, {2}",
                    new object[] { this.ToString("B"), this.ToString("I"), this.ToString("N") });

            return CreateInstance(this, formCopy, entryCopy);
        }

        /// <summary>
        /// Converts an InstanceElementReference to a StaticElementReference, i.e. removes any Instance specific FormCopy or 
        /// EntryCopy data, or if there is no Instance data returns a copy of the the ElementReference.
        /// </summary>
        /// <returns>A static ElementReference to the same Package, Module, Form or Entry.</returns>
        public ElementReference ToStaticReference()
        {
            // Instance data is dropped by rebuilding from the ids. Empty throws, because PackageId
            // needs two bytes.
            if (this.IsEntryElement)
                return Create(this.PackageId, this.ModuleId, this.FormId, this.EntryId);
            else if (this.IsFormElement)
                return Create(this.PackageId, this.ModuleId, this.FormId);
            else if (this.IsModuleElement)
                return Create(this.PackageId, this.ModuleId);
            else 
                return Create(this.PackageId);
        }
    }
}
