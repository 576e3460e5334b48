using System.IO;
using System.Threading;
using Xunit;

// Start-up jobs through the player's start and the server stand-in.
public class StartupTests
{
    /// <summary>
    /// Reads a text file that the player wrote into this session's own data directory.
    /// </summary>
    static string File(PlayerSession p, string name) { return System.IO.File.ReadAllText(Path.Combine(p.DataDir, name)); }

    [Fact]
    public void StartConnectsKeepsTheKeyAndSetupConfigThenShowsTheLoginScreenWithTheHotline()
    {
        using PlayerSession p = new PlayerSession();
        p.WaitFor("scene: MMainLoginScreen");
        // The stored key file must be exactly 6 bytes long.
        Assert.Equal(6, System.IO.File.ReadAllBytes(Path.Combine(p.DataDir, "doBietLaGi.bytes")).Length);
        Assert.Contains("hotLine$19001234", File(p, "setupconfig.bytes"));
        p.Send("click MMainLoginScreen.touchLogin");
        p.WaitFor("scene: MLoginScreen");
        p.Send("click MLoginScreen.touchContact");
        // The contact button is expected to log a tel: link to the hotline that was saved in the
        // setup config.
        Assert.True(p.Logged("tel:19001234"), p.Log.ToString());
    }

    [Fact]
    public void NewerVersionOffersTheUpdateAndAForcedOneCanOnlyQuit()
    {
        // Version 215 is set above the player's own version, so an optional update is offered, and
        // its cancel button leads on to login.
        GameServer.Server server = new GameServer.Server { Version = 215 };
        server.Start(0);
        try {
            using (PlayerSession p = new PlayerSession(server)) {
                Assert.Contains("Để sau", p.WaitFor("Đã có phiên bản mới"));
                p.Send("click MSplash.buttonCancelUpdateVersion");
                p.WaitFor("scene: MMainLoginScreen");
            }
            // The same server is switched to a forced update, and a second player is started. Its
            // cancel button now quits, and Exited waits up to 5 seconds for that.
            server.ForceUpdate = true;
            using (PlayerSession p = new PlayerSession(server)) {
                Assert.Contains("Thoát", p.WaitFor("Đã có phiên bản mới"));
                p.Send("click MSplash.buttonCancelUpdateVersion");
                Assert.True(p.Exited);
            }
        } finally {
            server.Stop();
        }
    }

    [Fact]
    public void MaintenanceShowsItsNoticeAndExitQuits()
    {
        GameServer.Server server = new GameServer.Server { Maintenance = true };
        server.Start(0);
        try {
            using PlayerSession p = new PlayerSession(server);
            p.WaitFor("Máy chủ đang bảo trì");
            p.Send("click MSplash.showExitGame");
            p.Send("click MSplash.exitGameQuit");
            Assert.True(p.Exited);
        } finally {
            server.Stop();
        }
    }

    [Fact]
    public void LostConnectionShowsTheNoticeAndTryAgainReconnects()
    {
        GameServer.Server server = new GameServer.Server();
        // The port is kept so the replacement server can listen where the player reconnects.
        int port = server.Start(0);
        using PlayerSession p = new PlayerSession(server);
        p.WaitFor("scene: MMainLoginScreen");
        server.Stop();
        GameServer.Server again = new GameServer.Server();
        again.Start(port);
        try {
            // A command printing "error" means the button is not on screen yet. Up to 60 tries,
            // half a second apart, are allowed.
            for (int i = 0; p.Send("click ThongBaoDisConnect.tryAgainConnect").StartsWith("error"); i++) {
                Assert.True(i < 60, "the lost-connection notice never showed");
                p.Send("wait 0.5");
            }
            // The retry only counts once the new server has a session, and then the login screen
            // must return.
            for (int i = 0; again.Sessions.Count == 0; i++) {
                Assert.True(i < 60, "the player never connected again");
                p.Send("wait 0.3");
            }
            p.WaitFor("scene: MMainLoginScreen");
        } finally {
            again.Stop();
        }
    }

    [Fact]
    public void ServerErrorsShowTheirNoticeAndLogOutReturnsToTheStart()
    {
        using PlayerSession p = new PlayerSession();
        p.WaitFor("scene: MMainLoginScreen");
        // Error code 0 is a plain notice. Code 19 adds a logout button that returns to the start.
        p.Server.Sessions[0].SendError(0, "Thông báo thử");
        p.WaitFor("Thông báo thử");
        p.Server.Sessions[0].SendError(19, "Tài khoản đăng nhập nơi khác");
        Assert.Contains("Đăng xuất", p.WaitFor("Tài khoản đăng nhập nơi khác"));
        p.Send("click ThongBao.logout");
        p.WaitFor("scene: MMainLoginScreen");
        // After logging out, the stored session id file must hold "0".
        Assert.Equal("0", File(p, "lastHeroSessionId.bytes"));
    }

    [Fact]
    public void ASecondLoginOfTheAccountOffersTheFirstClientLogOutOrExit()
    {
        GameServer.Server server = new GameServer.Server();
        server.Start(0);
        server.Accounts["alice01"] = new GameServer.Account { id = 77, name = "alice01", Password = "secret1", tid = new TID(77, TID.TYPE_PLAYER, "") };
        using PlayerSession first = new PlayerSession(server), second = new PlayerSession(server);
        foreach (PlayerSession p in new[] { first, second }) {
            p.WaitFor("scene: MMainLoginScreen");
            p.Send("click MMainLoginScreen.touchLogin");
            p.WaitFor("scene: MLoginScreen");
            p.Send("type MLoginScreen.inputName alice01");
            p.Send("type MLoginScreen.inputPass secret1");
            p.Send("click MLoginScreen.touchLogin");
            p.WaitFor("scene: ListGameScreen");
        }
        // When the second client logs into the same account, only the first one is told, and its
        // Exit button closes it.
        Assert.Contains("Đăng xuất", first.WaitFor("vừa đăng nhập trên máy khác"));
        first.Send("click ThongBao.Exit");
        Assert.True(first.Exited);
        server.Stop();
    }

    [Fact]
    public void AForcedUpdateReachesALoggedInClient()
    {
        GameServer.Server server = new GameServer.Server { ForceUpdate = true };
        server.Start(0);
        using PlayerSession p = new PlayerSession(server);
        p.LoginAsGuest();
        // The forced update reaches a client already sitting in the lobby, and gotoUpdate logs the
        // update link.
        Assert.Contains("scene: ListGameScreen", p.WaitFor("Đã có phiên bản mới"));
        p.Send("click ForceUpdateVersion.gotoUpdate");
        Assert.True(p.Logged("https://example.com/update"), p.Log.ToString());
        server.Stop();
    }

    [Fact]
    public void PauseAndResumeReachTheServer()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.PauseReachesTheServer();
    }

    [Fact]
    public void ANewAccountIsAskedForItsDevice()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        GameServer.Account account = (GameServer.Account)p.Server.Sessions[0].User;
        // The device reply arrives after login without any screen change, so the account is polled
        // for up to about five seconds.
        for (int i = 0; account.Device == null; i++) {
            Assert.True(i < 50, "the device never came");
            Thread.Sleep(100);
        }
        Assert.Equal(System.Environment.MachineName, account.Device[1]);
    }

    [Fact]
    public void ThreeUnansweredPingsShowTheLostConnectionNotice()
    {
        GameServer.Server server = new GameServer.Server();
        server.Start(0);
        try {
            using PlayerSession p = new PlayerSession(server);
            p.LoginAsGuest();
            // Replacing the ping handler with an empty one leaves every ping unanswered.
            server.On((int)TofuCMD.CMD_PING, (s, q) => { });
            // a ping every three seconds: the third unanswered one is more than eight seconds away
            p.Send("wait 8");
            // Right after the wait the notice must not be up yet; the loop then gives it up to 15
            // more seconds.
            Assert.StartsWith("error", p.Send("click ThongBaoDisConnect.showInfoMain"));
            for (int i = 0; p.Send("click ThongBaoDisConnect.showInfoMain").StartsWith("error"); i++) {
                Assert.True(i < 30, "the lost-connection notice never showed");
                p.Send("wait 0.5");
            }
        } finally {
            server.Stop();
        }
    }
}
