using Xunit;

// Mono's Windows Forms is not safe for controls made on several threads at once: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
