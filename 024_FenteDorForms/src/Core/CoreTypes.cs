using System;
using System.IO;

namespace FenteDor.Forms.Core
{
    /// <summary>What a calculation computes; stored with each entry link of a module.</summary>
    public enum CalculationKind
    {
        ChangeValue = 0,
        Entry = 1,
        EntryRequired = 2,
        FormExistsIf = 3,
        FormLoadIf = 4
    }

    /// <summary>The state of a form in the binder.</summary>
    public enum FormStatus
    {
        None,
        Unloaded,
        Unused,
        Stale,
        Incomplete,
        Complete
    }

    /// <summary>How an element's value is treated (flags of its validation info).</summary>
    [Flags]
    public enum ElementClassification
    {
        None = 0,
        Literal = 0x01,
        Rounded = 0x02,
        Uppercase = 0x04
    }

    /// <summary>
    /// The level an ElementReference names (the first byte of its binary form). The entry bit
    /// is 0x01 and the form bit 0x02; 0x10 marks a reference to an instance (with copies).
    /// </summary>
    public enum ElementReferenceFlags : byte
    {
        None = 0x00,
        EntryElement = 0x01,
        FormElement = 0x02,
        ModuleElement = 0x04,
        PackageElement = 0x08,
        EntryInstance = 0x11,
        FormInstance = 0x12,
        ModuleInstance = 0x14,
        PackageInstance = 0x18
    }

    /// <summary>The path segments of an element reference Uri.</summary>
    public enum ElementReferenceUriSegment
    {
        BinderId,
        Package,
        Module,
        Form,
        Entry
    }

    /// <summary>Whether a range bound belongs to the range.</summary>
    public enum RangeBound
    {
        Included,
        Excluded
    }

    /// <summary>Named data files the engine reads at run time (validation info, carry-forward maps).</summary>
    public interface IRuntimeResources
    {
        bool ResourceExists(string key);
        Stream GetResourceData(string key);
    }

    /// <summary>One step of a pipeline: works on the pipeline's context.</summary>
    public interface IPipelineStep<T>
    {
        void Execute(T context);
    }

    /// <summary>Something that gives a descriptor of itself.</summary>
    public interface IDescribable<T>
    {
        T GetDescriptor();
    }
}
