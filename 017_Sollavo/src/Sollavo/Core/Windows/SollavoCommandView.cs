/*
 * SollavoCommandView is one node in the manager's tree, holding display values, the bound command
 * and a lazily created child collection. Only Caption, ShowIcon and ShowCaption raise
 * PropertyChanged when set. ShallowClone and ShallowCopy move field values between views without
 * touching children, which the manager uses to snapshot and restore defaults.
 * SollavoCommandViewCollection adds lookup by name.
 */
namespace Sollavo.Core.Windows
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Controls;

    using Sollavo.Core.Collections;

    public class SollavoCommandView : INotifyPropertyChanged
    {

        private string _caption;
        private bool _showIcon;
        private bool _showCaption;
        private IEnumerable<SollavoCommandView> _observableItems;


        /// <summary>
        /// A new view starts visible, showing icon and caption, and marked as default;
        /// ResetAllPresentation keeps only views still marked default.
        /// </summary>
        public SollavoCommandView()
        {
            Visible = true;
            ShowIcon = true;
            ShowCaption = true;
            IsDefault = true;
        }
        /// <summary>
        /// ShallowCopy does not copy this flag, so clones and reset views keep their own value.
        /// </summary>
        public bool IsDefault { get; set; } // Initially default

        public Image Icon { get; set; }

        public string Caption 
        {
            get
            {
                return this._caption;
            }

            set
            {
                this._caption = value;
                OnPropertyChanged("Caption");
            }
        }
        public string ToolTip { get; set; }
        public bool Checkable { get; set; }
        public bool Checked { get; set; }
        public bool Visible { get; set; }
        public bool IsSeparator { get; set; }
        public SollavoCommand Command { get; set; }
        public double Priority { get; set; }
        public string Name { get; set; }
        public string Bucket { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;

        public bool ShowIcon 
        {
            get
            {
                return this._showIcon;
            }

            set
            {
                this._showIcon = value;
                OnPropertyChanged("ShowIcon");
            }
        }
        public bool ShowCaption 
        {
            get
            {
                return this._showCaption;
            }

            set
            {
                this._showCaption = value;
                OnPropertyChanged("ShowCaption");
            }
        }

        // Display the menu item itself
        public virtual SollavoCommandView Item { get { return this; } }
        /// <summary>
        /// Created on first read, so Items is never null. Its runtime type is
        /// SollavoCommandViewCollection, which the manager casts to IList for adding, sorting and
        /// purging.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<SollavoCommandView> Items 
        {
            get
            {
                return this._observableItems ?? (this._observableItems = new SollavoCommandViewCollection());
            }
        }
        /// <summary>
        /// Returns null when no caption has been set.
        /// </summary>
        public override string ToString()
        {
            return this.Caption;
        }


        /// <summary>
        /// The clone has no children of its own, since Items is not copied.
        /// </summary>
        public SollavoCommandView ShallowClone()
        {
            var c = new SollavoCommandView();
            c.ShallowCopy(this);
            return c;
        }

        /// <summary>
        /// A null source leaves this view unchanged. Children, IsDefault and event handlers are
        /// never copied.
        /// </summary>
        public void ShallowCopy(SollavoCommandView source)
        {
            if(source == null)
            {
                return;
            }
            this.Caption = source.Caption;
            this.ToolTip = source.ToolTip;
            this.Checkable = source.Checkable;
            this.Checked = source.Checked;
            this.Visible = source.Visible;
            this.IsSeparator = source.IsSeparator;
            this.Command = source.Command;
            this.Priority = source.Priority;
            this.Name = source.Name;
            this.Bucket = source.Bucket;
            // A WPF Image element can have only one parent, so a new Image sharing the same Source
            // lets both views display the icon. A missing icon becomes an empty Image rather than
            // null.
            this.Icon = source.Icon != null ? new Image(){ Source = source.Icon.Source } : new Image();
            this.ShowIcon = source.ShowIcon;
            this.ShowCaption = source.ShowCaption;
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class SollavoCommandViewCollection : SortableObservableCollection<SollavoCommandView>
    {
        /// <summary>
        /// Returns the first view whose Name passes EqualsIgnoreCase against the given name, or
        /// null when none does.
        /// </summary>
        public SollavoCommandView this[string name]
        {
            get
            {
                return this.FirstOrDefault(x => x.Name.EqualsIgnoreCase(name));
            }
        }
    }
}
