/*
 * Runs a separate server process on a free loopback port and routes every HttpClient request
 * through it as a proxy, so requests the game sends to any host end up there and are printed.
 * Tests then wait on those printed lines with Saw. One Server is shared by the whole class, while
 * the test constructor runs for each test and resets the proxy and the prefs file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Xunit;

/// <summary>The web server stand-in, started on loopback for these tests; it prints each request it takes.</summary>
public sealed class Server : IDisposable
{
    /// <summary>
    /// FreePort binds port 0 so the system picks an unused port, then releases it for the server to
    /// claim.
    /// </summary>
    public readonly string Url = "http://127.0.0.1:" + FreePort();
    readonly List<string> lines = new List<string>();
    readonly Process process;

    public Server()
    {
        process = Process.Start(new ProcessStartInfo("dotnet", "Server.dll --urls " + Url) { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true });
        // Output arrives on another thread, so the list is locked on both writes and reads; a null
        // line at end of stream is kept as empty.
        process.OutputDataReceived += (_, e) => { lock (lines) lines.Add(e.Data ?? ""); };
        process.BeginOutputReadLine();
        // The constructor blocks until the server reports it is listening, and fails after 10 s
        // otherwise.
        Assert.True(Saw("Now listening on"));
    }

    public static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public int Count(string text)
    {
        // Counts cover every request since the server started, including those from earlier tests
        // in the class.
        lock (lines) return lines.Count(l => l.Contains(text));
    }

    // Waits up to 10 s for that many printed lines holding the text.
    public bool Saw(string text, int count = 1)
    {
        for (int i = 0; i < 100 && Count(text) < count; i++) Thread.Sleep(100);
        return Count(text) >= count;
    }

    public void Dispose() => process.Kill();
}

public class OnlineTests : IClassFixture<Server>
{
    readonly Server server;

    public OnlineTests(Server server)
    {
        this.server = server;
        // DefaultProxy is static, so it must be reset here before each test.
        HttpClient.DefaultProxy = new WebProxy(server.Url);
        File.WriteAllLines("PlayerPrefs.txt", new[] { "GlobalUrl=http://game.example/" });
    }

    [Fact]
    public void SendScoreReachesTheServerWithItsHashAndLoadScoreShowsTheList()
    {
        Scenes.Online();
        // Two scores are sent, and LOAD SCORE lists the later 7000 above 5000.
        string output = Game.Play(new[] { "type 10 70 5000", "click SEND SCORE", "wait 0.1", "type 10 70 7000", "click SEND SCORE", "wait 0.1", "click LOAD SCORE", "wait 0.1" });
        // md5 of "150001SECRET_KEY": user, score, difficulty and the key, one after another.
        Assert.True(server.Saw("GET www.scores.example/addscore.php?user_id=1&score=5000&difficulty_id=1&hash=c3cc60862b6bdbe64901da34d5f492cf"));
        Assert.Contains("GUIText Online: Loading Scores\nGUIText Online: 1 7000 1\n1 5000 1\n", output);
    }

    [Fact]
    public void SessionGetsAnIdAtStartAndClickSendsItsResults()
    {
        Scenes.Online();
        string output = Game.Play(new[] { "wait 1.1", "click Click", "wait 0.1" });
        // The id printed at start must be the one the results request carries, along with the
        // fixed values the click sends.
        int id = Startsession.current_sessionid;
        Assert.Contains("Id di sessione " + id + "\n", output);
        Assert.True(server.Saw($"GET game.example/add_session_results.php?id={id}&isLevelComplete=1&score=98&max_speed=34&run_distance=54&gold=10&dots=20&session_end_local="));
        Assert.DoesNotContain("error", output);
    }

    [Fact]
    public void PushSessionSendsTheWholeSession()
    {
        SessionPusher pusher = Scenes.Online()["Online"].GetComponent<SessionPusher>();
        IEnumerable<string> Steps()
        {
            pusher.PushSession(new DateTime(2026, 12, 13, 9, 30, 0), "Card 1", 30, 1, 0, 7, 2, 3, 1, 1, 1, 4321, 88, 1200, 4, 12, new DateTime(2026, 12, 13, 9, 35, 0));
            yield return "wait 0.1";
        }
        Game.Play(Steps());
        // The two DateTime values are sent as strings with slashes, spaces and colons
        // percent-encoded, as is the space in the device name.
        Assert.True(server.Saw("GET game.example/push_session.php?session_start_local=2026%2F12%2F13%2009%3A30%3A00&GraphicDeviceName=Card%201&GraphicShadersLevel=30&isHighQuality=1&isPure=0&user_id=7&control_id=2&level_id=3&difficulty_id=1&isHandsOn=1&isLevelComplete=1&score=4321&max_speed=88&run_distance=1200&gold=4&dots=12&session_end_local=2026%2F12%2F13%2009%3A35%3A00&hash=99adde9b03798c4633c7c9c2d5378120"));
    }

    [Fact]
    public void TwitterSendPostsTheStatus()
    {
        Scenes.Online();
        Assert.Contains("Twitter posting done", Game.Play(new[] { "click Twitter Send", "wait 0.1" }));
        Assert.True(server.Saw("POST twitter.com/statuses/update.json status=Testing twitter high score for #"));
    }

    [Fact]
    public void WithoutAServerEachRequestPrintsItsError()
    {
        // Nothing listens on this fresh port, so every request fails; the next test's constructor
        // puts the working proxy back.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + Server.FreePort());
        Scenes.Online();
        string output = Game.Play(new[] { "click SEND SCORE", "wait 0.1", "click LOAD SCORE", "wait 0.1", "click Twitter Send", "wait 0.1" });
        // initSession and postScore print the same words.
        Assert.Equal(3, output.Split("There was an error posting the high score: ").Length);
        Assert.Contains("There was an error getting the session ID: ", output);
        Assert.Contains("There was an error getting the high score: ", output);
        Assert.Contains("Twitter posting error", output);
    }

    [Fact]
    public void AnEmptyIdAnswerMakesStartsessionAskAgain()
    {
        Startsession session = Scenes.Online()["Online"].GetComponent<Startsession>();
        string ask = "get_session_id.php?user_id=42&session_start_local=never";
        IEnumerable<string> Steps()
        {
            // No session exists yet for this user and start value, so the first answer is empty.
            session.getSessionID_Retry(42, "never");
            yield return "wait 0.5";
            // It waits a second before asking again.
            Assert.True(server.Saw(ask));
            // A single request after 0.5 s shows no retry has happened yet, and the query is
            // unique to this test, so earlier requests don't count.
            Assert.Equal(1, server.Count(ask));
            // Registering the session with the server directly lets the retry one second later
            // receive a real id.
            new HttpClient().GetStringAsync(server.Url + "/addsession.php?user_id=42&session_start_local=never").Wait();
            yield return "wait 1";
        }
        string output = Game.Play(Steps());
        // The same request fetches the id the retry should have printed.
        string id = new HttpClient().GetStringAsync(server.Url + "/" + ask).Result;
        Assert.Contains("Id di sessione " + id + "\n", output);
    }
}
