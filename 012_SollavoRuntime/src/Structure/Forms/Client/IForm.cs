namespace Sollavo.Runtime.Structure.Forms.Client
{
    using System;
    using System.Collections.Generic;
    using Calculation.Values;
    using Calculation.Values.Tables;
    using Core;
    using Core.Identity;
    using Core.Metadata;

    using Core.Matrix;

    using Common;
    using Masters;

    using Core.UniformId;

    /// <summary>
    /// A form presents a set of data and views to one form filler on one computer.
    /// </summary>
    public interface IForm : INavigableByUniformId, IHasVariableSet, IHasMetadata
    {
        /// <summary>
        /// Version used to designate this a created form
        /// </summary>
        FormKey FormKey { get; }

        /// <summary>
        /// Image of the static calc model's <see cref="StaticCalcForm.NameKey"/> member;
        /// settable so that the application can adjust it when it alters the FormName metadata
        /// Also note that this is the master's current name, which might differ from the <see cref="FormMasterId"/> name.
        /// </summary>
        string MasterName { get; set; }

        /// <summary>
        /// Name of the primary table for this form.  The width of this table determines how records are shown in ListView.
        /// </summary>
        string TableName { get; set; }

        /// <summary>
        /// Whether or not this form can be duplicated in the current formset
        /// </summary>
        bool CanDuplicate { get; }

        /// <summary>
        /// Whether or not this form can be displayed to the form filler
        /// </summary>
        bool IsInternal { get; }

        /// <summary>
        /// Collection of sheets on this form.
        /// </summary>
        IEnumerable<ISheet> Sheets { get; }

        /// <summary>
        /// Formset to which this form belongs.
        /// </summary>
        IFormset Formset { get; }

        /// <summary>
        /// Id of the <see cref="StoredFormMaster"/> on which this form is based;
        /// Identifies master used in external formm assemblies.
        /// Note: relatively rare -- mostly used by linkage code.
        /// </summary>
        FormMasterId MasterId { get; }

        /// <summary> Create a new sheet with the specified name; add to the list
        /// of sheets on this form.</summary>
        ISheet CreateSheet(string name);

        /// <summary> Delete an existing sheet entirely </summary>
        void DeleteSheet(string name);

        /// <summary>
        /// Gets the first SheetInstance satisfying the specified predicate.
        /// </summary>
        ISheet FindSheet(Func<ISheet, bool> predicate);

        /// <summary>
        /// Find and return an active Sheet with the specified identity.
        /// </summary>
        ISheet GetSheet(long id);

        /// <summary>
        /// Find and return an active Sheet with the specified name.
        /// </summary>
        ISheet GetSheet(string name);

        /// <summary>
        /// Retrieves a calculated table from the formset.
        /// </summary>
        ITable GetTable(string name);

        /// <summary>
        /// Create a new form name defintion; resulting object is only visible in spawned formsets.
        /// </summary>
        /// <param name="name">    Name to be defined; will override form-level names.</param>
        /// <param name="referencedCell">Fully addressed standard A1 reference to a local or global cell.</param>
        void DefineName(string name, string referencedCell);

        /// <summary>
        /// Create a new form name defintion; resulting object is only visible in spawned formsets.
        /// </summary>
        /// <param name="name">    Name to be defined; will override form-level names.</param>
        /// <param name="referencedCell">Fully addressed cell reference to a local or global cell.</param>
        void DefineName(string name, IUniformId referencedCell);

        /// <summary>
        /// Associates name with matrix range and the specified sheet.
        /// </summary>
        void DefineName(string name, string sheetName, MatrixRange range);

        /// <summary>
        /// Run an Excel-compatible mascro
        /// </summary>
        void InvokeMacro(string name);

        /// <summary>
        /// Looks up a cell by its defined name rather than by matrix position.
        /// </summary>
        [ReviewDesign("Runtime: Review and resolve how cells are referenced by name.")]
        ICell GetCellByName(string name);

        /// <summary>
        /// Event fired when master name is changed.
        /// </summary>
        [ReviewDesign("Runtime/Apps: Once the runtime team completes Change Notification, review this.")]
        event EventHandler<EventArgs<string>> MasterNameChanged;

        /// <summary>
        /// Raised with the current sheets when the set of sheets changes.
        /// </summary>
        [ReviewDesign("Runtime/Apps: Once the runtime team completes Change Notification, review this.")]
        event EventHandler<EventArgs<IEnumerable<ISheet>>> SheetsChanged;
    }
}
