// Settings.Default is process-wide and the tests set DemoMode: they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
