using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dial.PlugIns.Standard.Offline.Properties;

namespace Dial.PlugIns.Standard.Offline.View
{
    /// <summary>
    ///     The main window, the view of the MainContentViewModel. Its size and state are kept in the user settings.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (Settings.Default.WindowWidth > 0 && Settings.Default.WindowHeight > 0)
            {
                Width = Settings.Default.WindowWidth;
                Height = Settings.Default.WindowHeight;
            }

            if (Enum.TryParse(Settings.Default.WindowState, out WindowState windowState) && windowState != WindowState.Minimized)
            {
                WindowState = windowState;
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            Settings.Default.WindowWidth = RestoreBounds.Width;
            Settings.Default.WindowHeight = RestoreBounds.Height;
            Settings.Default.WindowState = WindowState.ToString();
            Settings.Default.Save();
        }

        /// <summary>
        /// Runs the command in the selector's Tag with the selected item.
        /// </summary>
        private void Selector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selector = (ComboBox)sender;
            (selector.Tag as ICommand)?.Execute(selector.SelectedItem);
        }
    }
}
