/*
 * Declares the view layer's display flags, entry-set change states and extension points, along
 * with a hand-built typed DataSet of three tables. The tables hold view families keyed by Id, the
 * modules each family needs keyed by family and module name, and the family members keyed by
 * member Id and culture. Each nested table creates its columns through AddColumns and sets its
 * primary key. It also overrides GetRowType and NewRowFromBuilder so that NewRow yields its own
 * row class. The Add…Row helpers fill ItemArray positionally, so their value order must follow the
 * column order set in each constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using FenteDor.Forms.Engine;

namespace FenteDor.Forms.Views
{
    /// <summary>How an entry value is shown (flags).</summary>
    [Flags]
    public enum EntryStyles
    {
        /// <summary>
        /// Each style is its own bit, so styles combine: Calculated | Locked is 0x09.
        /// </summary>
        None = 0,
        Calculated = 0x01,
        Estimated = 0x02,
        Filled = 0x04,
        Locked = 0x08,
        Overridden = 0x10,
        Required = 0x20,
        ScratchpadAttached = 0x40,
        UserEditsNotAllowed = 0x80
    }

    /// <summary>The pending change of an entry set item.</summary>
    public enum EntrySetItemState
    {
        None,
        Added,
        Updated,
        Deleted
    }

    /// <summary>One source of views: a view family and its view definitions.</summary>
    public interface IViewFamilyData
    {
        Guid Id { get; }
        CultureInfo Culture { get; }
        ViewFamily GetViewFamily();
        ICollection<ViewDefinition> GetViewDefinitions();
    }

    /// <summary>Custom processing of an entry set field after the binder is updated.</summary>
    public interface IEntrySetItemAdaptor
    {
        void UpdateEntry(Entry entry, EntryValue value);
        bool CanRemoveForm(Form form);
        ICollection<Form> Select(ICollection<Form> forms);
    }

    /// <summary>
    /// The view store's tables: view families, the modules each family needs, and the view
    /// definitions (members) of each family.
    /// </summary>
    public class ViewStoreDataSet : DataSet
    {
        /// <summary>
        /// The readonly fields are set once and added to Tables in the constructor, so each
        /// property returns the same table the DataSet holds.
        /// </summary>
        private readonly ViewFamiliesDataTable _families = new ViewFamiliesDataTable();
        private readonly ViewFamilyModulesDataTable _modules = new ViewFamilyModulesDataTable();
        private readonly ViewFamilyMembersDataTable _members = new ViewFamilyMembersDataTable();

        public ViewStoreDataSet()
        {
            DataSetName = "ViewStoreDataSet";
            Tables.Add(_families);
            Tables.Add(_modules);
            Tables.Add(_members);
        }

        public ViewFamiliesDataTable ViewFamilies { get { return _families; } }
        public ViewFamilyModulesDataTable ViewFamilyModules { get { return _modules; } }
        public ViewFamilyMembersDataTable ViewFamilyMembers { get { return _members; } }

        /// <summary>
        /// Reads its arguments as alternating name and type, so ("Id", typeof(Guid), "Name",
        /// typeof(string)) adds two columns. The pairs must come in even number, or nameTypePairs[i
        /// + 1] runs past the end. The new columns come back in order, so callers can pick key
        /// columns by index.
        /// </summary>
        private static DataColumn[] AddColumns(DataTable table, params object[] nameTypePairs)
        {
            List<DataColumn> columns = new List<DataColumn>();
            for (int i = 0; i < nameTypePairs.Length; i += 2)
            {
                columns.Add(table.Columns.Add((string)nameTypePairs[i], (Type)nameTypePairs[i + 1]));
            }
            return columns.ToArray();
        }

        public class ViewFamiliesDataTable : DataTable
        {
            public ViewFamiliesDataTable() : base("ViewFamilies")
            {
                DataColumn[] c = AddColumns(this, "Id", typeof(Guid), "PackageName", typeof(string), "Name", typeof(string),
                    "ViewFamily", typeof(ViewFamily), "Data", typeof(object), "Culture", typeof(CultureInfo));
                // Id alone is the key, which lets FindById use Rows.Find; adding a second family
                // with the same Id throws a ConstraintException.
                PrimaryKey = new[] { c[0] };
            }

            protected override Type GetRowType() { return typeof(ViewFamiliesRow); }
            /// <summary>
            /// NewRow builds rows through this override, which is what makes the casts to
            /// ViewFamiliesRow in the helpers below succeed.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ViewFamiliesRow(builder); }

            /// <summary>
            /// Returns null when no family has the id.
            /// </summary>
            public ViewFamiliesRow FindById(Guid id) { return (ViewFamiliesRow)Rows.Find(id); }

            public ViewFamiliesRow AddViewFamiliesRow(Guid id, string packageName, string name, ViewFamily family, IViewFamilyData data, CultureInfo culture)
            {
                ViewFamiliesRow row = (ViewFamiliesRow)NewRow();
                // Values follow column order: Id, PackageName, Name, ViewFamily, Data, Culture.
                // The IViewFamilyData goes into the object-typed Data column.
                row.ItemArray = new object[] { id, packageName, name, family, data, culture };
                Rows.Add(row);
                return row;
            }
        }

        public class ViewFamiliesRow : DataRow
        {
            internal ViewFamiliesRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Each getter casts the stored object, so a column holding DBNull throws
            /// InvalidCastException.
            /// </summary>
            public Guid Id { get { return (Guid)this["Id"]; } }
            public ViewFamily ViewFamily { get { return (ViewFamily)this["ViewFamily"]; } }
        }

        public class ViewFamilyModulesDataTable : DataTable
        {
            public ViewFamilyModulesDataTable() : base("ViewFamilyModules")
            {
                // Both returned columns form a composite key, so a family lists each module name
                // at most once.
                PrimaryKey = AddColumns(this, "FamilyId", typeof(Guid), "ModuleName", typeof(string));
            }

            protected override Type GetRowType() { return typeof(ViewFamilyModulesRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ViewFamilyModulesRow(builder); }

            /// <summary>
            /// Key values must be given in key order: family id first, then module name.
            /// </summary>
            public ViewFamilyModulesRow FindByFamilyIdModuleName(Guid familyId, string moduleName) { return (ViewFamilyModulesRow)Rows.Find(new object[] { familyId, moduleName }); }

            public ViewFamilyModulesRow AddViewFamilyModulesRow(ViewFamiliesRow family, string moduleName)
            {
                ViewFamilyModulesRow row = (ViewFamilyModulesRow)NewRow();
                // The tables are joined by no DataRelation, so this row keeps only the family's Id
                // value as its link.
                row.ItemArray = new object[] { family.Id, moduleName };
                Rows.Add(row);
                return row;
            }
        }

        public class ViewFamilyModulesRow : DataRow
        {
            internal ViewFamilyModulesRow(DataRowBuilder builder) : base(builder) { }
            public Guid FamilyId { get { return (Guid)this["FamilyId"]; } }
        }

        public class ViewFamilyMembersDataTable : DataTable
        {
            public ViewFamilyMembersDataTable() : base("ViewFamilyMembers")
            {
                DataColumn[] c = AddColumns(this, "FamilyId", typeof(Guid), "Id", typeof(Guid), "Culture", typeof(CultureInfo), "PackageName", typeof(string),
                    "FamilyName", typeof(string), "Name", typeof(string), "PrimaryForm", typeof(string), "Descriptor", typeof(ViewDescriptor), "ViewDefinition", typeof(ViewDefinition));
                // Columns 1 and 2, member Id and Culture, form the key, so one member may appear
                // once per culture; FamilyId is not part of the key.
                PrimaryKey = new[] { c[1], c[2] };
            }

            protected override Type GetRowType() { return typeof(ViewFamilyMembersRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ViewFamilyMembersRow(builder); }

            public ViewFamilyMembersRow AddViewFamilyMembersRow(ViewFamiliesRow family, Guid id, CultureInfo culture, string packageName, string familyName,
                string name, string primaryForm, ViewDescriptor descriptor, ViewDefinition definition)
            {
                ViewFamilyMembersRow row = (ViewFamilyMembersRow)NewRow();
                // Values follow column order, with the family's Id first.
                row.ItemArray = new object[] { family.Id, id, culture, packageName, familyName, name, primaryForm, descriptor, definition };
                Rows.Add(row);
                return row;
            }
        }

        public class ViewFamilyMembersRow : DataRow
        {
            internal ViewFamilyMembersRow(DataRowBuilder builder) : base(builder) { }
            public ViewDefinition ViewDefinition { get { return (ViewDefinition)this["ViewDefinition"]; } }
        }
    }
}
