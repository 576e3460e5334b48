using System;
using System.Linq;
using GameServer;
using tofu.god.serialization;
using Xunit;

/// <summary>Lobby and table list (issue 6): jobs C1-C5, D1-D6 through the start and the server stand-in.</summary>
public class LobbyTests
{
    static Session SessionOf(PlayerSession p, string screen)
    {
        lock (p.Server.Sessions) return p.Server.Sessions.Single(s => s.User != null && screen.Contains("txtName: " + s.User.name + "\n"));
    }

    static string Pick(PlayerSession p, string domain)
    {
        p.Send("click ItemGame.TouchPlayGame " + (Array.IndexOf(ListGameScreen.listGame, domain) + 1));
        return p.WaitFor("scene: ManageTableScreen");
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
        Pick(b, "tlmn");
        b.Send("click BetGame.Click");
        b.Send("click ManageTableScreen.ChoiceNormal");
        b.WaitFor("scene: TienLenMienNamScreen");
        Table t = Tables.Of(sa);
        Assert.Same(t, Tables.Of(sb));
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
        Pick(b, "phom");
        b.Send("click BetGame.Click");
        b.Send("click ManageTableScreen.ChoiceNormal");
        b.WaitFor("scene: TaLaScreen");
        Table t = Tables.Of(sa);
        Assert.Same(sa, t.Sessions[t.Host]);
        a.Send("click TaLaScreen.Quit");
        a.WaitFor("scene: ManageTableScreen");
        Assert.Same(sb, t.Sessions[t.Host]);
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
        Assert.Equal(1, t.Info.minBet);
        Assert.Equal(1, t.Info.currentMoney);
        Assert.Equal(domain, t.Domain);
    }

    [Fact]
    public void LeavingReturnsToTheTableList()
    {
        using PlayerSession p = new PlayerSession();
        Session s = SessionOf(p, p.LoginAsGuest());
        p.SitAt("phom");
        p.Send("click TaLaScreen.Quit");
        p.WaitFor("scene: ManageTableScreen");
        Assert.Null(Tables.Of(s));
    }

    [Fact]
    public void AnsweringAnInvitationSeatsThePlayer()
    {
        using PlayerSession a = new PlayerSession();
        Session sa = SessionOf(a, a.LoginAsGuest());
        a.SitAt("tlmn");
        using PlayerSession b = new PlayerSession(a.Server);
        Session sb = SessionOf(b, b.LoginAsGuest());
        Table t = Tables.Of(sa);
        Packet invite = new Packet(10802, 0, sa.User.tid, new TID(0, 3, "tlmn"));
        invite.setBody(SerializationUtil.Serialize(t.Info));
        a.Server.Dispatch(sa, invite);
        b.WaitFor(sa.User.name + " mời bạn chơi Tiến Lên Miền Nam, bàn " + t.Info.id);
        b.Send("click MoiChoi.Join");
        b.WaitFor("scene: TienLenMienNamScreen");
        Assert.Same(t, Tables.Of(sb));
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
        Session back = null;
        for (int i = 0; i < 50 && back == null; i++) {
            p.Send("wait 0.1");
            lock (p.Server.Sessions) back = p.Server.Sessions.FirstOrDefault(x => x != s && x.User == s.User);
        }
        Assert.Same(t, Tables.Of(back));
    }
}
