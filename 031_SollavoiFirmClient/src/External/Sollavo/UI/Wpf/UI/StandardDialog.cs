/*
 * Builds a WPF dialog window whose view model is also its DataContext and records which option the
 * user picked. Clicks from buttons inside bubble to one handler that stores the button's Tag in
 * SelectedOption, sets DialogResult when shown modally and closes; closing without a pick falls
 * back to the Tag of a cancel button among PrimaryButtons. The hiding Owner property ignores
 * windows not listed in Application.Current.Windows, and the view-model-only constructor then
 * chooses the active main window as owner, or none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;

using Sollavo.Runtime.Core;

namespace Sollavo.iFirm.Client.External.Sollavo.UI.Wpf.UI
{
    /// <summary>
    /// Provides optional settings to SOLLAVO standard dialog boxes.
    /// </summary>
    /// <remarks>
    /// http://stackoverflow.com/questions/1077385/setparent-cross-process-modal-dialog-in-wpf
    /// </remarks>
    internal class StandardDialog : Window
    {
        public static readonly DependencyProperty ContentIconProperty =
            DependencyProperty.Register("ContentIcon", typeof(FrameworkElement), typeof(StandardDialog), new UIPropertyMetadata(null));

        /// <summary>
        /// The constructor gives each window its own list; the metadata default stays null because
        /// a list placed there would be shared by every instance.
        /// </summary>
        public static readonly DependencyProperty PrimaryButtonsProperty =
            DependencyProperty.Register("PrimaryButtons", typeof(List<ButtonBase>), typeof(StandardDialog), new UIPropertyMetadata(null));

        public static readonly DependencyProperty SecondaryButtonsProperty =
            DependencyProperty.Register("SecondaryButtons", typeof(List<ButtonBase>), typeof(StandardDialog), new UIPropertyMetadata(null));

        static StandardDialog()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(StandardDialog), new FrameworkPropertyMetadata(typeof(StandardDialog)));
            BackgroundProperty.OverrideMetadata(
                typeof(StandardDialog), new FrameworkPropertyMetadata(SystemColors.WindowBrush));
            BorderBrushProperty.OverrideMetadata(
                typeof(StandardDialog), new FrameworkPropertyMetadata(SystemColors.ControlLightBrush));
            ResizeModeProperty.OverrideMetadata(
                typeof(StandardDialog), new FrameworkPropertyMetadata(ResizeMode.NoResize));
            ShowInTaskbarProperty.OverrideMetadata(
                typeof(StandardDialog), new FrameworkPropertyMetadata(false));
        }

        public StandardDialog()
            : this(new StandardDialogViewModel())
        {
        }

        public StandardDialog(IStandardDialogViewModel viewModel, Window owner)
        {
            // This is defensive against a logic bug only observed in an extreme corner case with a custom winform chrome for an openfileDialog
            try
            {
                // Owner is only set when the given window is loaded, and it goes through the
                // hiding Owner setter; any exception from that assignment leaves the dialog
                // unowned.
                if (owner != null && owner.IsLoaded)
                    Owner = owner;
            }
            catch (Exception)
            {
                Owner = null;
            }

            this.ViewModel = viewModel;
            this.DataContext = viewModel;

            this.PrimaryButtons = new List<ButtonBase>();
            this.SecondaryButtons = new List<ButtonBase>();
            // Registered on the window so Click events bubbling up from any ButtonBase inside it,
            // the primary and secondary buttons included, reach one handler.
            this.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(button_Click));
            this.Closed += HandleClosed;
           WindowStyle =  WindowStyle.ToolWindow ;

          // This is a static setting, so it affects every HwndSource created afterwards, not only
          // this dialog.
          HwndSource.DefaultAcquireHwndFocusInMenuMode = false;
          // This local value overrides the false default from the static constructor, so the
          // dialog does show in the taskbar.
          ShowInTaskbar = true;

            Loaded += (s, e) =>
            {
                if (Owner == null)
                    return;
                if (Icon == null)
                    Icon = Owner.Icon;
            };
        }

        /// <summary>
        /// Runs after the chained constructor, so its choice replaces any owner set there: the main
        /// window when it is a different, active window reachable from this thread, otherwise no
        /// owner.
        /// </summary>
        public StandardDialog(IStandardDialogViewModel viewModel)
            : this(viewModel, null)
        {
            // Prefer using the active window for our owner.
            // If the current thread is not attached to an active window, prefer no owner.
            if (  CheckAccess() && Application.Current != null && Application.Current.CheckAccess() && Application.Current.MainWindow != this && Application.Current.MainWindow.IsActive)
                Owner = Application.Current.MainWindow;
            else
                Owner = null;
        }

        public IStandardDialogViewModel ViewModel { get; private set; }

        /// <summary>
        /// Only plain Buttons without a Command count, and their Tag becomes the chosen option.
        /// DialogResult is set only while the thread is modal, to false for a cancel button and
        /// true otherwise; an InvalidOperationException from that setter is ignored before closing.
        /// </summary>
        protected virtual void button_Click(object sender, RoutedEventArgs e)
        {
            Button clickedButton = e.OriginalSource as Button;
            if (clickedButton == null)
                return;
            if (clickedButton.Command != null)
                return;

            ViewModel.SelectedOption = clickedButton.Tag;

            try
            {
                if (System.Windows.Interop.ComponentDispatcher.IsThreadModal)
                    DialogResult = !clickedButton.IsCancel;
            }
            catch (InvalidOperationException)
            {
            }
            this.Close();
        }

        /// <summary>
        /// Runs on every close, but acts only when no option was recorded: it takes the Tag of the
        /// first cancel Button in PrimaryButtons, so closing without a click reads as cancel.
        /// SecondaryButtons are not searched, and with no cancel button SelectedOption stays null.
        /// </summary>
        private void HandleClosed(object sender, EventArgs e)
        {
            if (ViewModel.SelectedOption != null)
                return;
            Button cancel = (this.PrimaryButtons.Where(b => b is Button && (b as Button).IsCancel).FirstOrDefault() as Button);
            if (cancel != null)
                ViewModel.SelectedOption = cancel.Tag;
        }

        /// <summary>For winforms, it depends on there being a current WindowStation to provide a decoration.</summary>
        /// <remarks>
        /// If there is no interactive WinStation then we should prefer no owner. Starting in .NET 4.5 such a configuration results in an invalidOperationException.
        /// </remarks>
        public new Window Owner
        {
            get
            {
                return base.Owner;
            }
            // A non-null window that is missing from the application's window list is silently
            // ignored and the previous owner kept; null always clears the owner.
            set
            {
                if (value != null)
                {
                    if (!IsWindowLoaded(Application.Current, value))
                        return;
                }
                base.Owner = value;
            }
        }

        private static bool IsWindowLoaded(Application currentApp, Window window)
        {
            return window != null && currentApp.Windows.OfType<Window>().Contains(window);
        }

        public FrameworkElement ContentIcon
        {
            get { return (FrameworkElement)GetValue(ContentIconProperty); }
            set { SetValue(ContentIconProperty, value); }
        }

        public List<ButtonBase> PrimaryButtons
        {
            get { return (List<ButtonBase>)GetValue(PrimaryButtonsProperty); }
            set { SetValue(PrimaryButtonsProperty, value); }
        }

        public List<ButtonBase> SecondaryButtons
        {
            get { return (List<ButtonBase>)GetValue(SecondaryButtonsProperty); }
            set { SetValue(SecondaryButtonsProperty, value); }
        }
    }
}
