// Stand-in for ModernHttpClient: the platform HTTP handler is the plain .NET one here.
using System.Net.Http;

namespace ModernHttpClient
{
    public class NativeMessageHandler : HttpClientHandler
    {
    }
}
