using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Dial.PlugIns.Standard.Offline.ViewModel;

namespace Dial.PlugIns.Standard.Offline.Model
{
    /// <summary>
    /// The model used for a single button in the <see cref="ViewModel.NavigationFrameViewModel"/>
    /// </summary>
    internal class NavigationFrameModel
    {
        /// <summary>
        /// Gets or sets the corresponding ViewModel
        /// </summary>
        public ViewModelBase ViewModel { get; set; }

        /// <summary>
        /// Gets or sets the name of the button
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the command which should be called on mouse click
        /// </summary>
        public ICommand ClickCommand { get; set; }

        /// <summary>
        /// Gets or sets the color of the button panel
        /// </summary>
        public SolidColorBrush Color { get; set; }

        /// <summary>
        /// Gets or sets the textt color of the button panel
        /// </summary>
        public SolidColorBrush TextColor { get; set; }
        
        /// <summary>
        /// Gets or sets the cursor.
        /// </summary>
        public Cursor Cursor { get; set; }
        
        /// <summary>
        /// Gets or sets the visibility.
        /// </summary>
        public Visibility Visibility { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationFrameModel" /> class.
        /// </summary>
        /// <param name="viewModel">The corresponding viewmodel.</param>
        /// <param name="name">The name of the button.</param>
        /// <param name="clickCommand">The command which should be called on  mouse click.</param>
        public NavigationFrameModel(ViewModelBase viewModel, string name, ICommand clickCommand, Visibility visibility)
        {
            // Color and TextColor are not set here and stay null until the caller assigns them.
            this.ViewModel = viewModel;
            this.Name = name;
            this.ClickCommand = clickCommand;
            this.Visibility = visibility;

            // Only buttons with a command get the hand cursor. Without one, Cursor stays null and
            // WPF uses the inherited cursor, so the button does not look clickable.
            if (clickCommand != null)
            {
                this.Cursor = Cursors.Hand;
            }
        }
    }
}
