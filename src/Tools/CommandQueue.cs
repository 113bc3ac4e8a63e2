using System.Collections.Generic;
using System.Threading;

namespace Mars.Common.Tools
{

    /// <summary>
    /// A synchronized queue of commands
    /// </summary>
    public class CommandQueue<T>  where T : class
    {

        /// <summary>
        /// Gets a command from the queue. If empty, blocks until a new command is posted
        /// </summary>
        /// <returns></returns>
        public T Get()
        {
            // The semaphore count always equals the number of queued items, so passing it
            // guarantees Dequeue finds an element.
            queueCountSem.WaitOne();      // wait on semaphore count
            lock (queueLock)              // access queue exclusively
                return intQueue.Dequeue();
        }

        /// <summary>
        /// Tries to get a command from the queue
        /// </summary>
        /// <returns>Command or null if no command in the queue</returns>
        public T TryGet()
        {
            T cmd;

            // a queue access attempt - if it is successful, treat like a normal command          
            if (queueCountSem.WaitOne(0, false))
            {
                lock (queueLock)
                    cmd = intQueue.Dequeue();
            }
            else
            {
                // otherwise return with default value
                return null;
            }

            return cmd;
        }

        /// <summary>
        /// Puts a command to the queue
        /// </summary>
        public void Put(T cmd)
        {
            lock (queueLock)   // prevent other threads from accessing the queue
            {
                intQueue.Enqueue(cmd);
                // Releasing inside the lock keeps the count from running ahead of the queue
                // contents.
                queueCountSem.Release();
            }
        }

        protected Queue<T> intQueue = new Queue<T>();
        protected object queueLock = new object();
        /// <summary>
        /// Starts at zero so Get blocks until the first Put.
        /// </summary>
        protected Semaphore queueCountSem = new Semaphore(0, int.MaxValue);

    }

}
