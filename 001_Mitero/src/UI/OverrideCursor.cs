using System;
using System.Windows.Input;

namespace Mitero.UI
{
    /// <summary>
    /// Shows a cursor over the whole application while it is alive:
    /// using (new OverrideCursor(Cursors.Wait)) { ... }. Disposing puts back the cursor it replaced.
    /// </summary>
    public sealed class OverrideCursor : IDisposable
    {
        private readonly Cursor previousCursor;

        public OverrideCursor(Cursor cursor)
        {
            previousCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = cursor;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = previousCursor;
        }
    }
}
