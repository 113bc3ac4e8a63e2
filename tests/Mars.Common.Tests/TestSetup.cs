using Xunit;

// The library keeps process-wide state (AppInfo, Settings.Default, log4net, open forms).
[assembly: CollectionBehavior(DisableTestParallelization = true)]
