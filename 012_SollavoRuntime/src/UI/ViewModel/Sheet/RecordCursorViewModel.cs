/*
 * Exposes one section's record cursor to the UI as a bindable view model with add, delete-active
 * and sort commands. The constructor copies the cursor's id, active position and record count,
 * then subscribes to the section's Updated stream. Each update goes through OnSectionUpdated to
 * Update, which raises property-change events only for values that actually changed. Add and
 * delete go to the cursor and then recalculate the sheet. Sort goes to the section.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Sollavo.Core.Layout;
using Sollavo.Core.Windows;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;


namespace Sollavo.Runtime.UI.ViewModel.Sheet {
	public class RecordCursorViewModel : SheetViewModelElementBase {

        private readonly IExpandedSection _section;
		private readonly string _name;
		/// <summary>
		/// Cached copies of the cursor state. They change only in Update, so bindings see new
		/// values only after the section reports an update.
		/// </summary>
		private int _activeRecord;
		private int _numRecords;
		private IDisposable _subscription;
		private readonly ICommand _deleteActiveRecordCommand;
		private readonly ICommand _addRecordCommand;
		private readonly ICommand _sortCommand;

		internal RecordCursorViewModel(SheetViewModel sheet, IExpandedSection section)
            : base(sheet) {
			_section = section;
            _name = section.Cursor.Id;
			_activeRecord = section.Cursor.ActiveSectionPos;
            _numRecords = section.Cursor.RecordCount;
            _subscription = section.Updated.Subscribe(OnSectionUpdated);
			// The command parameter is ignored. The can-execute delegates read the live cursor
			// every time they are queried.
			_deleteActiveRecordCommand = new SollavoDelegateCommand<RecordCursorViewModel>(dummy => DeleteActiveRecord(), dummy => CanDeleteActiveRecord);
			_addRecordCommand = new SollavoDelegateCommand<RecordCursorViewModel>(dummy => AddRecord(), dummy => CanAddRecords);
			_sortCommand = new SollavoDelegateCommand<RecordCursorViewModel>(dummy => SortSection(), dummy => CanSortSection);
		}

		public ICommand AddRecordCommand {
			get { return _addRecordCommand; }
		}

		public ICommand DeleteActiveRecordCommand {
			get { return _deleteActiveRecordCommand; }
		}

		public ICommand SortCommand {
			get { return _sortCommand; }
		}

		public string Name {
			get { return _name; }
		}

		public int ActiveRecord {
			get { return _activeRecord; }
            // The setter moves the cursor and leaves the cached field alone. ActiveRecord changes,
            // and raises its event, only when the section's Updated notification comes back
            // through OnSectionUpdated.
            set { _section.Cursor.ActiveSectionPos = value; }
		}

		public int NumRecords {
			get { return _numRecords; }
		}

		internal void Update(int activeRecord, int numRecords) {
			// Count is compared and notified before position. Unchanged values raise nothing, so
			// an update that only moves the cursor fires just "ActiveRecord".
			if (numRecords != _numRecords) {
				_numRecords = numRecords;
				OnPropertyChanged("NumRecords");
			}
			if (activeRecord != _activeRecord) {
				_activeRecord = activeRecord;
				OnPropertyChanged("ActiveRecord");
			}
		}

		public void OnSectionUpdated(IExpandedSection section) {
			Update(section.Cursor.ActiveSectionPos, section.Cursor.RecordCount);
		}

		public bool CanAddRecords {
			get { return _section.Cursor.CanAddRecords; }
		}

		public bool CanDeleteRecords {
			get { return _section.Cursor.CanDeleteRecords; }
		}

		public bool CanDeleteActiveRecord {
			get {
				// True only for positions 1 through RecordCount. With 3 records, position 0 gives
				// false, 3 gives true and 4 gives false.
				return _section.Cursor.CanDeleteRecords &&
                    _section.Cursor.ActiveSectionPos > 0 && 
                    !(_section.Cursor.ActiveSectionPos > _section.Cursor.RecordCount);
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
			Justification = "Validated by SectionVM.CanDeleteRecords")]
		public bool DeleteRecord(int recordNum) {
            var result = _section.Cursor.DeleteRecord(recordNum);
			// The sheet is recalculated whether or not the cursor reported success, and the
			// cursor's result is returned unchanged.
			Sheet.Recalculate();
			return result;
        }

		public bool DeleteActiveRecord() {
            var result = _section.Cursor.DeleteRecord(_section.Cursor.ActiveSectionPos);
            Sheet.Recalculate();
			return result;
        }

		public bool AddRecord() {
			var result = _section.Cursor.AddRecord();
			Sheet.Recalculate();
			return result;
        }

		public bool CanSortSection {
			get { return true; }
		}

		public bool SortSection() {
			// Unlike add and delete, sorting triggers no sheet recalculation here, and it reports
			// true whatever the section does.
			_section.Sort();
			return true;
		}

	}
}
