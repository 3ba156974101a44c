// The engine stand-in keeps one scene and one frame loop per process, as Unity does: tests that use it run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
