using Xunit;

// The engine stand-in is one static world per process, as Unity's is: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
