namespace Sollavo.iFirm.Client.Wpf
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows;

    using Sollavo.iFirm.Client.External.Sollavo.UI.Wpf.UI;

    /// <summary>
    /// The browser dialog.
    /// </summary>
    internal partial class BrowserWindow : StandardDialog
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BrowserWindow" /> class.
        /// </summary>
        public BrowserWindow()
        {
            // Loads the XAML, which creates the Frame that hosts the page.
            this.InitializeComponent();
        }
    }

    /// <summary>
    /// The browser window view model.
    /// </summary>
    public class BrowserWindowViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The error display backing value.
        /// </summary>
        private bool _displayErrorMessage;

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowserWindowViewModel" /> class.
        /// </summary>
        /// <param name="displaySettings">
        /// The display settings.
        /// </param>
        public BrowserWindowViewModel(DisplaySettings displaySettings)
        {
            // Assigned only here, since the property has no setter.
            this.DisplaySettings = displaySettings;
            this._displayErrorMessage = false;
        }

        /// <summary>
        /// Gets the display settings.
        /// </summary>
        public DisplaySettings DisplaySettings { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the error message is displayed.
        /// </summary>
        public bool DisplayErrorMessage
        {
            get
            {
                return this._displayErrorMessage;
            }
            set
            {
                // Skipping unchanged values keeps a no-op set from raising PropertyChanged.
                if (value == this._displayErrorMessage) return;
                this._displayErrorMessage = value;
                // CallerMemberName supplies "DisplayErrorMessage" as the property name here.
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // With no subscribers nothing is raised. The handler is read once, so an unsubscribe
            // between the check and the call cannot lead to a null call.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
