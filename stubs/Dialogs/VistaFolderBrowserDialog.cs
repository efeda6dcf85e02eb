// Stand-in for Ookii.Dialogs.Wpf's folder browser dialog (Ookii.Dialogs.Wpf.VistaFolderBrowserDialog),
// built on the Windows Forms FolderBrowserDialog.
using System.IO;

namespace Ookii.Dialogs.Wpf
{
    public class VistaFolderBrowserDialog
    {
        /// <summary>The folder shown first, and after OK the chosen folder.</summary>
        public string SelectedPath { get; set; }

        public string Description { get; set; }

        /// <summary>True when the user chose a folder, false when the dialog was cancelled.</summary>
        public bool? ShowDialog()
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog { Description = Description ?? "", ShowNewFolderButton = true })
            {
                if (!string.IsNullOrEmpty(SelectedPath) && Directory.Exists(SelectedPath))
                {
                    dialog.SelectedPath = SelectedPath;
                }

                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return false;
                }

                SelectedPath = dialog.SelectedPath;
                return true;
            }
        }
    }
}
