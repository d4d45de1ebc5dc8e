/*
 * Rebuilds a ModuleStaticData from the binary layout that BinaryModuleWriter produces, reading
 * fields strictly in the order they were written. ReadModule wraps the stream and runs
 * ReadModuleData, which reads the module header and assembly names, then each form through
 * ReadFormData, which reads each entry through ReadEntryData. Extended properties at every level
 * go through BinaryCustomAttributeReader. Form groups follow. Entry links come last: their ends
 * are resolved against the forms just read or against StaticDataManager, and the links are added
 * to the shared entry-link store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using FenteDor.Forms.Core;

namespace FenteDor.Forms.StaticData
{
    internal sealed class BinaryModuleReader
    {
        /// <summary>
        /// Holds the format version read from the module header. It stays at 1 until a module is
        /// read.
        /// </summary>
        int _version = 1;
        #region Element References

        /// <summary>
        /// Reads an int32 count followed by that many references, matching
        /// WriteElementReferenceArray. A count of zero or less gives an empty array, never null.
        /// </summary>
        ElementReference[] ReadElementReferenceArray(BinaryReader reader)
        {
            int count = reader.ReadInt32();

            if (count == 0)
            {
                return new ElementReference[0];
            }
            else
            {
                List<ElementReference> references = new List<ElementReference>();
                for (int i = 0; i < count; i++)
                {
                    references.Add(ElementReference.Read(reader));
                }

                return references.ToArray();
            }
        }
        #endregion

        #region Entry Data

        EntryStaticData ReadEntryData(BinaryReader reader)
        {
            // The id is 16 bits and the entry type is a single byte cast to TypeCode, mirroring
            // the narrowing casts in WriteEntryData.
            short entryId = reader.ReadInt16();
            string name = reader.ReadString();
            TypeCode type = (TypeCode)reader.ReadByte();
            EntryStaticData data = new EntryStaticData(entryId, type);
            data.Name = name;
            data.Attributes = (EntryAttributes)reader.ReadInt16();

            // The calculation bytes are present only when HasCalc is true. The writer tests the
            // same property, so each length-prefixed block appears under the same condition on
            // both sides.
            if (data.HasCalc)
            {
                int calcLength = reader.ReadInt32();
                data.Calc = reader.ReadBytes(calcLength);
            }

            if (data.HasRequiredCalc)
            {
                int reqLength = reader.ReadInt32();
                data.RequiredCalc = reader.ReadBytes(reqLength);
            }

            data.Reference = ElementReference.Read(reader);

            // Extended properties sit between the reference and the group fields, so this call
            // must stay at this point in the sequence.
            BinaryCustomAttributeReader attReader = new BinaryCustomAttributeReader();
            attReader.ReadAttributes(reader, data);

            data.EntryGroupId = reader.ReadInt32();
            data.IsDefaultForGroup = reader.ReadBoolean();
            data.MaxLength = reader.ReadInt32();
            data.Features = Features.Read(reader);
            data.IsVisibleOnDefaultView = reader.ReadBoolean();

            // A trigger count of zero or less adds no triggers.
            int triggerCount = reader.ReadInt32();

            if (triggerCount > 0)
            {
                for (int i = 0; i < triggerCount; i++)
                {
                    data.AddTrigger(Engine.EntryTrigger.Read(reader));
                }
            }

            // The three arrays are read in the order forms, statements, entries, as they were
            // written.
            data.FormsReferenced = ReadElementReferenceArray(reader);
            data.StatementsReferenced = ReadElementReferenceArray(reader);
            data.EntriesReferenced = ReadElementReferenceArray(reader);

            return data;
        }

        #endregion

        #region Form Data

        FormStaticData ReadFormData(BinaryReader reader, int packageId, int moduleId)
        {
            // This is the per-form marker, written as "CP." plus the form name. It is read only to
            // move past it.
            string coreSignature = reader.ReadString();

            short id = reader.ReadInt16();
            string name = reader.ReadString();
            FormStaticData data = new FormStaticData(name, id);

            data.StaticAttributes = (FormAttributes)reader.ReadInt32();
            data.FormGroupId = reader.ReadInt16();
            data.PageNumber = reader.ReadInt32();
            data.MinimumStatementRows = reader.ReadInt32();

            // Unlike the entry calculations, these two blocks are always present. Each is an int32
            // length followed by that many bytes, and a length of zero yields an empty array.
            int loadIfCalcLength = reader.ReadInt32();
            data.LoadIfCalc = reader.ReadBytes(loadIfCalcLength);
            int existsIfCalcLength = reader.ReadInt32();
            data.ExistsIfCalc = reader.ReadBytes(existsIfCalcLength);

            data.Reference = ElementReference.Read(reader);
            data.ReferenceEntryName = reader.ReadString();
            data.StatementLineCount = reader.ReadInt32();
            data.ScratchpadResultEntryName = reader.ReadString();
            // DefaultView must already exist on a new FormStaticData, since only its ViewKey is
            // assigned here.
            data.DefaultView.ViewKey = reader.ReadString();

            BinaryCustomAttributeReader attReader = new BinaryCustomAttributeReader();
            attReader.ReadAttributes(reader, data);

            // Parent forms are stored as form ids only. Each id is combined with the ids of the
            // module being read, so with packageId 2 and moduleId 5 a stored id 7 becomes
            // ElementReference.Create(2, 5, 7). With a count of zero, ParentForms keeps its
            // initial value.
            int parentFormCount = reader.ReadInt32();

            if (parentFormCount > 0)
            {
                List<ElementReference> parentFormReferences = new List<ElementReference>(parentFormCount);

                for (int i = 0; i < parentFormCount; i++)
                {
                    short pid = reader.ReadInt16();
                    parentFormReferences.Add(ElementReference.Create(packageId, moduleId, pid));
                }
                data.ParentForms = parentFormReferences.ToArray();
            }

            int fieldCount = reader.ReadInt32();

            for (int i = 0; i < fieldCount; i++)
            {
                EntryStaticData field = ReadEntryData(reader);
                // Each entry is read in full and then added under its own Name.
                data.AddEntryStaticData(field.Name, field);
            }

            data.EntryGroups = EntryGroupInfoArray.Read(reader);

            return data;
        }
#endregion

        #region Module Data

        ModuleStaticData ReadModuleData(BinaryReader reader)
        {
            // This is the module marker, written as "CP00", and it is read only to advance.
            string signature = reader.ReadString();
            // The header version replaces the starting value of 1. BinaryModuleWriter stores 3
            // here.
            _version = reader.ReadInt32();

            string packageName = reader.ReadString();
            // This package id comes from the module's parent when written. Together with the
            // module id, it rebuilds parent-form references and decides whether a link end is
            // local.
            int packageId = reader.ReadInt32();
            int id = reader.ReadInt32();
            string name = reader.ReadString();

            ModuleStaticData data = new ModuleStaticData(packageName, name, id);
            data.PackageName = packageName;

            // Assembly Names
            int assemblyNameCount = reader.ReadInt32();

            for (int i = 0; i < assemblyNameCount; i++)
            {
                string asmName = reader.ReadString();
                // Empty names are skipped. LoadAssemblies runs once, after all names are collected
                // and before any form is read.
                if (!string.IsNullOrEmpty(asmName))
                {
                    data.AssemblyNames.Add(asmName);
                }
            }
            data.LoadAssemblies();

            // The reference is stored as text produced by ToString("B") and turned back into a
            // reference by ElementReference.Parse.
            data.Reference = ElementReference.Parse(reader.ReadString());

            data.ScratchPadFormName = reader.ReadString();
            data.PrimaryFormName = reader.ReadString();
            data.PrimaryEntryName = reader.ReadString();

            BinaryCustomAttributeReader attReader = new BinaryCustomAttributeReader();
            attReader.ReadAttributes(reader, data);

            // This marker ("CP01") comes before the forms and is read only to advance.
            string summarySignature = reader.ReadString();

            int formCount = reader.ReadInt32();

            for (int i = 0; i < formCount; i++)
            {
                FormStaticData form = ReadFormData(reader, packageId, id);
                data.AddFormStaticData(form);
            }

            // This marker ("CP03") comes before the form groups.
            string groupSignature = reader.ReadString();

            data.FormGroups = FormGroupInfoArray.Read(reader);

            // This marker ("CP04") comes before the entry links.
            string entryLinkSignature = reader.ReadString();

            // Links go into the store returned by StaticDataManager, not onto the module itself.
            EntryLinkStaticData linkData = StaticDataManager.GetEntryLinkStaticData();

            int entryLinkCount = reader.ReadInt32();

            // With no links the module is returned at once. Both paths return the same fully read
            // module.
            if (entryLinkCount == 0)
            {
                return data;
            }
            else
            {
                List<EntryLink> entryLinks = new List<EntryLink>(entryLinkCount);

                for (int i = 0; i < entryLinkCount; i++)
                {
                    // Each link is nine int16 values: four ids for the from end, four for the to
                    // end, then the calculation kind.
                    short fromPackageId = reader.ReadInt16();
                    short fromModuleId = reader.ReadInt16();
                    short fromFormId = reader.ReadInt16();
                    short fromEntryId = reader.ReadInt16();
                    short toPackageId = reader.ReadInt16();
                    short toModuleId = reader.ReadInt16();
                    short toFormId = reader.ReadInt16();
                    short toEntryId = reader.ReadInt16();
                    CalculationKind kind = (CalculationKind)reader.ReadInt16();

                    // All forms have been added to data before this point, so ends inside this
                    // module are found by the local lookup in ResolveReference.
                    ElementReference fromReference = ResolveReference(
                        data, packageId, id, fromPackageId, fromModuleId, fromFormId, fromEntryId);

                    ElementReference toReference = ResolveReference(
                        data, packageId, id, toPackageId, toModuleId, toFormId, toEntryId);

                    EntryLink link = new EntryLink(fromReference, toReference, kind);
                    entryLinks.Add(link);
                }
                // All links of the module are added in one call, after every one has been read.
                linkData.Add(entryLinks);
            }

            return data;
        }

        /// <summary>
        /// Returns the Reference of the existing entry that the ids point to, so a link shares the
        /// entry's own reference object where possible. A form in the module being read is looked
        /// up in moduleStaticData, and any other form through StaticDataManager. If the form, the
        /// entry or its Reference is missing, a new reference is created from the four ids.
        /// </summary>
        ElementReference ResolveReference(
            ModuleStaticData moduleStaticData,
            int currentPackageId, int currentModuleId,
            int packageId, int moduleId, int formId, int entryId)
        {
            FormStaticData form = null;
            EntryStaticData entry = null;
            ElementReference reference = null;

            if (currentPackageId == packageId && currentModuleId == moduleId)
            {
                form = moduleStaticData.GetFormStaticData(formId);
            }
            else
            {
                form = StaticDataManager.GetFormStaticData(packageId, moduleId, formId);
            }

            if (form != null)
            {
                entry = form.GetEntryStaticData(entryId);
            }

            if (entry != null)
            {
                reference = entry.Reference;
            }

            if (reference == null)
            {
                reference = ElementReference.Create(packageId, moduleId, formId, entryId);
            }

            return reference;
        }
        #endregion

        public ModuleStaticData ReadModule(Stream stream)
        {
            return ReadModuleData(new BinaryReader(stream));
        }
    }
}
