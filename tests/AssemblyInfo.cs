// The Unity stand-in keeps one global world (objects, time, input, prefs), as Unity does: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
