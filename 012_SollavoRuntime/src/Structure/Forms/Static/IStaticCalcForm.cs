namespace Sollavo.Runtime.Structure.Forms.Static
{
    using System;
    
    using Sollavo.Core;
    using Sollavo.Core.Collections;
    using Sollavo.Core.Metadata;
    using Sollavo.Core.UniformId;
    
    using Masters;

    /// <summary>
    /// The object tree representing pure calculations for the form, from <see cref="FormMasterId"/>;
    /// note that this conceptually resides on the <see cref="RuntimeFormset"/> model,
    /// but is only used for <see cref="RuntimeForm"/>.
    /// </summary>
    public interface IStaticCalcForm : IMetadataItemProvider, INavigable<FormMasterId>
    {
        /// <summary>
        /// Represents the underlying name value for the compiled assembly.
        /// </summary>
        /// <value>The form key name.</value>
        string FormKeyName { get; set; }

        /// <summary>
        /// List of sheets <see cref="RuntimeSheet"/> (conceptually a member of <see cref="RuntimeForm"/>)
        /// defined in this model.
        /// </summary>
        /// <value>The sheets.</value>
        IItemProvider<string, IStaticCalcSheet> Sheets { get; }

        /// <summary>
        /// List of named cells available in this form.
        /// </summary>
        /// <value>The named references.</value>
        IItemProvider<string, IStaticCalcNamedReference> NamedReferences { get; }

        /// <summary>
        /// Emits the id of each model element that changes.
        /// </summary>
        IObservable<IUniformId> ModelUpdated { get; }

        /// <summary>
        /// Names under which sheets are presented.
        /// </summary>
        IStaticCalcSheetPresentationNames PresentationNames { get; }
    }
}
