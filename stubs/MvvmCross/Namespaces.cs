// Stand-in for MvvmCross namespaces that the app only names in `using` or xmlns lines; each needs one type to exist.
namespace MvvmCross.Base
{
    internal static class NamespaceMarker
    {
    }
}

namespace MvvmCross.Binding.Extensions
{
    internal static class NamespaceMarker
    {
    }
}

namespace MvvmCross.Plugin.Messenger
{
    internal static class NamespaceMarker
    {
    }
}

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    internal static class NamespaceMarker
    {
    }
}
