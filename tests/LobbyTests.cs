/*
 * Checks the lobby and table list through PlayerSessions while reading and changing the server's
 * state directly. SessionOf finds a screen's server Session by the player name it shows; Pick
 * opens a game's table list; QuickPlay goes on into a table. Tables.Of maps a Session to its
 * Table, which the tests compare and inspect. Balances changed on an Account reach the client only
 * after Login.SendBalance.
 */
using System;
using System.Linq;
using GameServer;
using tofu.god.serialization;
using Xunit;

/// <summary>Lobby and table list through the start and the server stand-in.</summary>
public class LobbyTests
{
    static Session SessionOf(PlayerSession p, string screen)
    {
        // Sessions is locked while it is searched. Single throws unless exactly one named session
        // matches, and the "\n" requires the whole name.
        lock (p.Server.Sessions) return p.Server.Sessions.Single(s => s.User != null && screen.Contains("txtName: " + s.User.name + "\n"));
    }

    static string Pick(PlayerSession p, string domain)
    {
        // listGame is 0-based and the item argument 1-based; a domain missing from the list gives
        // −1 + 1 = 0.
        p.Send("click ItemGame.TouchPlayGame " + (Array.IndexOf(ListGameScreen.listGame, domain) + 1));
        return p.WaitFor("scene: ManageTableScreen");
    }

    // Quick play at the lowest stake: joins the open table of that game, whose scene it returns.
    static string QuickPlay(PlayerSession p, string domain, string scene)
    {
        Pick(p, domain);
        p.Send("click BetGame.Click");
        p.Send("click ManageTableScreen.ChoiceNormal");
        return p.WaitFor("scene: " + scene);
    }

    [Fact]
    public void LobbyShowsNameAndGoldFromServer()
    {
        using PlayerSession p = new PlayerSession();
        Session s = SessionOf(p, p.LoginAsGuest());
        p.WaitFor("txtGold: 100.000");
        ((Account)s.User).Gold = 123456;
        Login.SendBalance(s);
        p.WaitFor("txtGold: 123.456");
    }

    [Fact]
    public void FirstRunTutorialCloses()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        // The tutorial has three pages; each click succeeds with an empty reply, and a fourth
        // finds no popup.
        for (int page = 0; page < 3; page++) Assert.Equal("", p.Send("click TutorialPopup.TouchNext"));
        Assert.Contains("no active TutorialPopup", p.Send("click TutorialPopup.TouchNext"));
    }

    [Fact]
    public void PickingAGameOpensItsTableListWithChipGemSwitch()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        string screen = Pick(p, "xam");
        Assert.Contains("txtTableType: Sâm Lốc", screen);
        // The list opens on the ¶ stakes starting at 1; selecting moneyType 0 switches to the ©
        // stakes, whose lowest is 10.000.
        Assert.Contains("betLabel: 1¶", screen);
        p.Send("select ManageTableScreen.moneyType 0");
        p.WaitFor("betLabel: 10.000©");
        p.Send("click ManageTableScreen.Quit");
        p.WaitFor("scene: ListGameScreen");
    }

    [Fact]
    public void QuickPlayWithTooLittleGoldShowsItsMessage()
    {
        using PlayerSession p = new PlayerSession();
        Session s = SessionOf(p, p.LoginAsGuest());
        ((Account)s.User).Gold = 500;
        ((Account)s.User).Gem = 0;
        Login.SendBalance(s);
        p.WaitFor("txtGold: 500");
        Pick(p, "tlmn");
        p.Send("click BetGame.Click");
        p.WaitFor("Bạn cần ít nhất 1.000");
        // The refusal must keep the player out of the game scene.
        Assert.DoesNotContain("scene: TienLen", p.Send("show"));
    }

    [Fact]
    public void QuickPlayWithEnoughLoadsTheGameScene()
    {
        using PlayerSession p = new PlayerSession();
        Session s = SessionOf(p, p.LoginAsGuest());
        Pick(p, "xocdia");
        p.Send("click BetGame.Click");
        p.WaitFor("scene: XocDiaScreen");
        // The server must have placed the session at a xocdia table.
        Assert.Equal("xocdia", Tables.Of(s).Domain);
    }

    [Fact]
    public void QuickPlayJoinsAnOpenTableOfThatStake()
    {
        using PlayerSession a = new PlayerSession();
        Session sa = SessionOf(a, a.LoginAsGuest());
        a.SitAt("tlmn");
        using PlayerSession b = new PlayerSession(a.Server);
        Session sb = SessionOf(b, b.LoginAsGuest());
        QuickPlay(b, "tlmn", "TienLenMienNamScreen");
        Table t = Tables.Of(sa);
        Assert.Same(t, Tables.Of(sb));
        // Both sessions sit at the same Table, which counts four occupied seats.
        Assert.Equal(4, t.Players.Count(m => m != null));
    }

    [Fact]
    public void HostLeavingHandsTheTableToTheOtherPlayer()
    {
        using PlayerSession a = new PlayerSession();
        Session sa = SessionOf(a, a.LoginAsGuest());
        a.SitAt("phom");
        using PlayerSession b = new PlayerSession(a.Server);
        Session sb = SessionOf(b, b.LoginAsGuest());
        // b did not create the table, so its screen offers no start button.
        Assert.DoesNotContain("startButton", QuickPlay(b, "phom", "TaLaScreen"));
        Table t = Tables.Of(sa);
        a.Send("click TaLaScreen.Quit");
        a.WaitFor("scene: ManageTableScreen");
        // the new host's screen offers the start
        b.WaitFor("TaLaScreen/startButton/");
        // The host change keeps b at the same Table object.
        Assert.Same(t, Tables.Of(sb));
    }

    [Theory]
    [InlineData("binh")]
    [InlineData("phom")]
    [InlineData("bacay")]
    public void CreatingATableLoadsTheGameScene(string domain)
    {
        using PlayerSession p = new PlayerSession();
        Session s = SessionOf(p, p.LoginAsGuest());
        p.SitAt(domain);
        Table t = Tables.Of(s);
        // A new table opens at the lowest stake, 1, for both minBet and currentMoney.
        Assert.Equal(1, t.Info.minBet);
        Assert.Equal(1, t.Info.currentMoney);
        Assert.Equal(domain, t.Domain);
    }

    [Fact]
    public void AnsweringAnInvitationSeatsThePlayer()
    {
        using PlayerSession a = new PlayerSession();
        Session sa = SessionOf(a, a.LoginAsGuest());
        a.SitAt("tlmn");
        using PlayerSession b = new PlayerSession(a.Server);
        b.LoginAsGuest();
        QuickPlay(b, "tlmn", "TienLenMienNamScreen");
        b.Send("click TienLenBaseScreen.Quit");
        b.WaitFor("scene: ManageTableScreen");
        // the seat left empty invites (the seats taken send nothing)
        for (int i = 1; i <= 4; i++) a.Send("click MatchPlayerGame.QuickInvite " + i);
        // The invitation names the inviter, the game and the table id.
        b.WaitFor(sa.User.name + " mời bạn chơi Tiến Lên Miền Nam, bàn " + Tables.Of(sa).Info.id);
        b.Send("click MoiChoi.Join");
        b.WaitFor("scene: TienLenMienNamScreen");
        b.WaitFor("nameLabel: " + sa.User.name);
    }

    [Fact]
    public void AnEmptiedPhomSeatShowsNoOneAndInvites()
    {
        using PlayerSession a = new PlayerSession();
        Session sa = SessionOf(a, a.LoginAsGuest());
        a.SitAt("phom");
        using PlayerSession b = new PlayerSession(a.Server);
        Session sb = SessionOf(b, b.LoginAsGuest());
        QuickPlay(b, "phom", "TaLaScreen");
        // his balance shows at his seat, not at mine
        sa.Send((int)TofuCMD.CMD_BALANCE_GET, w => w.Write(SerializationUtil.Serialize(new Wire(o => {
            SerializationUtil.WriteInt(o, sb.User.id); SerializationUtil.WriteLong(o, 0); SerializationUtil.WriteInt(o, 77); SerializationUtil.WriteInt(o, 0);
        }))));
        Assert.Contains("player0/cashLabel/cashLabel: ¶^Cfcc530ff100", a.WaitFor("player1/cashLabel/cashLabel: ¶^Cfcc530ff77"));
        b.Send("click TaLaScreen.Quit");
        b.WaitFor("scene: ManageTableScreen");
        for (int i = 1; i <= 4; i++) a.Send("click MatchPlayerGame.QuickInvite " + i);
        b.WaitFor(sa.User.name + " mời bạn chơi Phỏm, bàn " + Tables.Of(sa).Info.id);
        // Once b has left, no part of a's screen may still show his name.
        Assert.DoesNotContain(sb.User.name, a.Send("show"));
    }

    [Fact]
    public void ReconnectWhileSeatedResumesTheTable()
    {
        using PlayerSession p = new PlayerSession();
        Session s = SessionOf(p, p.LoginAsGuest());
        p.SitAt("phom");
        Table t = Tables.Of(s);
        p.Send("click EnergyCount.Reconnect");
        p.Send("click ThongBaoDisConnect.tryAgainConnect");
        p.WaitFor("scene: TaLaScreen");
        // Reconnecting makes a new Session for the same User; it is polled for up to 50 times with
        // 0.1 waits, under the Sessions lock.
        Session back = null;
        for (int i = 0; i < 50 && back == null; i++) {
            p.Send("wait 0.1");
            lock (p.Server.Sessions) back = p.Server.Sessions.FirstOrDefault(x => x != s && x.User == s.User);
        }
        // The new session must resume at the table the old one was seated at.
        Assert.Same(t, Tables.Of(back));
    }

    [Fact]
    public void ANearlyBrokePlayerIsGivenTheChipBonusInTheLobby()
    {
        Server server = new Server();
        server.Start(0);
        // Registers a login account with only 500 Gold, low enough to trigger the lobby bonus.
        server.Accounts["bobby01"] = new Account { id = 78, name = "bobby01", Password = "secret1", Gold = 500, tid = new TID(78, TID.TYPE_PLAYER, "") };
        using PlayerSession p = new PlayerSession(server);
        p.WaitFor("scene: MMainLoginScreen");
        p.Send("click MMainLoginScreen.touchLogin");
        p.WaitFor("scene: MLoginScreen");
        p.Send("type MLoginScreen.inputName bobby01");
        p.Send("type MLoginScreen.inputPass secret1");
        p.Send("click MLoginScreen.touchLogin");
        // Logging in with 500 Gold lands in the lobby with the 20.000 Chip gift message.
        Assert.Contains("scene: ListGameScreen", p.WaitFor("Bạn được tặng 20.000 Chip"));
        // This server was created here, so the test stops it itself.
        server.Stop();
    }

    [Fact]
    public void APlayerWhoBoughtNothingIsOfferedOneMission()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.ShowSpecialOffer");
        // A player who has bought nothing is offered a 10.000 CHIP item.
        Assert.Contains("10.000 ^CffffffffCHIP", p.WaitFor("Ưu đãi đặc biệt dành riêng cho bạn!"));
    }

    [Fact]
    public void TableListOpensTheProfileAndTheShop()
    {
        using PlayerSession p = new PlayerSession();
        Session s = SessionOf(p, p.LoginAsGuest());
        Pick(p, "tlmn");
        p.Send("click ManageTableScreen.ShowUserInfo");
        // The profile opened from the table list shows the server's id for this user.
        p.WaitFor("txtUID/txtUID: ^Cff9102ffID: ^Cffffffff" + s.User.id);
        p.Send("click ManageTableScreen.Payment");
        p.WaitFor("10.000 VND");
    }
}
