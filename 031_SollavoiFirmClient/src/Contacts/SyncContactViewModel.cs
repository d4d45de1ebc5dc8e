/*
 * Wraps each contact diff in a selectable item and raises change notifications for the combined
 * select-all flags whenever any item's selection changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Sollavo.iFirm.Client.Contacts
{
	class SyncContactViewModel : ISyncContactViewModel, INotifyPropertyChanged
	{
		bool _updatingAllChecked;

		public SyncContactViewModel(SyncContactDirection direction, IEnumerable<ContactDiff> contacts)
		{
			Direction = direction;

            // ToList keeps one set of wrappers, so selections and handlers stay with the items
            // enumerated later.
            var dirs = contacts.Select(c => new SelectableContactDiff(direction, c)).ToList();
			ContactDiffs = dirs;

			// Runs before handlers are attached, so selecting every item here triggers no per-item
			// notifications.
			AllContactsChecked = true;
			dirs.ForEach(c => c.PropertyChanged += OnSelectionChanged);
		}
		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(object sender, string propertyName) => PropertyChanged?.Invoke(sender, new PropertyChangedEventArgs(propertyName));

		public IEnumerable<SelectableContactDiff> ContactDiffs { get; private set; }
		public SyncContactDirection Direction { get; private set; }

		public bool AllContactsChecked
		{
			// Returns true for an empty list, since All holds vacuously.
			get => ContactDiffs.All(d => d.IsSelected);
			set
			{
				try
				{
					// Mutes OnSelectionChanged while items change one by one; finally then raises
					// both notifications once, even if a setter throws.
					_updatingAllChecked = true;
					foreach (var cd in ContactDiffs)
						cd.IsSelected = value;
				}
				finally
				{
					_updatingAllChecked = false;
					OnPropertyChanged(this, nameof(AllContactsChecked));
					OnPropertyChanged(this, nameof(AtLeastOneContactChecked));
				}
			}
		}

        public bool AtLeastOneContactChecked => SelectedContacts.Any();

        public IEnumerable<ContactDiff> SelectedContacts => ContactDiffs.Selected();

        void OnSelectionChanged(object s, PropertyChangedEventArgs e)
		{
			if (_updatingAllChecked)
				return;
			OnPropertyChanged(this, nameof(AllContactsChecked));
			OnPropertyChanged(this, nameof(AtLeastOneContactChecked));
		}
	}
}
