using Xunit;

// Several jobs read process-wide state (the SplitTests facade, the update information), so the
// test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
