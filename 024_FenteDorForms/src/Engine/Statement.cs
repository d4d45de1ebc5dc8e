using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using FenteDor.Forms.Core;

namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// Entries are keyed by entry Id, and each Id holds one Entry per statement row, so row N is
    /// the (N-1)th element of every list.
    /// </summary>
    [DebuggerDisplay("Statement(Name:{Name} Id:{Id} Copy:{Copy} Status:{Status} )")]
    internal class Statement : Form, IEnumerable<Entry>
    {
        /// <summary>
        /// Every list holds one entry per row and all lists are kept the same length; GetRow and
        /// DeleteRow index them in step and would go out of range otherwise.
        /// </summary>
        private Dictionary<int, List<Entry>> _stmtEntries;

        public Statement(CalcEngineMediator mediator,
                        FenteDor.Forms.StaticData.FormStaticData staticData,
                        int copy)
            : base(mediator, staticData, copy)
        { }

        #region Member Methods

        /// <summary>
        /// Counts rows from the top until the first row whose sample entry still holds its default
        /// value, so a gap ends the count; rows with data below a default row are not counted.
        /// </summary>
        private int GetUsedStatementRows()
        {
            int rowCount = 0;

            // The statement and its child statements only have statement rows
            // iff there is at least one child form that contains an ExistsIf that
            // indicates existence.  For example, Withholding Account is a child and
            // if TaxWithheldFromNonresidents includes it then the Forms_Statement_A
            // statement has statement rows, otherwise it does not.
            Form rootForm = ParentForm;
            if (rootForm != null)
            {
                // A single child form with ExistsIf set is enough to give the statement rows; with
                // no loaded children the count stays zero.
                ICollection<Form> childForms = rootForm.Parent.GetLoadedFormsInGroup(rootForm);
                Boolean childIncludedInRoot = false;
                foreach (Form childForm in childForms)
                    childIncludedInRoot |= childForm.ExistsIf;

                if (!childIncludedInRoot)
                    return rowCount;

            }

            // Since there is no direct link between statement rows waht represents them on
            // the statement, only a count, we need to have a known list of entries that we
            // can do a line count on.  At the minimum, all statements must have a set of
            // required entries, and any additional lines will also have at least one entry
            // that is non-boolean, so we can use that to determine the number of lines that
            // have user or calculated data on them.
            List<Entry> entryCopies = GetFirstNonBoolEntryList();
            if (entryCopies == null)
                return rowCount;

            foreach (Entry entry in entryCopies)
            {
                // The count stops at the first default value rather than skipping it, because used
                // rows are expected to be packed at the top.
                if (entry.IsDefaultValue)
                    break;

                rowCount++;
            }

            return rowCount;
        }

        private List<Entry> GetEntryCopyList(int entryId)
        {
            List<Entry> entryCopies = null;

            if (_stmtEntries.TryGetValue(entryId, out entryCopies))
                return entryCopies;
            else
                return null;
        }

        /// <summary>
        /// Dictionary order decides which list is picked when several are non-boolean, so the
        /// chosen entry is not fixed by Id. Returns null when every entry is boolean; an empty list
        /// here would throw on copies[0].
        /// </summary>
        private List<Entry> GetFirstNonBoolEntryList()
        {
            foreach (List<Entry> copies in _stmtEntries.Values)
                if (!(copies[0] is BooleanEntry))
                    return copies;

            return null;
        }

        /// <summary>
        /// rowNumber is 1-based; the result is sorted by entry Id so two rows line up column for
        /// column, which DeleteRow relies on.
        /// </summary>
        private IList<Entry> GetRow(
                        int rowNumber)
        {
            int entryCopy = rowNumber - 1;
            IEnumerable<Entry> copies =
                                _stmtEntries.Values.Select<List<Entry>, Entry>(
                                                delegate(List<Entry> entryList)
                                                {
                                                    return entryList[entryCopy];
                                                });


            return copies.OrderBy<Entry, int>((Entry e) => { return e.Id; }).ToList<Entry>();
        }

        #endregion Member Methods

        #region Method Overrides

        protected override void AddEntry(Entry newEntry)
        {
            // Statement forms are unique in that they contain a set of entries
            // that have the same Id and different copy numbers.
            List<Entry> entryCopies = null;

            // Copy 1 being loaded is taken to mean the Id's list already exists; the new entry's
            // copy number is then its 1-based position in that list.
            if (IsEntryLoaded(newEntry.Id, 1))
            {
                entryCopies = GetEntryCopyList(newEntry.Id);
                entryCopies.Add(newEntry);
            }
            else
            {
                entryCopies = new List<Entry>();
                entryCopies.Add(newEntry);
                _stmtEntries.Add(newEntry.Id, entryCopies);
            }
            // This overwrites whatever copy number the factory gave, so copies are numbered by the
            // order they were added.
            newEntry.Copy = entryCopies.Count;
        }

        protected override void LoadEntries()
        {
            // Base form loading is clean because an entry id is unique within
            // a form, but because statement forms permit additional lines to
            // be added, we need to load the template specified number of lines
            // first, and then as needed create new lines dynamically as required.
            _stmtEntries = new Dictionary<int, List<Entry>>(StaticData.EntryCount);

            // With StatementLineCount of 3 and 4 entries per row, 12 entries are created, 3 per
            // Id.
            int copies = StaticData.StatementLineCount;

            foreach (FenteDor.Forms.StaticData.EntryStaticData esd in StaticData)
                for (int i = 1; i <= copies; i++)
                    AddEntry(BinderElementFactory.NewEntry(Mediator, esd, this, i));
        }

        #endregion Method Overrides

        #region IForm<TEntryCopies> Members

        /// <summary>
        /// Sums every copy of every entry, so with 4 Ids and 3 rows this returns 12, not 4.
        /// </summary>
        public sealed override int EntryCount
        {
            get
            {
                int				entryCount = 0;

                foreach (List<Entry> copies in _stmtEntries.Values)
                    entryCount += copies.Count;

                return entryCount;
            }
        }

        public sealed override int MinimumStatementRows { get { return StaticData.MinimumStatementRows; } }
        public sealed override int StatementColumnCount { get { return StaticData.StatementColumnCount; } }

        /// <summary>
        /// index is 1-based like GetRow; an index past the last row throws because the row lists
        /// are indexed directly.
        /// </summary>
        public Boolean IsRowEmpty(int index)
        {
            IList<Entry> row = GetRow(index);

            foreach (Entry entry in row)
                if (entry.HasUserData)
                    return false;

            return true;
        }

        public override void UpdateStatus()
        {
            base.UpdateStatus();

            // This runs after base.UpdateStatus, so the status set here replaces the one the base
            // assigned.
            int usedStatementLines = GetUsedStatementRows();

            // If a statement is an existing (via existsIf) which has had data entry and
            // has rows that equal or exceed the minimum required
            // then return its appropriate completion status. Otherwise, it remains in its unused state.
            if (usedStatementLines >= MinimumStatementRows)
            {
                if (NeedsRequiredData)
                    Status = Core.FormStatus.Incomplete;
                else
                    Status = Core.FormStatus.Complete;
            }
            else
                Status = Core.FormStatus.Unused;
        }

        public sealed override Entry GetEntry(int id, int copy)
        {
            List<Entry> entryCopies = GetEntryCopyList(id);
            if (entryCopies == null)
                return null;

            // copy is 1-based; zero or a negative copy is not checked and would throw inside the
            // list.
            if (entryCopies.Count >= copy)
                return entryCopies[copy - 1];
            else
                return null;
        }

        public sealed override ICollection<Entry> GetEntryCopies(int id)
        {
            List<Entry> copyList = GetEntryCopyList(id);

            // Returns an empty array for an unknown Id so callers can enumerate without a null
            // check; the found list is the live one, not a copy.
            if (copyList == null)
                return new Entry[] { };

            return copyList;
        }

        public sealed override ICollection<Entry> GetEntryCopies(String entryName)
        {
            List<Entry> copyList = new List<Entry>();

            StaticData.EntryStaticData esd = StaticData.GetEntryStaticData(entryName);
            if (esd == null)
                return copyList;

            return GetEntryCopies(esd.Id);
        }

        #region Statement Methods

        /// <summary>Calculates the number of statement (that is, additional) lines used
        /// in this statement.</summary>
        /// <returns>The total number of additional statement lines at this time.</returns>
        public int GetStatementRows()
        {
            return GetUsedStatementRows();
        }

        /// <summary>Calculates the number of statement (that is, additional) lines used
        /// in this form's entire
        /// statement group: the number of lines of this statement and all it's child statements.</summary>
        /// <returns>The total number of additional statement lines for all child statements.</returns>
        public int GetAllStatementRows()
        {
            int lines = GetStatementRows();

            // Only when this statement has rows are other copies of the same form under the same
            // parent added; this copy is skipped so it is not counted twice.
            if ((lines > 0) && (ParentForm != null) )
            {
                ElementReference myRef = this.Reference;
                ICollection<Form> allForms = ParentForm.ChildForms;
                foreach (Form form in allForms)
                {
                    if (form.Reference.IsSameForm(myRef)
                        && form.IsStatement
                        && !form.Reference.IsSameFormCopy(myRef))
                        lines += (form as Statement).GetStatementRows();
                }
            }
            return lines;
        }

        /// <summary>
        /// rowToDelete is 1-based. Rows below it shift up one at a time; when the shift reaches
        /// the last row, that row is cleared.
        /// </summary>
        public void DeleteRow(int rowToDelete)
        {
            int t = rowToDelete;
            // Every list is the same length, so the first list's count is the row count; an empty
            // dictionary throws here.
            int maxRows = _stmtEntries.Values.First<List<Entry>>().Count;

            // Deleting a row in the middle of a line causes the lower rows to move up
            // by one.  Therefore, starting at the line to delete, copy the values of the
            // lower rows onto the upper rows.
            while (t < maxRows)
            {
                IList<Entry> e1 = GetRow(t);
                IList<Entry> e2 = GetRow(t + 1);

                for (int i = 0; i < e1.Count; i++)
                {
                    Entry current = e1[i];
                    Entry next = e2[i];

                    // Either remove the user override flag or overwrite the value
                    if (current.IsOverridden)
                        current.IsOverridden = false;

                    // overwrite current entry value with next entry's value, unless the
                    // next entry is system calculated and has not been overridden
                    if (!next.IsCalculated || next.IsOverridden)
                    {
                        current.ClearValue();
                        current.Value = next.Value;
                        current.IsOverridden = next.IsOverridden;
                    }
                }
                t++;
                // Stops once the row just shifted into place is empty, since nothing further down
                // needs moving when rows are packed at the top.
                if (IsRowEmpty(t))
                    break;
            }

            // The last row has nothing below it to copy from, so clear it.
            if (t == maxRows)
            {
                foreach (Entry last in GetRow(t))
                {
                    if (last.IsOverridden)
                        last.IsOverridden = false;
                    last.ClearValue();
                }
            }
        }

        #endregion Statement Methods

        #endregion IForm<TEntryCopies> Members

        public override System.Collections.IEnumerator GetEnumerator()
        {
            foreach (List<Entry> copies in _stmtEntries.Values)
                foreach (Entry entry in copies)
                    yield return entry;
        }

        System.Collections.Generic.IEnumerator<Entry>
                        IEnumerable<Entry>.GetEnumerator()
        {
            foreach (List<Entry> copies in _stmtEntries.Values)
                foreach (Entry entry in copies)
                    yield return entry;
        }
    }
}
