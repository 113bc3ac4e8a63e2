/*
 * Forces garbage collection and then logs the managed heap size and the process memory counters,
 * so the figures reflect memory after cleanup.
 */
using System.Diagnostics;
using Mars.Common.Logging;

namespace Mars.Common.Tools
{
    public static class GCUtils
    {
        /// <summary>
        /// All values are byte counts: the managed heap estimate, read without forcing another
        /// collection, and the private, working set and virtual sizes of the current process.
        /// </summary>
        private static (long managed, long privateMemory, long workingSetMemory, long virtualMemory) GetMemUsage()
        {
            return (
                 managed: System.GC.GetTotalMemory(false),
                 privateMemory: Process.GetCurrentProcess().PrivateMemorySize64,
                 workingSetMemory: Process.GetCurrentProcess().WorkingSet64,
                 virtualMemory: Process.GetCurrentProcess().VirtualMemorySize64);
        }

        public static void CollectAndLogUsage()
        {
            // Run the garbage collector to remove the temporary controls and images immediately.
            System.GC.Collect();
            System.GC.Collect();
            // This blocks until queued finalizers have run, before any counter is read.
            System.GC.WaitForPendingFinalizers();

            (long managed, long privateMemory, long workingSetMemory, long virtualMemory) = GetMemUsage();

            // D12 zero-pads each byte count to twelve digits, so successive log lines stay
            // aligned.
            Log.InfoFormat(
                "MEMORY: Managed: {0:D12} Private:{1:D12} WorkingSet:{2:D12} Virtual:{3:D12}",
                managed, privateMemory, workingSetMemory, virtualMemory);
        }
    }
}
