using Xunit;

// Xamarin.Forms and the app keep state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
