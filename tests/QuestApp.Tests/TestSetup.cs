using Xunit;

// The engine stand-in is process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
