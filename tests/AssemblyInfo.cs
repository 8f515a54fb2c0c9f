using Xunit;

// The game keeps its state in statics and MonoGame runs one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
