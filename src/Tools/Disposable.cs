/*
 * Wraps an action as an IDisposable that runs the action at most once, even when several threads
 * dispose it.
 */
using System;
using System.Threading;

namespace Mars.Common.Tools
{
    public class Disposable : IDisposable
    {
        private readonly Action dispose;
        private int isDisposed = 0;

        public Disposable(Action dispose)
        {
            this.dispose = dispose;
        }

        public void Dispose()
        {
            // Exchange sets the flag and returns its old value atomically, so only the first
            // caller sees 0 and runs the action.
            if (Interlocked.Exchange(ref isDisposed, 1) != 0)
                return;
            dispose.Invoke();
        }
    }
}
