/*
 * Switches the process-wide cursor override between the wait cursor and none; a null override
 * restores each element's own cursor. When called from another thread, it marshals the change to
 * the UI dispatcher.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using CyvaTro.Abstract;

namespace CyvaTro.UI.Services
{
    /// <summary>
    /// Sets the application's mouse cursor to the wait cursor and back.
    /// </summary>
    [Export(typeof(ICursor))]
    public class CursorService : ICursor
    {
        public void Wait() => Set(Cursors.Wait);

        public void Arrow() => Set(null);

        private static void Set(Cursor cursor)
        {
            // Falls back to the application dispatcher before DispatcherHelper is initialized; if
            // neither exists, the cursor is set on the calling thread.
            var dispatcher = DispatcherHelper.UIDispatcher ?? Application.Current?.Dispatcher;
            if (dispatcher is null || dispatcher.CheckAccess())
            {
                Mouse.OverrideCursor = cursor;
            }
            else
            {
                dispatcher.Invoke(() => Mouse.OverrideCursor = cursor);
            }
        }
    }
}
