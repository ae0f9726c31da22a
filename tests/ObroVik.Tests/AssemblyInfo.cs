using Xunit;

// The tests share the registry keys of the add-ins and the windows they open: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
