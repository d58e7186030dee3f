using Xunit;

// The package's Instance and LicenseManager, UcCache and UpdateSettings.Default are static:
// test classes that use them must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
