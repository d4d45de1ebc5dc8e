/*
 * Collects the parts of a binder that are to be saved into a BinderSerializationData. ExtractData
 * fills it in a fixed order: the before hook, binder id and runtime type, package name, module
 * names, forms, entries with their override records, then the after hook. Every step is a
 * protected virtual method, so a subclass can change one stage without rewriting the walk. All
 * additions to the data go through the QueueForSave and QueueOverrideForSave overloads.
 */
using System;
using FenteDor.Forms.Engine;

namespace FenteDor.Forms.Serialization
{
    /// <summary>
    /// Extracts the data of a binder that is to be saved.
    /// </summary>
    public class BinderSerializationStrategy
    {
        #region Construction
        /// <summary>
        /// Constructs an instance of this type.
        /// </summary>
        public BinderSerializationStrategy()
        {
        }
        #endregion

        virtual protected void ExtractBinderData(Binder binder, BinderSerializationData data)
        {
            data.BinderId = binder.Id;
            data.Type = binder.GetType();
        }

        virtual protected void ExtractPackageData(Binder binder, BinderSerializationData data)
        {
            data.PackageName = binder.PackageName;
        }

        virtual protected void ExtractModuleData(Binder binder, BinderSerializationData data)
        {
            // Every module in every package is queued, with no filtering.
            foreach (Package package in binder) {
                foreach (Module module in package) {
                    QueueForSave(module, data);
                }
            }
        }

        virtual protected void ExtractFormData(Binder binder, BinderSerializationData data)
        {
            // True only when copy 1 of both SCH-D-1 and 0WSTD is loaded under module "US". It is
            // computed once, before the loops.
            bool is1040LoadedWithSchD = binder.IsFormLoaded("US", "SCH-D-1", 1)
                && binder.IsFormLoaded("US", "0WSTD", 1);

            foreach (Package package in binder) {
                foreach (Module module in package) {
                    foreach (Form form in module) {
                        // Under that condition a form named SCH-D-1 is queued even when its
                        // ShouldBeSaved is false. ExtractEntryData, however, queues entries only
                        // for forms whose ShouldBeSaved is true.
                        if (form.ShouldBeSaved || (form.Name == "SCH-D-1" && is1040LoadedWithSchD)) {
                            QueueForSave(module, form, data);
                        }
                    }
                }
            }
        }

        virtual protected void ExtractEntryData(Binder binder, BinderSerializationData data)
        {
            foreach (Package package in binder) {
                foreach (Module module in package) {
                    foreach (Form form in module) {
                        if (form.ShouldBeSaved) {
                            foreach (Entry entry in form) {
                                if (entry.ShouldValueBeSaved) {
                                    QueueForSave(module, form, entry, data);
                                }
                                // An override record is queued for every entry unless
                                // RequiredForceFloat and IsSelfOverrideEnabled are both true. This
                                // check does not depend on ShouldValueBeSaved.
                                if (!entry.RequiredForceFloat || !entry.IsSelfOverrideEnabled) {
                                    QueueOverrideForSave(module, form, entry, data);
                                }
                            }
                        }
                    }
                }
            }
        }

        virtual protected void BeforeExtractData(Binder binder, BinderSerializationData data)
        {
        }

        virtual protected void AfterExtractData(Binder binder, BinderSerializationData data)
        {
        }

        /// <summary>
        /// Only the module name is recorded, not the module object.
        /// </summary>
        virtual protected void QueueForSave(Module module, BinderSerializationData data)
        {
            data.LoadableModules.Add(module.Name);
        }

        virtual protected void QueueForSave(Module module, Form form, BinderSerializationData data)
        {
            data.Add(new FormSerializationData(module, form));
        }

        virtual protected void QueueForSave(Module module, Form form, Entry entry, BinderSerializationData data)
        {
            data.Add(new EntrySerializationData(module, form, entry));
        }

        virtual protected void QueueOverrideForSave(Module module, Form form, Entry entry, BinderSerializationData data)
        {
            data.Add(new OverrideSerializationData(module, form, entry));
        }

        public virtual void ExtractData(Binder binder, BinderSerializationData data)
        {
            BeforeExtractData(binder, data);

            ExtractBinderData(binder, data);
            ExtractPackageData(binder, data);
            ExtractModuleData(binder, data);
            ExtractFormData(binder, data);
            ExtractEntryData(binder, data);

            AfterExtractData(binder, data);
        }
    }
}
