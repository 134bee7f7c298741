// Stand-in for Android.Runtime.ResourceIdManager: the generated Resource classes call it; there are no Android resource ids here.
namespace Android.Runtime { static class ResourceIdManager { public static void UpdateIdValues() { } } }
