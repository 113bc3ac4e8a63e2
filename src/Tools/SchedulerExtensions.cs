/*
 * Runs an action on the given scheduler and blocks the caller until it completes, rethrowing any
 * exception it raises.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;

namespace Mars.Common.Tools
{
    public static class SchedulerExtensions
    {
        public static void ScheduleAndWait(this IScheduler scheduler, Action action)
        {
            Observable.Start(action, scheduler).First();
        }
    }
}
