using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

/// <summary>Test helper: the player's start as a child process, pointed at a server stand-in, driven by typed commands.</summary>
public sealed class PlayerSession : IDisposable
{
    public readonly GameServer.Server Server;
    public readonly string DataDir;
    readonly Process process;
    readonly bool ownsServer;
    public readonly StringBuilder Log = new StringBuilder();

    public PlayerSession(GameServer.Server server = null, string dataDir = null)
    {
        ownsServer = server == null;
        Server = server ?? new GameServer.Server();
        int port = ownsServer ? Server.Start(0) : Server.Port;
        DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N"));
        ProcessStartInfo info = new ProcessStartInfo("dotnet") {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
            StandardOutputEncoding = Encoding.UTF8
        };
        foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "Player.dll"), "--port", port.ToString(), "--data", DataDir }) info.ArgumentList.Add(a);
        process = Process.Start(info);
        process.ErrorDataReceived += (s, e) => { lock (Log) Log.AppendLine(e.Data); };
        process.BeginErrorReadLine();
    }

    /// <summary>Whether the player's log (standard error) shows the text within a few seconds.</summary>
    public bool Logged(string text)
    {
        for (int i = 0; i < 50; i++) {
            lock (Log) if (Log.ToString().Contains(text)) return true;
            Thread.Sleep(100);
        }
        return false;
    }

    public bool Exited { get { return process.WaitForExit(5000); } }

    /// <summary>Types one command and returns what the player prints for it.</summary>
    public string Send(string command)
    {
        process.StandardInput.WriteLine(command);
        process.StandardInput.Flush();
        StringBuilder sb = new StringBuilder();
        string line;
        while ((line = process.StandardOutput.ReadLine()) != null && line != ".") sb.AppendLine(line);
        return sb.ToString();
    }

    /// <summary>Runs frames until the screen shows the text; fails with the last screen otherwise.</summary>
    public string WaitFor(string text, double seconds = 40)
    {
        Stopwatch watch = Stopwatch.StartNew();
        string screen;
        while (!(screen = Send("show")).Contains(text)) {
            if (watch.Elapsed.TotalSeconds > seconds) Assert.Fail("screen never showed \"" + text + "\":\n" + screen + "\nlog:\n" + Log);
            Send("wait 0.3");
        }
        return screen;
    }

    /// <summary>Waits for the login screen, plays as guest (naming the guest if asked) and returns the lobby screen.</summary>
    public string LoginAsGuest()
    {
        WaitFor("scene: MMainLoginScreen");
        Send("click MMainLoginScreen.touchGuest");
        Stopwatch watch = Stopwatch.StartNew();
        string screen;
        while (!(screen = Send("show")).Contains("scene: ListGameScreen")) {
            if (watch.Elapsed.TotalSeconds > 20) Assert.Fail("guest login never reached the lobby:\n" + screen + "\nlog:\n" + Log);
            if (Send("type InputNameGuest.textNameInput guest" + Random.Shared.Next(100000, 999999)) == "") Send("click InputNameGuest.creatName");
            Send("wait 0.3");
        }
        return screen;
    }

    static readonly System.Collections.Generic.Dictionary<string, string> gameScenes = new System.Collections.Generic.Dictionary<string, string> {
        { "tlmn", "TienLenMienNamScreen" }, { "tldl", "TienLenMienNamDemLaScreen" }, { "tlmb", "TienLenMienBacScreen" }, { "xam", "XamScreen" },
        { "binh", "MauBinhScreen" }, { "phom", "TaLaScreen" }, { "lieng", "LiengScreen" }, { "bacay", "BaCayScreen" },
        { "xocdia", "XocDiaScreen" }, { "baucua", "BauCuaScreen" }
    };

    /// <summary>From the lobby (after LoginAsGuest): picks the game, creates a table at the lowest stake and returns the game scene.</summary>
    public string SitAt(string domain)
    {
        WaitFor("scene: ListGameScreen");
        Send("click ItemGame.TouchPlayGame " + (Array.IndexOf(ListGameScreen.listGame, domain) + 1));
        WaitFor("scene: ManageTableScreen");
        Send("click ManageTableScreen.ShowCreatTablePopup");
        Send("click ManageTableScreen.CreatTable");
        return WaitFor("scene: " + gameScenes[domain]);
    }

    /// <summary>Puts the app in the background for 3 seconds (the first session's) and fails unless the server hears of the pause, then of the resume.</summary>
    public void PauseReachesTheServer()
    {
        GameServer.Session session = Server.Sessions[0];
        System.Threading.Tasks.Task<string> away = System.Threading.Tasks.Task.Run(() => Send("pause 3"));
        for (int i = 0; !session.Paused; i++) {
            Assert.True(i < 25, "the server never heard of the pause");
            Thread.Sleep(100);
        }
        away.Wait();
        for (int i = 0; session.Paused; i++) {
            Assert.True(i < 25, "the server never heard of the resume");
            Thread.Sleep(100);
        }
    }

    public void Dispose()
    {
        try { if (!process.HasExited) { Send("quit"); process.WaitForExit(5000); } } catch (Exception) { }
        if (!process.HasExited) process.Kill();
        if (ownsServer) Server.Stop();
    }
}
