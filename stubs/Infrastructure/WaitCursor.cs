// Stand-in for the plug-in components' wait cursor helper (Dial.PlugInComponents.Model.WaitCursor).
using System;
using System.Windows.Input;

namespace Dial.PlugInComponents.Model
{
    /// <summary>
    /// Shows the WPF wait cursor while the object lives and restores the previous cursor on Dispose.
    /// Must be created and disposed on the UI thread.
    /// </summary>
    public class WaitCursor : IDisposable
    {
        private readonly Cursor _previousCursor;

        public WaitCursor()
        {
            _previousCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = _previousCursor;
        }
    }
}
