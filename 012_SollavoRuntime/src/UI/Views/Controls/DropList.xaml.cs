/*
 * Turns a text box plus a popup list into a typed, autocompleting picker. _displayValues holds one
 * display string per ItemsSource item, in the same order, and is rebuilt whenever ItemsSource or
 * DisplayMemberPath changes. Typing completes to the first matching string and selects the untyped
 * suffix. Up and Down step through the strings, Return, Enter or Tab commit, and a mouse pick
 * commits directly. Commits are reported through ItemEntered, which is gated by
 * _selectedItemChanged, while _settingText stops the control's own text writes from being handled
 * as typing. The subclasses pass themselves to UiEventHandler.WireUp, and RichEditComboBox hands
 * its key handler and commit method to its view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using Sollavo.Runtime.UI.ViewModel.Sheet.Interactivity;
using Sollavo.Runtime.UI.Views.Interactivity;

namespace Sollavo.Runtime.UI.Views.Controls
{
    // Interaction logic for DropList.xaml
    public partial class DropList : UserControl
    {
        #region Events
        /// <summary>
        /// Raised from RaiseItemEntered and carries either the chosen list object or unlisted typed
        /// text.
        /// </summary>
        public event EventHandler<DropListEventArgs> ItemEntered;

        /// <summary>
        /// Raised from OnTextChanged() with the current Text.
        /// </summary>
        public event EventHandler<EventArgs<string>> TextChanged;
        #endregion

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable<object>), typeof(DropList),
            new PropertyMetadata(OnItemsSourceChanged));

        /// <summary>
        /// When true, typed text that matches no display value is reverted to _prevText instead of
        /// being kept.
        /// </summary>
        public static readonly DependencyProperty LimitToListProperty = DependencyProperty.Register("LimitToList",
                                                                                                    typeof(bool),
                                                                                                    typeof(DropList),
                                                                                                    new PropertyMetadata(
                                                                                                        false));

        public static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.Register(
            "DisplayMemberPath", typeof(string), typeof(DropList), new PropertyMetadata(OnDisplayMemberChanged));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem", typeof(object), typeof(DropList), new PropertyMetadata(OnSelectedItemChanged));

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", typeof(string), typeof(DropList), new PropertyMetadata(OnTextChanged));

        /// <summary>
        /// Positions match ItemsSource, so an index found here is used with ItemsSource.ElementAt
        /// to get the item.
        /// </summary>
        private readonly List<string> _displayValues = new List<string>();

        /// <summary>
        /// Last text handled by the typing handler; used to detect deletions and to restore text
        /// under LimitToList.
        /// </summary>
        private string _prevText = "";
        /// <summary>
        /// True while the control writes text itself, so the typing handler ignores the echo and
        /// SetSelectedItem neither closes the popup nor raises ItemEntered.
        /// </summary>
        private bool _settingText;
        /// <summary>
        /// Gate for RaiseItemEntered, armed by SelectedItem changes, by list selections that add an
        /// item, and by every key other than the commit and arrow keys.
        /// </summary>
        private bool _selectedItemChanged;
        /// <summary>
        /// True only during a mouse pick, so the event reports SelectedManuallyFromList.
        /// </summary>
        private bool _pickedFromList;

        public IEnumerable<object> ItemsSource
        {
            get { return (IEnumerable<object>) GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public bool LimitToList
        {
            get { return (bool) GetValue(LimitToListProperty); }
            set { SetValue(LimitToListProperty, value); }
        }

        public string DisplayMemberPath
        {
            get { return (string) GetValue(DisplayMemberPathProperty); }
            set { SetValue(DisplayMemberPathProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public string Text
        {
            get { return (string) GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        protected Func<object, string> ItemDisplayGetter { get; private set; }

        public DropList()
        {
            InitializeComponent();
        }

        #region Funcs

        /// <summary>
        /// The property named by DisplayMemberPath is looked up on the runtime type of the first
        /// item only, and that PropertyInfo is then applied to every item; without a readable
        /// property, ToString is used, and null items become empty strings. For example, items
        /// whose Name values are "Apple" and "Beta", with DisplayMemberPath "Name", cache
        /// ["Apple","Beta"].
        /// </summary>
        private void CacheDisplayValues()
        {
            _displayValues.Clear();

            // With a null or empty source the cache stays empty and ItemDisplayGetter keeps
            // whatever it held before.
            if (ItemsSource == null || !ItemsSource.Any()) return;

            ItemDisplayGetter = null;
            if (!string.IsNullOrWhiteSpace(DisplayMemberPath))
            {
                var propInfo = ItemsSource.First().GetType().GetProperty(DisplayMemberPath);
                if (propInfo != null && propInfo.CanRead)
                {
                    ItemDisplayGetter = x =>
                                            {
                                                if (x == null)
                                                    return string.Empty;

                                                var value = propInfo.GetValue(x, null);
                                                return value != null ? value.ToString() : string.Empty;
                                            };
                }
            }

            if (ItemDisplayGetter == null)
                ItemDisplayGetter = x => x == null ? string.Empty : x.ToString();

            foreach (var sourceObj in ItemsSource)
                _displayValues.Add(ItemDisplayGetter(sourceObj));
        }

        /// <summary>
        /// Autocompletion on each edit. For example, with ["Apple","Apricot"], _prevText "A" and
        /// typed text "Ap", the first match is "Apple", so the text becomes "Apple" with "ple"
        /// selected, and the list selection and SelectedItem move to Apple.
        /// </summary>
        private void PART_EditableText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_settingText)
                return;

            var textBox = PART_EditableText;
            var newText = textBox.Text;

            // Check if the text is empty and clear the selected item if so.
            if (newText.Length == 0)
            {
                _prevText = "";
                SelectedItem = null;
                SetText("");
                return;
            }

            var itemFound = _displayValues.FirstOrDefault(
                x => x.StartsWithIgnoreCase(newText));

            // We dont have a match, so unselect value.
            if (itemFound == null)
            {
                SelectedItem = null;
                if (textBox.SelectionLength == textBox.Text.Length && textBox.SelectionStart == 0)
                {
                    // last char deleted, clear all
                    SetText("");
                    return;
                }
                // Assigning textBox.Text here is not guarded by _settingText, so this handler runs
                // again on the restored text.
                if (LimitToList)
                    textBox.Text = _prevText;
                else
                {
                    SetText(newText);
                }
                return;
            }

            // We have a valid match.
            if (LimitToList == false
                && (newText.Length < _prevText.Length || newText.Equals(_prevText)))
                SetText(newText);
            else
            {
                // set to new value and select the suggestion text
                SetText(itemFound);
                // Selecting the completed suffix (3 characters from index 2 for "Ap" to "Apple")
                // lets the next keystroke replace it.
                textBox.SelectionLength = itemFound.Length - newText.Length;
                textBox.SelectionStart = newText.Length;

                // Under the guard SetSelectedItem only copies the selection, so the popup stays
                // open and no commit is raised while the user is typing.
                _settingText = true;
                // When display strings are duplicated, IndexOf resolves to the first item with
                // that string.
                PART_DropDownList.SelectedItem = ItemsSource.ElementAt(_displayValues.IndexOf(itemFound));
                SetSelectedItem();
                _settingText = false;
            }

            // Stores the typed text rather than the completed text, so the next keystroke is
            // compared with what the user actually typed.
            _prevText = newText;
        }

        /// <summary>
        /// OnTextChanged() is called explicitly because the dependency-property callback fires only
        /// when the value actually differs.
        /// </summary>
        private void SetText(string text)
        {
            _settingText = true;
            Text = text;
            OnTextChanged();
            _settingText = false;
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            PART_EditableText.Focus();
        }

        private void PART_DropDownList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
                _selectedItemChanged = true; // Set selection changed if there was a selection change.
        }

        /// <summary>
        /// A mouse pick sets the list selection and commits immediately, with _pickedFromList set
        /// for the duration of the call.
        /// </summary>
        private void listBoxItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var listItem = ((ListBoxItem)sender).DataContext;

            // Picked from the list, manually setting the chosen item here because of some subscriber (Dispatch)
            // shenanigans... perhaps selection changed is raised... in any case this works.

            PART_DropDownList.SelectedItem = listItem;
            _pickedFromList = true;
            SetSelectedItem();
            _pickedFromList = false;
        }

        /// <summary>
        /// Copies the list selection into SelectedItem; outside a guarded write it also shows the
        /// item's display text, closes the popup and attempts a commit.
        /// </summary>
        private void SetSelectedItem()
        {
            SelectedItem = PART_DropDownList.SelectedItem;

            if (_settingText)
                return;

            Text = ItemDisplayGetter(SelectedItem);
            PART_DropDownPopup.IsOpen = false;

            RaiseItemEntered();
        }

        private static void OnItemsSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var tdComboBox = obj as DropList;
            tdComboBox.CacheDisplayValues();
        }

        private static void OnDisplayMemberChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var tdComboBox = obj as DropList;
            tdComboBox.CacheDisplayValues();
        }

        /// <summary>
        /// Fires for the control's own assignments too, so any change to the selection arms the
        /// next commit.
        /// </summary>
        private static void OnSelectedItemChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Indicate that the SelectedItem has changed.
            ((DropList)obj)._selectedItemChanged = true;
        }

        private static void OnTextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var tdComboBox = obj as DropList;
            tdComboBox.OnTextChanged();
        }

        /// <summary>
        /// Text set from outside, for example by Up/Down or RichEditComboBox, is written to the box
        /// unguarded, so the typing handler then runs on it.
        /// </summary>
        private void OnTextChanged()
        {
            // Updae displayed text.
            PART_EditableText.Text = Text;

            if (TextChanged != null)
                TextChanged(this, new EventArgs<string>(Text));
        }

        private void PART_DropDownButton_Click(object sender, RoutedEventArgs e)
        {
            PART_DropDownPopup.IsOpen = true;
        }

        private void PART_DropDownPopup_Closed(object sender, EventArgs e)
        {
            // Return control to the textbox.
            PART_EditableText.Focus();
        }

        private void PART_EditableText_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            PreviewKeyHandler(e);
        }

        /// <summary>
        /// Return, Enter and Tab commit: blank text is raised as the unlisted empty string, text
        /// with no match is raised as unlisted text, and otherwise the first match becomes
        /// SelectedItem. Tab is not marked handled, so it still reaches the rest of the key
        /// handling.
        /// </summary>
        protected void PreviewKeyHandler(KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Enter || e.Key == Key.Tab)
            {
                // Enter, try to find the text or select first item.
                var text = PART_EditableText.Text;

                if (string.IsNullOrWhiteSpace(text))
                {
                    RaiseItemEntered(string.Empty);
                    return;
                }

                var itemFound = _displayValues.FirstOrDefault(x => x.StartsWithIgnoreCase(text));

                if (itemFound == null)
                {
                    // We didn't find an exact item.  Used typed in value.
                    RaiseItemEntered(text);
                    return;
                }

                SelectedItem = ItemsSource.ElementAt(_displayValues.IndexOf(itemFound));
                RaiseItemEntered();
            }
            else if (e.Key == Key.Down || e.Key == Key.Up)
            {
                // Marking arrow keys handled keeps the text box from acting on them.
                e.Handled = true;
                var idx = -1;
                if (!string.IsNullOrEmpty(PART_EditableText.Text))
                {
                    var selected = _displayValues.FirstOrDefault(x => x.StartsWithIgnoreCase(PART_EditableText.Text));
                    if (selected != null)
                    {
                        idx = _displayValues.IndexOf(selected);
                    }
                }

                // The step starts from the first match's index, or -1 when there is none. With
                // ["A","B","C"] and text "B", Down gives index 2 ("C"); with empty text Down gives
                // "A", while Up gives -2 and is ignored, as is Up from the first item.
                idx += e.Key == Key.Down ? 1 : -1;
                if (idx < _displayValues.Count && idx >= 0)
                {
                    Text = _displayValues[idx];
                    PART_EditableText.SelectAll();
                }
            }
            else
            {
                // User is still typing; So any item changed we raise will be due to user selecting item.
                _selectedItemChanged = true;
            }
        }

        /// <summary>
        /// The public overload commits the current SelectedItem.
        /// </summary>
        public void RaiseItemEntered()
        {
            RaiseItemEntered(null);
        }

        /// <summary>
        /// If nobody is subscribed the gate stays armed for a later commit. An unlisted value takes
        /// precedence over SelectedItem, and when both are null the gate is cleared without raising
        /// the event.
        /// </summary>
        private void RaiseItemEntered(string unlistedValue)
        {
            if (!_selectedItemChanged)
                return;

            if (ItemEntered == null)
                return;

            _selectedItemChanged = false;

            if (unlistedValue != null)
            {
                // The item is not part of the list.
                ItemEntered(this, new DropListEventArgs
                                      {
                                          IsUnlisted = true,
                                          Item = unlistedValue,
                                          SelectedManuallyFromList = _pickedFromList
                                      });
            }
            else if (SelectedItem != null)
            {
                // Selected item is part of the list.
                ItemEntered(this, new DropListEventArgs
                                      {
                                          IsUnlisted = false,
                                          Item = SelectedItem,
                                          SelectedManuallyFromList = _pickedFromList
                                      });
            }
        }
        #endregion
    }

    /// <summary>
    /// Passes itself, tagged HostedControlType.ComboBox, to
    /// UiEventHandler&lt;THandlerContext&gt;.WireUp during construction.
    /// </summary>
    public class ComboBoxWithUiHandler<THandlerContext> : DropList
        where THandlerContext : class, ISupportUiEventHandler<THandlerContext>
    {
        public ComboBoxWithUiHandler()
        {
            UiEventHandler<THandlerContext>.WireUp(this, HostedControlType.ComboBox);
        }
    }

    /// <summary>
    /// On each DataContext change it clears the delegates it gave the previous RichEditViewModel,
    /// so that view model no longer reaches this control. It then hands the new view model
    /// PreviewKeyHandler and RaiseItemEntered and copies the view model's Text into the control.
    /// </summary>
    public class RichEditComboBox : ComboBoxWithUiHandler<RichEditViewModel>
    {
        public RichEditComboBox()
        {
            DataContextChanged += (s,e) =>
                {
                    var oldContext = e.OldValue as RichEditViewModel;
                    var newContext = DataContext as RichEditViewModel;
                    if (oldContext != null)
                    {
                        oldContext.SelectionListKeyHandler = null;
                        oldContext.ValueFinalizer = null;
                    }
                    if (newContext != null)
                    {
                        newContext.SelectionListKeyHandler = PreviewKeyHandler;
                        newContext.ValueFinalizer = RaiseItemEntered;
                        Text = newContext.Text;
                    }
                };                       
        }
    }
}
