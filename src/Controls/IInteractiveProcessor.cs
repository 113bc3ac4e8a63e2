/*
 * Declares a contract for handlers that take mouse down, move and up events and can request cursor
 * changes.
 */
using System;
using System.Windows.Forms;

namespace Mars.Common.Controls
{
    public interface IInteractiveProcessor
    {
        void OnMouseDown(MouseEventArgs e);
        void OnMouseMove(MouseEventArgs e);
        void OnMouseUp(MouseEventArgs e);

        event Action<Cursor> SetCursor;
    }
}
