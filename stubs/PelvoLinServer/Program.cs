// Stand-in for the app's hosted backends: starts the local replacement server on 127.0.0.1.
// Usage: dotnet run --project stubs/PelvoLinServer -- 5080   (or -- --urls http://127.0.0.1:5080)
using System;
using Microsoft.Extensions.Hosting;

int port = 5080;
for (int i = 0; i < args.Length; i++)
{
    string urls = args[i] == "--urls" && i + 1 < args.Length ? args[i + 1] : args[i].StartsWith("--urls=") ? args[i].Substring(7) : null;
    if (urls != null)
    {
        port = new Uri(urls.Split(';')[0].Replace("*", "localhost").Replace("+", "localhost")).Port;
    }
    else if (i == 0 && int.TryParse(args[i], out int p))
    {
        port = p;
    }
}

var app = PelvoLinServer.Server.Start(port);
app.WaitForShutdown();
