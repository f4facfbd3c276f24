// Each test assembly runs its test classes one after another: Mono (seen on arm64) can crash with SIGSEGV when test
// classes start side by side and load their first classes at the same time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
