/*
 * Collects disposables and later disposes all of them together, the most recently added first.
 */
using System;
using System.Collections.Generic;

namespace Mars.Common.Tools
{
    public class AggregatedDisposable : IDisposable
    {
        private readonly Stack<IDisposable> disposables = new Stack<IDisposable>();

        public void Add(IDisposable disposable)
        {
            disposables.Push(disposable);
        }

        public void Dispose()
        {
            // ToArray on a Stack returns items in pop order, so the last one added is disposed
            // first.
            IDisposable[] disposables = this.disposables.ToArray();
            foreach (var disposable in disposables)
            {
                disposable.Dispose();
            }
        }
    }
}
