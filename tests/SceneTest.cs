using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on the example's scene, built afresh with its own data folder and
/// its own highscore server on a free loopback port; the log is kept.</summary>
public abstract class SceneTest : IDisposable
{
    protected readonly ScoreServer server;
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string dataPath = Directory.CreateTempSubdirectory().FullName;

    protected SceneTest()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = new ScoreServer("http://localhost:" + port + "/");
        Environment.SetEnvironmentVariable("HIGHSCORE_SERVER", server.Prefix);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        Console.SetOut(log);
        Scene.Build();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        server.Stop();
        Directory.Delete(dataPath, true);
    }

    protected static GameObject Find(string name) => Scene.Find(name);

    protected static T Get<T>(string name) => Scene.Find(name).GetComponent<T>();

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines)
            Scene.Do(line);
    }
}
