/*
 * Exposes a control's mouse and preview-key events as observable streams of their event arguments.
 * Each subscription attaches its own handler to the named event and detaches it when disposed, and
 * each call returns a new stream.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows.Forms;

namespace Mars.Common.Tools
{
    public static class ControlReactiveHelpers
    {
        public static IObservable<MouseEventArgs> GetMouseMove(this Control control)
        {
            // The event is looked up by name through reflection, so a wrong name fails only at
            // subscription. The Select drops the sender and keeps only the arguments.
            return Observable
                .FromEventPattern<MouseEventArgs>(control, "MouseMove")
                .Select(e => e.EventArgs);
        }

        public static IObservable<MouseEventArgs> GetMouseDown(this Control control)
        {
            return Observable
                .FromEventPattern<MouseEventArgs>(control, "MouseDown")
                .Select(e => e.EventArgs);
        }

        public static IObservable<MouseEventArgs> GetMouseUp(this Control control)
        {
            return Observable
                .FromEventPattern<MouseEventArgs>(control, "MouseUp")
                .Select(e => e.EventArgs);
        }

        public static IObservable<PreviewKeyDownEventArgs> GetPreviewKeyDown(this Control control)
        {
            // PreviewKeyDown is raised before the key is processed, so subscribers see keys such
            // as arrows that a control may otherwise handle itself.
            return Observable
                .FromEventPattern<PreviewKeyDownEventArgs>(control, "PreviewKeyDown")
                .Select(e => e.EventArgs);
        }
    }
}
