using Xunit;

// The engine stand-in and the game's scripts keep static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
