/*
 * Plays the betting table games end to end through PlayerSession and checks doors, balances,
 * results and notices in the screen text. Sit and Join bring one or two sessions to a table at the
 * start of a betting window, and Me reads the account object held by the server. Rolls and Ba Cây
 * deals are preset through the static XocDia.NextRoll and BaCay.NextDeck before the round they
 * must apply to. BaCay.ShowSeconds is changed only inside a try whose finally sets it back. In the
 * traces below a guest starts with a balance of 100.
 */
using System.Linq;
using GameServer;
using tofu.god.model;
using Xunit;

/// <summary>Xóc Đĩa, Bầu Cua and Ba Cây, typed through the player.</summary>
public class XocDiaTests
{
    /// <summary>
    /// Returns the user of the first server session that has one. With a single player that is this
    /// player; with several, it depends on the server's session order.
    /// </summary>
    static Account Me(PlayerSession p) => (Account)p.Server.Sessions.First(s => s.User != null).User;

    // Seated at a table of the game, at least nine seconds left in the betting window.
    static PlayerSession Sit(string domain)
    {
        PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.SitAt(domain);
        p.WaitFor("txtTime/txtTime: 9", 40);
        return p;
    }

    [Fact]
    public void BetOnADoorShowsOnThatDoorAndLeavesTheBalanceUndoAndCancelGiveItBack()
    {
        using PlayerSession p = Sit("xocdia");
        // Lẻ is door 1: one chip shows as my stake of 1 there and takes the balance from 100 to
        // 99.
        p.Send("click XocDiaScreen.BetLe");
        p.WaitFor("XocDiaScreen/cua1/cuaMy1: 1");
        p.WaitFor("txtBalance/txtBalance: 99");
        p.Send("click XocDiaScreen.BetLe");
        p.WaitFor("XocDiaScreen/cua1/cuaMy1: 2");
        // RevertBet takes back only the last chip, so the stake on lẻ goes from 2 back to 1.
        p.Send("click XocDiaScreen.RevertBet");
        p.WaitFor("XocDiaScreen/cua1/cuaMy1: 1");
        p.Send("click XocDiaScreen.BetChan");
        p.WaitFor("XocDiaScreen/cua0/cuaMy0: 1");
        // CancelBet returns every stake on every door: the balance is back to 100 and no cuaMy
        // line is left.
        p.Send("click XocDiaScreen.CancelBet");
        string screen = p.WaitFor("txtBalance/txtBalance: 100");
        Assert.DoesNotContain("cuaMy", screen);
    }

    [Fact]
    public void RoundOpensWithTheResultAndPaysEachDoorAsTheResultSays()
    {
        using PlayerSession p = Sit("xocdia");
        // three white discs: lẻ pays 1:1, "3 trắng 1 đỏ" 3:1, chẵn loses
        XocDia.NextRoll = 3;
        p.Send("click XocDiaScreen.BetLe");
        p.Send("click XocDiaScreen.Bet3Trang");
        p.Send("click XocDiaScreen.BetChan");
        // Three stakes of 1: 100 - 3 = 97.
        p.WaitFor("txtBalance/txtBalance: 97");
        string end = p.WaitFor("txtResult/txtResult: Lẻ 3/4", 40);
        // Net +3 is +1 on lẻ, +3 on three white and -1 on chẵn. The winning stakes come back too,
        // so the balance is 97 + 2 + 4 = 103.
        Assert.Contains("XocDiaScreen/player0/goldLabel/goldLabel: +3", end);
        p.WaitFor("txtBalance/txtBalance: 103");
    }

    [Fact]
    public void BankerRegisteringAndLeavingIsShown()
    {
        using PlayerSession p = Sit("xocdia");
        // The banker's panel shows my account name; after leaving, the notice shows and the name
        // line is gone.
        p.Send("click XocDiaScreen.RegisterBoss");
        p.WaitFor("bossPlayerObj/txtName/txtName: " + Me(p).name);
        p.Send("click XocDiaScreen.UnRegisterBoss");
        string screen = p.WaitFor("txtThongBao/txtThongBao: Nhà cái đã rời");
        Assert.DoesNotContain("bossPlayerObj/txtName", screen);
    }

    [Fact]
    public void BauCuaRoundShowsTheDiceAndPaysAnAnimalByItsCount()
    {
        using PlayerSession p = Sit("baucua");
        // one gourd, two fish
        XocDia.NextRoll = 100200;
        // Two stakes of 1 leave 98; door 3 shows one of them.
        p.Send("click BauCuaScreen.BetCa");
        p.Send("click BauCuaScreen.BetCua");
        p.WaitFor("BauCuaScreen/cua3/cuaMy3: 1");
        p.WaitFor("txtBalance/txtBalance: 98");
        // Fish shows twice, so it pays 2 plus its stake and the other door loses: 98 + 3 = 101,
        // net +1.
        string end = p.WaitFor("txtResult/txtResult: Bầu Cá Cá", 40);
        Assert.Contains("BauCuaScreen/player0/goldWin: +1", end);
        p.WaitFor("txtBalance/txtBalance: 101");
    }

    [Fact]
    public void BaCayRoundDealsThreeCardsSettlesAndOffersTheBankToTheWinner()
    {
        // me 4 5 K (9 points), the others 6 7 8 9..., the banker (the last stand-in) 2 3 10 (5 points)
        BaCay.NextDeck = new[] { new Card(2, 0), new Card(3, 1), new Card(11, 2) }
            .Concat(Enumerable.Range(0, 12).Select(i => new Card(4 + i % 4, i / 4)))
            .Concat(new[] { new Card(0, 3), new Card(1, 0), new Card(8, 1) }).ToList();
        using PlayerSession p = Sit("bacay");
        // The empty name after the label only waits for a banker line to be present.
        p.WaitFor("BaCayScreen/txtBoss/txtBoss: ");
        p.Send("click BaCayScreen.Bet");
        // A stake of 1 and 1 into the gà pot: 100 - 2 = 98.
        p.Send("click BaCayScreen.VaoGa");
        p.WaitFor("BaCayScreen/player0/bet: 1");
        p.WaitFor("BaCayScreen/txtGa/txtGa: 1");
        p.WaitFor("txtBalance/txtBalance: 98");
        // After the deal my cards show face up, while the banker's seat, player5, shows three
        // backs.
        string dealt = p.WaitFor("BaCayScreen/player0/card: 4Bich 5Tep KRo", 20);
        Assert.Contains("BaCayScreen/player5/card: ? ? ?", dealt);
        // At the reveal each hand's points show in brackets: 4 + 5 + 10 for the K is 19, which
        // scores 9; 2 + 3 + 10 is 15, which scores 5.
        string end = p.WaitFor("BaCayScreen/player5/card: 2Co 3Bich =Tep (5)");
        Assert.Contains("BaCayScreen/player0/card: 4Bich 5Tep KRo (9)", end);
        Assert.Contains("BaCayScreen/player0/goldWin: +1", end);
        p.WaitFor("txtBalance/txtBalance: 101");
        // beating the banker offers the bank
        p.WaitFor("txtThongBao/txtThongBao: Bạn có muốn làm chương?");
        // Accepting moves the bank to my account's name.
        p.Send("click BaCayScreen.AcceptBoss");
        p.WaitFor("BaCayScreen/txtBoss/txtBoss: " + Me(p).name, 20);
    }

    [Fact]
    public void SideBetBetweenTwoPlayersIsAskedAcceptedAndPaidByTheResult()
    {
        using PlayerSession host = Sit("xocdia");
        using PlayerSession other = Join(host, "xocdia");
        // The name read from player1's panel on the other session is the one the host's invite
        // must show, cut short.
        string name = System.Text.RegularExpressions.Regex.Match(other.Send("show"), @"player1/userObj/userObj/txtName: (.+)").Groups[1].Value;
        // on the host's seat (the second seat panel, after the banker's): a quarter of the slider, chẵn
        XocDia.NextRoll = 2;
        // Slider 0.3 on panel 2 and a chẵn side bet; the host is offered the opposite door, lẻ,
        // for 5.
        other.Send("slide MatchPlayerGameXocDia.slideBit 0.3 2");
        other.Send("click MatchPlayerGameXocDia.DanhChan 2");
        other.WaitFor("player0/txtStateDanhBien/txtStateDanhBien: ^Cff9100ffĐang chờ trả lời...");
        // names past ten letters are cut to seven and "..."
        host.WaitFor("txtContent: " + name.Substring(0, 7) + "... mời bạn bắt biên cửa Lẻ: 5");
        // Accepting sets the other's panel state to the taken lẻ side bet of 5.
        host.Send("click XocDiaDatBienPopup.accept");
        other.WaitFor("player0/txtStateDanhBien/txtStateDanhBien: ^Cff9100ffĐã bắt biên Lẻ  ^Cffffffff5");
        // Chẵn wins, and 5 moves from the host to the other: 105 and 95.
        string end = other.WaitFor("txtResult/txtResult: Chẵn 2/4", 40);
        Assert.Contains("player1/goldLabel/goldLabel: +5", end);
        Assert.Contains("player0/goldLabel/goldLabel: -5", end);
        other.WaitFor("txtBalance/txtBalance: 105");
        host.WaitFor("txtBalance/txtBalance: 95");
    }

    /// <summary>
    /// A second session on the same server picks the game by its 1-based place in
    /// ListGameScreen.listGame and a bet level, then waits for a countdown showing 9; it does not
    /// call SitAt.
    /// </summary>
    static PlayerSession Join(PlayerSession host, string domain)
    {
        PlayerSession other = new PlayerSession(host.Server);
        other.LoginAsGuest();
        other.Send("click ItemGame.TouchPlayGame " + (System.Array.IndexOf(ListGameScreen.listGame, domain) + 1));
        other.WaitFor("scene: ManageTableScreen");
        other.Send("click BetGame.Click");
        other.WaitFor("txtTime/txtTime: 9", 40);
        return other;
    }

    [Fact]
    public void BankerBalancingTheOddsCancelsTheEvenSideAndGivesItsBetsBack()
    {
        using PlayerSession host = Sit("xocdia");
        // The host becomes the banker before the other joins.
        host.Send("click XocDiaScreen.RegisterBoss");
        using PlayerSession other = Join(host, "xocdia");
        // One chip on chẵn: 100 - 1 = 99.
        other.Send("click XocDiaScreen.BetChan");
        other.WaitFor("txtBalance/txtBalance: 99");
        // With stakes on chẵn only, the banker gets the balancing notice within the wait limit.
        host.WaitFor("txtThongBao/txtThongBao: Cân kèo", 30);
        // Cancelling the chẵn door hands its stakes back: the other's marker is gone and its
        // balance goes from 99 to 100.
        host.Send("click XocDiaScreen.HuyKeoChan");
        string screen = other.WaitFor("txtThongBao/txtThongBao: Nhà cái hủy cửa Chẵn");
        Assert.DoesNotContain("cuaMy0", screen);
        other.WaitFor("txtBalance/txtBalance: 100");
    }

    [Fact]
    public void BaCaySideBetBetweenTwoPlayersIsAskedAcceptedAndWonByTheBetterHand()
    {
        using PlayerSession host = Sit("bacay");
        using PlayerSession other = Join(host, "bacay");
        // host 4 5 K (9 points), the other 2 2 3 (7 points), the banker (the last stand-in) 2 3 10
        BaCay.NextDeck = new[] { new Card(2, 0), new Card(3, 1), new Card(11, 2), new Card(0, 1), new Card(0, 2), new Card(1, 2) }
            .Concat(Enumerable.Range(0, 9).Select(i => new Card(4 + i % 4, i / 4)))
            .Concat(new[] { new Card(0, 3), new Card(1, 0), new Card(8, 1) }).ToList();
        // Each ChonNguoi click moves the choice to another seat, up to six clicks, until the
        // chosen name starts with guest.
        for (int i = 0; i < 6 && !other.Send("show").Contains("txtChon/txtChon: guest"); i++) other.Send("click BaCayScreen.ChonNguoi");
        other.Send("click BaCayScreen.DanhBien");
        // The host gets the invite for a side bet of 1.
        host.WaitFor(" mời bạn đánh biên 1");
        host.Send("click BaCayScreen.AcceptDanhBien");
        other.WaitFor("BaCayScreen/player0/bien: Biên 1");
        // The host's 9 (4 + 5 + K) beats the other's 7 (2 + 2 + 3). The host places no main stake
        // here, so 100 + 1 = 101.
        string end = other.WaitFor("BaCayScreen/player1/goldWin: -1", 30);
        Assert.Contains("BaCayScreen/player0/goldWin: +1", end);
        host.WaitFor("txtBalance/txtBalance: 101");
    }

    // Out of money after a lost round: the quick top-up offer with its countdown; when it runs out the player is kicked.
    [Fact]
    public void PlayerOutOfMoneyIsOfferedAQuickTopUpAndKickedWhenItsTimeRunsOut()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        // The balance is set to 5 on the server and sent to the client; the 1 s wait lets it
        // arrive before sitting.
        Me(p).Gem = 5;
        Login.SendBalance(p.Server.Sessions.First(s => s.User != null));
        p.Send("wait 1");
        p.SitAt("xocdia");
        p.WaitFor("txtTime/txtTime: 9", 40);
        // After ChonChip the chẵn stake takes the whole 5, leaving 0.
        XocDia.NextRoll = 1;
        p.Send("click XocDiaScreen.ChonChip");
        p.Send("click XocDiaScreen.BetChan");
        p.WaitFor("txtBalance/txtBalance: 0");
        // The round is lost, and the top-up offer shows. When its countdown ends the player is
        // back at the table list with the notice.
        p.WaitFor("itemText/itemText: ^Cff9700ff200.000 ^CffffffffCHIP", 40);
        p.WaitFor("scene: ManageTableScreen", 30);
        p.WaitFor("Bạn bị mời khỏi bàn vì không đủ tiền cược");
    }

    // A side bet between two others is shown on both their seats.
    [Fact]
    public void BaCaySideBetOfTwoOthersShowsOnBothSeats()
    {
        using PlayerSession host = Sit("bacay");
        using PlayerSession other = Join(host, "bacay");
        using PlayerSession third = Join(host, "bacay");
        // The newline pins the chosen name to the host's whole name.
        for (int i = 0; i < 6 && !other.Send("show").Contains("txtChon/txtChon: " + Me(host).name + "\n"); i++) other.Send("click BaCayScreen.ChonNguoi");
        other.Send("click BaCayScreen.DanhBien");
        host.WaitFor(" mời bạn đánh biên 1");
        host.Send("click BaCayScreen.AcceptDanhBien");
        // The third session only watches; both its panels, player0 and player1, show Biên 1.
        string screen = third.WaitFor("BaCayScreen/player0/bien: Biên 1");
        Assert.Contains("BaCayScreen/player1/bien: Biên 1", screen);
    }

    [Fact]
    public void SeatThatBetsNothingForTwoRoundsIsAskedIfStillThere()
    {
        using PlayerSession p = Sit("baucua");
        // No stake is placed, so the prompt comes after two rounds; button1 answers it and the
        // prompt is gone.
        p.WaitFor("Bạn còn ở đó không?", 60);
        p.Send("click ThongBao.button1");
        Assert.DoesNotContain("Bạn còn ở đó không?", p.Send("show"));
    }

    [Fact]
    public void BaCayBetOverTheBalanceShowsTheError()
    {
        using PlayerSession p = Sit("bacay");
        p.WaitFor("BaCayScreen/txtBoss/txtBoss: ");
        // Three ChonChip clicks pick the chip with which two stakes empty the balance.
        for (int i = 0; i < 3; i++) p.Send("click BaCayScreen.ChonChip");
        p.Send("click BaCayScreen.Bet");
        p.Send("click BaCayScreen.Bet");
        p.WaitFor("txtBalance/txtBalance: 0");
        // The third stake fails with the error, matched up to its newline.
        p.Send("click BaCayScreen.Bet");
        p.WaitFor("Không đặt cược được\n");
    }

    // Reconnect: the other player's bet while I was away shows on the door's total, next to my own bet.
    [Fact]
    public void ReconnectShowsMyBetsAndTheDoorsTotals()
    {
        using PlayerSession host = Sit("xocdia");
        using PlayerSession other = Join(host, "xocdia");
        // The host stakes 1 on lẻ before dropping.
        host.Send("click XocDiaScreen.BetLe");
        host.WaitFor("XocDiaScreen/cua1/cuaMy1: 1");
        host.Send("click EnergyCount.Reconnect");
        host.Send("wait 0.5");
        // The other's stake while the host is away raises door 1's total to 2.
        other.Send("click XocDiaScreen.BetLe");
        other.WaitFor("XocDiaScreen/cua1: 2");
        host.Send("click ThongBaoDisConnect.tryAgainConnect");
        // Back online, the host sees both the door total of 2 and its own stake of 1.
        Assert.Contains("XocDiaScreen/cua1/cuaMy1: 1", host.WaitFor("XocDiaScreen/cua1: 2", 10));
    }

    // The only player away past the betting window: the round is settled and paid, the next one starts.
    [Fact]
    public void RoundSettlesWhileTheOnlyPlayerIsAwayAndTheNextOneStarts()
    {
        using PlayerSession p = Sit("xocdia");
        XocDia.NextRoll = 1;
        p.Send("click XocDiaScreen.BetLe");
        p.WaitFor("XocDiaScreen/cua1/cuaMy1: 1");
        // Away for 12 s, past the window, so the round settles while the player is gone.
        p.Send("click EnergyCount.Reconnect");
        p.Send("wait 12");
        p.Send("click ThongBaoDisConnect.tryAgainConnect");
        // The lẻ stake wins with this roll: 100 - 1 + 2 = 101 on return.
        p.WaitFor("txtBalance/txtBalance: 101", 10);
        p.Send("wait 0.5");
        // The old stake marker is cleared. The countdown that follows, and the chẵn stake taken
        // after it, show that the next window is open.
        Assert.DoesNotContain("cuaMy1", p.Send("show"));
        p.WaitFor("txtTime/txtTime: 1", 20);
        p.Send("click XocDiaScreen.BetChan");
        p.WaitFor("XocDiaScreen/cua0/cuaMy0: 1");
    }

    // Away when the cards are dealt: back, my hand, my bet and the gà pot show, and the round ends.
    [Fact]
    public void BaCayReconnectAfterTheDealShowsMyHandBetAndGa()
    {
        BaCay.NextDeck = new[] { new Card(2, 0), new Card(3, 1), new Card(11, 2) }
            .Concat(Enumerable.Range(0, 12).Select(i => new Card(4 + i % 4, i / 4)))
            .Concat(new[] { new Card(0, 3), new Card(1, 0), new Card(8, 1) }).ToList();
        // ShowSeconds is static, so the longer 12 is set before sitting and set back to 3 in
        // finally, even when an assert throws.
        BaCay.ShowSeconds = 12;
        try
        {
            using PlayerSession p = Sit("bacay");
            p.WaitFor("BaCayScreen/txtBoss/txtBoss: ");
            p.Send("click BaCayScreen.Bet");
            p.Send("click BaCayScreen.VaoGa");
            p.WaitFor("BaCayScreen/txtGa/txtGa: 1");
            p.Send("click EnergyCount.Reconnect");
            // 10 s away covers the deal. On return the hand, the stake and the pot come back, and
            // the banker's cards are still hidden.
            p.Send("wait 10");
            p.Send("click ThongBaoDisConnect.tryAgainConnect");
            string back = p.WaitFor("BaCayScreen/player0/card: 4Bich 5Tep KRo", 10);
            Assert.Contains("BaCayScreen/player0/bet: 1", back);
            Assert.Contains("BaCayScreen/txtGa/txtGa: 1", back);
            Assert.Contains("BaCayScreen/player5/card: ? ? ?", back);
            // The round still ends, and my 9 wins 1.
            p.WaitFor("BaCayScreen/player0/goldWin: +1", 30);
        }
        finally
        {
            BaCay.ShowSeconds = 3;
        }
    }

    [Fact]
    public void BauCuaBankerRegisteringAndLeavingIsShown()
    {
        using PlayerSession p = Sit("baucua");
        p.Send("click BauCuaScreen.RegisterBoss");
        p.WaitFor("txtBoss/txtBoss: " + Me(p).name);
        p.Send("click BauCuaScreen.UnRegisterBoss");
        // Polls up to 30 times, 0.3 s apart, until no banker name line is left.
        for (int i = 0; p.Send("show").Contains("txtBoss/txtBoss: "); i++) {
            Assert.True(i < 30, "the banker never left");
            p.Send("wait 0.3");
        }
    }

    [Fact]
    public void BaCayBackingAnotherHandIsShownOnMySeat()
    {
        using PlayerSession p = Sit("bacay");
        // ChonNguoi picks a seat; the name read here is the one KeCua backs with 1 on my panel.
        p.Send("click BaCayScreen.ChonNguoi");
        string name = System.Text.RegularExpressions.Regex.Match(p.Send("show"), @"txtChon/txtChon: (.+)").Groups[1].Value;
        p.Send("click BaCayScreen.KeCua");
        p.WaitFor("BaCayScreen/player0/bien: Kê cửa " + name + ": 1");
    }

    [Fact]
    public void BaCayBankerWhoCutsHandsTheBankBackAfterTheRound()
    {
        // me 4 5 K (9 points) beats the banker (the last stand-in) 2 3 10 (5 points)
        BaCay.NextDeck = new[] { new Card(2, 0), new Card(3, 1), new Card(11, 2) }
            .Concat(Enumerable.Range(0, 12).Select(i => new Card(4 + i % 4, i / 4)))
            .Concat(new[] { new Card(0, 3), new Card(1, 0), new Card(8, 1) }).ToList();
        using PlayerSession p = Sit("bacay");
        // The first banker's name is read before the bank changes hands.
        string bot = System.Text.RegularExpressions.Regex.Match(p.Send("show"), @"txtBoss/txtBoss: (.+)").Groups[1].Value;
        p.WaitFor("txtThongBao/txtThongBao: Bạn có muốn làm chương?", 30);
        p.Send("click BaCayScreen.AcceptBoss");
        p.WaitFor("BaCayScreen/txtBoss/txtBoss: " + Me(p).name, 20);
        // CatCai gives the bank up, and it goes back to the first banker within the wait limit.
        p.Send("click BaCayScreen.CatCai");
        p.WaitFor("BaCayScreen/txtBoss/txtBoss: " + bot, 40);
    }
}
