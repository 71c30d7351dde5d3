using Xunit;

// Windows Forms under Mono wants one UI thread at a time, and DialogAnswers answers whatever
// dialog is open, so the tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
