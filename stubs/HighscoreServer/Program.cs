// Stand-in for the game's highscore server: a small HTTP server on loopback that keeps the scores
// in memory. Not the real server; see README.md.
//   GET <base>scores                   every score as name,score joined by '|', best first
//   GET <base>update?name=..&score=..  stores one score
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

// Starts a score server on the first argument's prefix or a localhost default, then waits forever;
// a background loop answers requests one at a time, reading or adding scores under a lock.
var server = new ScoreServer(args.Length > 0 ? args[0] : "http://localhost:5080/");
Console.WriteLine("Highscore server stand-in on " + server.Prefix + " (Ctrl+C stops it)");
await Task.Delay(Timeout.Infinite);

public sealed class ScoreServer
{
    readonly HttpListener listener = new HttpListener();
    readonly List<(string name, int score)> scores = new List<(string name, int score)>();

    public string Prefix { get; }

    public ScoreServer(string prefix)
    {
        Prefix = prefix;
        listener.Prefixes.Add(prefix);
        listener.Start();
        Task.Run(Serve);
    }

    public void Stop() => listener.Close();

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception) when (!listener.IsListening)
            {
                return;
            }
            Answer(context);
        }
    }

    void Answer(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath, body = "";
        var query = context.Request.QueryString;
        lock (scores)
        {
            if (path.EndsWith("/scores"))
                body = string.Join("|", scores.OrderByDescending(s => s.score).Select(s => s.name + "," + s.score));
            else if (path.EndsWith("/update") && int.TryParse(query["score"], out int score))
                scores.Add((query["name"] ?? "", score));
            else
                context.Response.StatusCode = 400;
        }
        var bytes = Encoding.UTF8.GetBytes(body);
        context.Response.OutputStream.Write(bytes);
        context.Response.Close();
    }
}
