/*
 * Plays Liêng through one or two PlayerSessions and checks the screen text and the server-side
 * account. Lieng.NextDeck is set before the session is created so that the next deal uses the
 * fixed Deck. SitAndWaitForTheDeal logs in, sits at a Liêng table and polls with Until until the
 * player's own three cards are shown. Count tallies literal occurrences of a label in a screen
 * dump.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using GameServer;
using tofu.god.model;
using Xunit;

/// <summary>In-table actions and Liêng, typed through the player at a Liêng table.</summary>
public class LiengTests
{
    /// <summary>
    /// Regex.Escape makes texts such as "(Clone)" or "+8" match literally.
    /// </summary>
    static int Count(string screen, string text) => Regex.Matches(screen, Regex.Escape(text)).Count;

    /// <summary>
    /// Polls "show" with 0.3 waits until ok holds; after seconds it fails with the last screen and
    /// the session log.
    /// </summary>
    static void Until(PlayerSession p, Func<string, bool> ok, string what, double seconds = 30)
    {
        Stopwatch watch = Stopwatch.StartNew();
        string screen;
        while (!ok(screen = p.Send("show"))) {
            if (watch.Elapsed.TotalSeconds > seconds) Assert.Fail("never " + what + ":\n" + screen + "\nlog:\n" + p.Log);
            p.Send("wait 0.3");
        }
    }

    // Me 4 5 K (9 points), seat 1 a liêng 7 8 9, seat 2 2 3 10 (5 points), seat 3 A J Q (1 point).
    static System.Collections.Generic.List<Card> Deck() => new[] { 2, 3, 11, 5, 6, 7, 0, 1, 8, 12, 9, 10 }.Select((rank, i) => new Card(rank, i % 4)).ToList();

    // The three cards of my hand are dealt face up (the others' face down).
    static void SitAndWaitForTheDeal(PlayerSession p)
    {
        p.LoginAsGuest();
        p.SitAt("lieng");
        // Only the player's own cards carry a rankLabel at the deal, so three labels mean the hand
        // has been dealt.
        Until(p, s => Count(s, "rankLabel: ") == 3, "dealt three cards");
    }

    [Fact]
    public void ChatPhrasePickedReachesTheSeatBubble()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.SitAt("lieng");
        p.Send("click LiengScreen.OnChatButtonClick");
        p.Send("select Chat.group 1");
        // Choosing phrase 1 of the chat group must show it in seat 0's bubble, the player's own
        // seat.
        p.WaitFor("LiengScreen/player0/chatText/chatText: Nhanh lên nào");
    }

    [Fact]
    public void RoundDealsThreeCardsShowsTheRaiseAndPaysThePotToTheBestHand()
    {
        Lieng.NextDeck = Deck();
        using PlayerSession p = new PlayerSession();
        SitAndWaitForTheDeal(p);
        // The only session with a user is this player's, giving the server Account whose Gem is
        // checked below.
        Account me = (Account)p.Server.Sessions.First(s => s.User != null).User;
        string dealt = p.Send("show");
        // The pot starts at 4, one unit from each of the four seats at the table's stake of 1.
        Assert.Contains("tongCuocLabel: 4", dealt);
        Assert.True(dealt.Contains("rankLabel: 4") && dealt.Contains("rankLabel: 5") && dealt.Contains("rankLabel: K"), dealt);
        p.Send("click LiengScreen.ShowToPopup");
        p.Send("click LiengScreen.Action");
        // After the raise, the player's stake at seat 0 reads 2.
        p.WaitFor("LiengScreen/player0/toLabel/toLabel: 2");
        // the next seat's turn: it calls the raise
        p.WaitFor("LiengScreen/player1/toLabel/toLabel: 2");
        string end = p.WaitFor("LiengScreen/player1/goldLabel/goldLabel: +8");
        // At the showdown all 12 cards (4 seats × 3) are face up.
        Assert.Equal(12, Count(end, "rankLabel: "));
        Assert.Contains("player0/diem: Điểm 9", end);
        Assert.Contains("player2/diem: Điểm 5", end);
        Assert.Contains("player3/diem: Điểm 1", end);
        // Seat 1 holds the liêng, so no point total is shown for it, while the other seats show
        // theirs: 9, 5 and 1.
        Assert.DoesNotContain("player1/diem", end);
        // The table plays in gems: a stake of 2 from 100 leaves 98, which seat 0's cash label also
        // shows.
        Assert.Equal(98, me.Gem);
        p.WaitFor("player0/cashLabel/cashLabel: ¶^Cfcc530ff98");
        p.WaitFor("player1/cashLabel/cashLabel: ¶^Cfcc530ff105");
    }

    [Fact]
    public void LeavingDuringARoundReturnsToTheTableListAfterIt()
    {
        using PlayerSession p = new PlayerSession();
        SitAndWaitForTheDeal(p);
        p.Send("click LiengScreen.Quit");
        p.WaitFor("Bạn sẽ rời bàn sau ván này");
        // The quit is deferred; folding ends this player's part, and the scene changes back to the
        // table list once the round is over.
        p.Send("click LiengScreen.Pass");
        p.WaitFor("scene: ManageTableScreen", 30);
    }

    [Fact]
    public void SeatCardShowsThePlayersStats()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.SitAt("lieng");
        p.Send("click MatchPlayerGame.showPopupInfo");
        // A new guest's info card shows level 1.
        p.WaitFor("ShortInfoPopup(Clone)/textLevel/textLevel: ^Cff9102ffLevel: ^Cffffffff1");
    }

    [Fact]
    public void PlayerOutOfMoneyIsOfferedAQuickTopUpAndLeavesWhenItsTimeRunsOut()
    {
        Lieng.NextDeck = Deck();
        using PlayerSession p = new PlayerSession();
        SitAndWaitForTheDeal(p);
        p.Send("click LiengScreen.TatTay");
        // With no money left the player is offered a 200.000 chip top-up; not taking it lets its
        // timer run out and sends the player back to the table list.
        p.WaitFor("itemText/itemText: ^Cff9700ff200.000 ^CffffffffCHIP");
        p.WaitFor("scene: ManageTableScreen", 30);
    }

    [Fact]
    public void ReconnectDuringARoundShowsMyThreeCardsAgain()
    {
        Lieng.NextDeck = Deck();
        using PlayerSession p = new PlayerSession();
        SitAndWaitForTheDeal(p);
        p.Send("click EnergyCount.Reconnect");
        // Reconnecting must bring the player back into the running round, showing only the same
        // three cards (4, 5, K).
        p.Send("click ThongBaoDisConnect.tryAgainConnect");
        string back = p.WaitFor("Đã vào lại bàn chơi");
        Assert.Equal(3, Count(back, "rankLabel: "));
        Assert.True(back.Contains("rankLabel: 4") && back.Contains("rankLabel: 5") && back.Contains("rankLabel: K"), back);
    }

    [Fact]
    public void JoiningPlayerIsSeatedAtTheOthersTableAndHostsItWhenTheHostLeaves()
    {
        using PlayerSession host = new PlayerSession();
        using PlayerSession other = new PlayerSession(host.Server);
        other.LoginAsGuest();
        // listGame is 0-based while the item argument is 1-based, hence the + 1.
        other.Send("click ItemGame.TouchPlayGame " + (Array.IndexOf(ListGameScreen.listGame, "lieng") + 1));
        other.WaitFor("scene: ManageTableScreen");
        host.LoginAsGuest();
        host.SitAt("lieng");
        other.Send("click BetGame.Click");
        // Takes the name shown at seat 0 on other's screen; the host must see the same name at its
        // table, proving both sit at one table.
        string name = Regex.Match(other.WaitFor("LiengScreen/player0/nameLabel/nameLabel: "), @"player0/nameLabel/nameLabel: (.+)").Groups[1].Value;
        host.WaitFor("nameLabel/nameLabel: " + name + "\n");
        host.Send("click LiengScreen.Quit");
        host.WaitFor("scene: ManageTableScreen");
        // only the host's countdown starts a round
        Until(other, s => Count(s, "rankLabel: ") == 3, "started a round as the new host");
    }
}
