/*
 * Serializes a ModuleStaticData into the binary layout that BinaryModuleReader reads, so the field
 * order here and there must match one for one. WriteModule wraps the stream in a BinaryWriter and
 * runs WriteModuleData. That method writes a marker and version header, the module fields and
 * assembly names, each form through WriteFormData and each of its entries through WriteEntryData.
 * It then writes the form groups and every link held by the shared entry-link store, with string
 * markers between sections.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenteDor.Forms.Core;

namespace FenteDor.Forms.StaticData
{
    internal sealed class BinaryModuleWriter
    {
        /// <summary>
        /// This version goes into every module header, and the reader stores it in its own version
        /// field.
        /// </summary>
        private const int _version = 3;

        #region Element Reference

        /// <summary>
        /// Writes an int32 count and then each reference. data must not be null, since its Length
        /// is read first.
        /// </summary>
        void WriteElementReferenceArray(BinaryWriter writer, ElementReference[] data)
        {
            int count = data.Length;
            writer.Write(count);
            foreach (ElementReference er in data)
            {
                er.Write(writer);
            }
        }
        #endregion

        #region Entry Data

        void WriteEntryData(BinaryWriter writer, EntryStaticData esd)
        {
            // Id, type and attributes are narrowed to short, byte and short. An id outside
            // -32768..32767 does not round-trip: 40000 is written as -25536.
            writer.Write((short)esd.Id);
            writer.Write(esd.Name);
            writer.Write((byte)esd.EntryType);
            writer.Write((short)esd.Attributes);

            // Each calculation block is written only when its matching Has property is true, as a
            // length followed by the raw bytes.
            if (esd.HasCalc)
            {
                writer.Write(esd.Calc.Length);
                writer.Write(esd.Calc);
            }

            if (esd.HasRequiredCalc)
            {
                writer.Write(esd.RequiredCalc.Length);
                writer.Write(esd.RequiredCalc);
            }

            esd.Reference.Write(writer);

            BinaryCustomAttributeWriter attWriter = new BinaryCustomAttributeWriter();
            attWriter.WriteAttributes(writer, esd);

            writer.Write(esd.EntryGroupId);
            writer.Write(esd.IsDefaultForGroup);
            writer.Write(esd.MaxLength);
            esd.Features.Write(writer);
            writer.Write(esd.IsVisibleOnDefaultView);

            // GetTriggers is called once for the count and again for the loop. Both calls must
            // yield the same triggers, or the count will not match.
            writer.Write(esd.GetTriggers().Count);

            foreach (Engine.EntryTrigger trigger in esd.GetTriggers())
            {
                trigger.Write(writer);
            }

            WriteElementReferenceArray(writer, esd.FormsReferenced);
            WriteElementReferenceArray(writer, esd.StatementsReferenced);
            WriteElementReferenceArray(writer, esd.EntriesReferenced);
        }
        #endregion

        #region Form Data

        void WriteFormData(BinaryWriter writer, FormStaticData fsd)
        {
            // This is the per-form marker: "CP." followed by the form name, for example "CP.Main"
            // for a form named Main.
            writer.Write("CP." + fsd.Name);

            writer.Write((short)fsd.Id);
            writer.Write(fsd.Name);
            writer.Write((int)fsd.StaticAttributes);
            writer.Write((short)fsd.FormGroupId);

            writer.Write(fsd.PageNumber);
            writer.Write(fsd.MinimumStatementRows);

            // LoadIfCalc and ExistsIfCalc are always written, so both must be non-null arrays,
            // possibly empty.
            writer.Write(fsd.LoadIfCalc.Length);
            writer.Write(fsd.LoadIfCalc);
            writer.Write(fsd.ExistsIfCalc.Length);
            writer.Write(fsd.ExistsIfCalc);

            fsd.Reference.Write(writer);
            writer.Write(fsd.ReferenceEntryName);
            writer.Write(fsd.StatementLineCount);
            writer.Write(fsd.ScratchpadResultEntryName);
            writer.Write(fsd.DefaultView.ViewKey);

            BinaryCustomAttributeWriter attWriter = new BinaryCustomAttributeWriter();
            attWriter.WriteAttributes(writer, fsd);
            // Only each parent's FormId is kept, as a short. On reading, its package and module
            // ids are rebuilt from the module's own ids.
            writer.Write(fsd.ParentForms.Length);

            if (fsd.ParentForms.Length > 0)
            {
                foreach (var item in fsd.ParentForms)
                {
                    writer.Write((short)item.FormId);
                }
            }
            // EntryCount must equal the number of entries the form's enumerator yields.
            writer.Write(fsd.EntryCount);

            foreach (StaticData.EntryStaticData esd in fsd)
            {
                WriteEntryData(writer, esd);
            }
            fsd.EntryGroups.Write(writer);
        }
#endregion

        #region Module Data

        void WriteModuleData(BinaryWriter writer, ModuleStaticData msd)
        {
            // The header marker and version are read back in the same order.
            writer.Write("CP00");
            writer.Write(_version);

            writer.Write(msd.PackageName);
            // The parent's Id is written as the package id.
            writer.Write(msd.Parent.Id);
            writer.Write(msd.Id);
            writer.Write(msd.Name);

            // Assembly Names
            writer.Write(msd.AssemblyNames.Count);
            foreach (var item in msd.AssemblyNames)
            {
                writer.Write(item);
            }

            // The reference is written as a string with format "B" and parsed back by
            // ElementReference.Parse.
            writer.Write(msd.Reference.ToString("B"));
            writer.Write(msd.ScratchPadFormName);
            writer.Write(msd.PrimaryFormName);
            writer.Write(msd.PrimaryEntryName);

            BinaryCustomAttributeWriter attWriter = new BinaryCustomAttributeWriter();
            attWriter.WriteAttributes(writer, msd);

            writer.Write("CP01");

            // Forms are collected into a list first because the count has to precede them in the
            // stream.
            List<FormStaticData> forms = new List<FormStaticData>();

            foreach (FormStaticData form in msd)
            {
                forms.Add(form);
            }

            writer.Write(forms.Count);

            foreach (FormStaticData form in forms)
            {
                WriteFormData(writer, form);
            }

            writer.Write("CP03");

            // With no form groups, a single int32 zero is written in place of the group data.
            if (msd.FormGroups == null)
            {
                writer.Write(0);
            }
            else
            {
                msd.FormGroups.Write(writer);
            }

            writer.Write("CP04");

            EntryLinkStaticData linkData = StaticDataManager.GetEntryLinkStaticData();

            // Every link in the shared store is written, not only those whose ends lie in this
            // module.
            var links = linkData.GetAllLinks();

            writer.Write(links.Count);

            foreach (EntryLink link in links)
            {
                // Each id and the calculation kind are narrowed to short, to match the reader's
                // nine ReadInt16 calls.
                writer.Write((short)link.FromPackageId);
                writer.Write((short)link.FromModuleId);
                writer.Write((short)link.FromFormId);
                writer.Write((short)link.FromEntryId);
                writer.Write((short)link.ToPackageId);
                writer.Write((short)link.ToModuleId);
                writer.Write((short)link.ToFormId);
                writer.Write((short)link.ToEntryId);
                writer.Write((short)link.ToCalculationKind);
            }
        }
        #endregion

        public void WriteModule(Stream stream, ModuleStaticData module)
        {
            WriteModuleData(new BinaryWriter(stream), module);
        }
    }
}
