using Xunit;

// The game keeps process-wide state in static singletons, so test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
