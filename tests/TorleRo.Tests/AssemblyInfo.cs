using Xunit;

// Mono's Windows Forms drives one display for the whole process: test classes that make forms and
// dialogs run one after another, not side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
