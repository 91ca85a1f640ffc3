using Xunit;

// The TFTP servers the tests start all listen on port 69, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
