using System;
using System.Collections.Generic;
using FenteDor.Forms.Core;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// An error of the forms engine: message formatted with its arguments.
    /// </summary>
    [Serializable]
    public class EngineException : FormEngineException
    {
        public EngineException(string message) : base(message) { }
        public EngineException(string message, params object[] args) : base(message, args) { }
        public EngineException(string message, Exception inner, params object[] args) : base(message, inner, args) { }
        protected EngineException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    /// <summary>What the mediator is doing: normal work, loading a return, or calculating.</summary>
    public enum BinderState
    {
        Normal,
        Loading,
        Calculating
    }

    /// <summary>Where GetExtendedPropertyValue looks: instance, static data, or instance then static.</summary>
    public enum ExtendedPropertyKind
    {
        Unknown,
        Instance,
        Static
    }

    /// <summary>The sections of Binder.GetBinderContextString.</summary>
    [Flags]
    public enum BinderContextOptions
    {
        None = 0,
        PackageInfo = 0x01,
        MainEntryInfo = 0x02,
        LoadedModules = 0x04,
        LoadedForms = 0x08,
        All = PackageInfo | MainEntryInfo | LoadedModules | LoadedForms
    }

    /// <summary>What a load does with an element the static data does not know.</summary>
    public enum BinderLoadErrorBehavior
    {
        ThrowException,
        Ignore
    }

    /// <summary>The state of an entry (flags).</summary>
    [Flags]
    public enum EntryStatus
    {
        None = 0,
        Valid = 0x01,
        Overridden = 0x02,
        IsOverridden = Overridden,
        CalcActive = 0x04,
        Imported = 0x08,
        Locked = 0x10,
        Required = 0x20,
        ScratchpadAttached = 0x40,
        SelfOverrideEnabled = 0x80,
        XSDOverridden = 0x100
    }

    /// <summary>How the required state of an entry is decided (flags).</summary>
    [Flags]
    public enum EntryRequiredStatus
    {
        Optional = 0,
        Float = 0x01,
        ForceOn = 0x02,
        ForceOff = 0x04,
        ForceFloat = 0x08,
        XSDOverridden = 0x10
    }

    /// <summary>When an entry trigger fires.</summary>
    public enum EntryTriggerClassification
    {
        AfterUpdate,
        AfterUpdateDeferred,
        ResolveLiterals
    }

    /// <summary>How a linked form is reached: already there, to be loaded, or to be spawned.</summary>
    public enum FormLinkClassification
    {
        Existing,
        NewLoad,
        NewSpawn
    }

    /// <summary>Gives the scratchpads attached to an entry.</summary>
    internal delegate ICollection<Scratchpad> AttachedScratchpads(Entry entry);

    /// <summary>The binder as the host sees it.</summary>
    public interface IBinder
    {
        bool InCompute { get; set; }
        string PackageName { get; }
    }

    /// <summary>A form as the host sees it.</summary>
    public interface IForm
    {
        IEntry GetEntry(string entryName);
    }

    /// <summary>An entry as the host sees it.</summary>
    public interface IEntry
    {
        bool AsBoolean();
    }

    /// <summary>Resolves a dynamically loaded UEL function by its key bytes.</summary>
    public interface IFunctionResolver
    {
        Function GetFunction(byte[] functionKey);
    }

    /// <summary>Decides whether a module may be added to or removed from a package.</summary>
    public interface IModuleConstraint
    {
        bool CanAddModule(int moduleId, Package targetPackage);
        bool CanRemoveModule(int moduleId, Package targetPackage);
    }

    /// <summary>Decides whether a form may be created, added or removed in a module.</summary>
    public interface IFormConstraint
    {
        bool CanCreateForm(string formName, Form parentForm, Module targetModule);
        bool CanCreateForm(int formId, Form parentForm, Module targetModule);
        bool CanAddForm(Form form, Module targetModule);
        bool CanRemoveForm(string formName, int formCopy, Module targetModule);
        bool CanRemoveForm(int formId, int formCopy, Module targetModule);
    }

    /// <summary>Narrows the forms linked to an entry.</summary>
    public interface IFormLinkFilter
    {
        void FilterForms(FormLinkFilterContext context);
        void FilterParentForms(FormLinkFilterContext context);
        void FilterLinkedForms(FormLinkFilterContext context);
    }

    /// <summary>Builds a binder: package, then module, forms and entries.</summary>
    public interface IBinderBuilder
    {
        IBinderBuilderModule WithModule(string moduleName);
        IBinderBuilderForm WithNewForm(string formName);
        IBinderBuilderForm WithNewForm(string formName, string parentModuleName, string parentFormName, int parentFormCopy);
        IBinderBuilderForm WithScratchpad(string formName, string parentModuleName, string parentFormName, int parentFormCopy, string parentEntryName, int parentEntryCopy);
        IBinderBuilderForm WithExistingForm(string formName, int copy);
        IBinderBuilderEntry WithEntry(string entryName);
        IBinderBuilderEntry WithEntry(string entryName, int copy);
        Binder Binder { get; }
    }

    public interface IBinderBuilderModule : IBinderBuilder
    {
        IBinderBuilderModule WithExtendedProperty(string name, object value);
    }

    public interface IBinderBuilderForm : IBinderBuilder
    {
        IBinderBuilderForm WithExtendedProperty(string name, object value);
    }

    public interface IBinderBuilderEntry : IBinderBuilder
    {
        IBinderBuilderEntry WithExtendedProperty(string name, object value);
        IBinderBuilderEntry WithValue(object value);
    }

    /// <summary>
    /// The entries of one entry group of a form (as radio buttons: one member holds the value).
    /// </summary>
    public sealed class EntryGroup
    {
        private readonly EntryGroupInfo _info;

        public EntryGroup(EntryGroupInfo info)
        {
            _info = info;
        }

        private IEnumerable<Entry> Members(Form form)
        {
            foreach (int id in _info)
            {
                Entry entry = form.GetEntry(id);
                if (entry != null)
                {
                    yield return entry;
                }
            }
        }

        public void ClearValues(Form form)
        {
            foreach (Entry entry in Members(form))
            {
                entry.ClearValue();
            }
        }

        public void SetOverrideOnGroup(bool value, Form form)
        {
            SetOverrideOnGroup(value, form, null);
        }

        public void SetOverrideOnGroup(bool value, Form form, Predicate<Entry> match)
        {
            foreach (Entry entry in Members(form))
            {
                if (match == null || match(entry))
                {
                    entry.SetOverrideStatus(value, false);
                }
            }
        }

        public void SetLockedOnGroup(bool value, Form form)
        {
            foreach (Entry entry in Members(form))
            {
                entry.SetLockedStatus(value, false);
            }
        }

        /// <summary>When no member holds a value, the group's default entry is set.</summary>
        public void InsureDefaultSetIfNeeded(Form form)
        {
            if (!_info.HasDefaultEntry)
            {
                return;
            }
            foreach (Entry entry in Members(form))
            {
                if (!entry.IsEmpty)
                {
                    return;
                }
            }
            Entry defaultEntry = form.GetEntry(_info.DefaultEntry);
            if (defaultEntry != null && defaultEntry.EntryType == TypeCode.Boolean)
            {
                defaultEntry.AsBoolean = true;
            }
        }

        public Entry GetEntryWithValue<T>(Form form, T value)
        {
            foreach (Entry entry in Members(form))
            {
                if (object.Equals(entry.Value, value))
                {
                    return entry;
                }
            }
            return null;
        }
    }
}
