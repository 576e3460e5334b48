/*
 * Drives a logged-in guest through the event popups (Tài Xỉu, Bingo, lottery, football, lucky spin
 * and the word event) by sending text commands to a PlayerSession. Each click or type is followed
 * by WaitFor or Send("show"), which return the rendered screen as text, and the test asserts on
 * that text. Static seeds such as TaiXiu.NextDice are set before the round they fix. The Name and
 * WaitGone helpers serve the later tests. Two-player tests build the second session on the first
 * one's Server so both share state.
 */
using System.Linq;
using GameServer;
using Xunit;

public class EventTests
{
    [Fact]
    public void TaiXiuBetIsShownRefundedBeyondTheOtherSideAndSettledWhenTheRoundEnds()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        // Fixes the next round's dice to 6, 5 and 4, a total of 15, which the result line below
        // expects to read as Tài.
        GameServer.TaiXiu.NextDice = new[] { 6, 5, 4 };
        p.Send("click TaiXiuButton.Open");
        // A fresh guest starts at 100.000, shown with dots as thousands separators.
        p.WaitFor("txtBalance: 100.000 ©");
        // 200000 is more than the 100.000 balance, so this bet must be refused with the
        // not-enough-chips message and the balance left as it was.
        p.Send("type TaiXiuScreen.inputBet 200000");
        p.Send("click TaiXiuScreen.BetTai");
        p.WaitFor("Bạn không đủ chip");
        p.Send("type TaiXiuScreen.inputBet 1000");
        p.Send("click TaiXiuScreen.BetTai");
        // 1.000 on Tài: 100.000 − 1.000 = 99.000.
        Assert.Contains("txtBalance: 99.000 ©", p.WaitFor("txtMyTai: 1.000"));
        p.Send("type TaiXiuScreen.inputBet 300");
        p.Send("click TaiXiuScreen.BetXiu");
        // 300 on Xỉu: 99.000 − 300 = 98.700.
        Assert.Contains("txtBalance: 98.700 ©", p.WaitFor("txtMyXiu: 300"));
        // At the round's end the larger side is cut down to the other side's total: Tài 1.000
        // against Xỉu 300 refunds 700 and leaves my Tài stake at 300. A longer wait of 30 is given
        // because this happens only when the round closes.
        Assert.Contains("txtMyTai: 300", p.WaitFor("Hoàn lại tiền cược thừa: 700", 30));
        // When the result is shown, the Tài total still reads 1.000 from one bettor, which is the
        // stake before the refund.
        Assert.Contains("txtTai: Tài 1.000 (1)", p.WaitFor("txtResult: 6 - 5 - 4 = 15 Tài", 30));
        // 98.700 + 700 refund + 600 for the winning 300 on Tài, with the 300 on Xỉu lost, brings
        // the balance back to 100.000.
        p.WaitFor("txtBalance: 100.000 ©");
    }

    [Fact]
    public void BingoCellBetIsAcceptedAndTheDrawnCellShown()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.OpenBingo");
        // The Bingo list must show round #1 before the board can be opened.
        p.WaitFor("txtDanhSach: > #1");
        p.Send("click BingoMainScript.OpenBoard");
        p.WaitFor("textCellSelected: 0/50");
        // Selects one cell, the one the confirmation below reports as ô 1.
        p.Send("click BingoBoardItem.OnClick");
        p.Send("click BingoBoardMainScript.regisBetToServer");
        p.WaitFor("txtContent: Đặt cược thành công ô: 1");
        // When the drawn number appears, the selected-cell counter reads 50/50.
        Assert.Contains("textCellSelected: 50/50", p.WaitFor("txtNumber: Số trúng thưởng: "));
    }

    [Fact]
    public void LotteryBetIsListedInTheHistory()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.ShowXoSo");
        // The popup lists a bookmaker row named NhaCai and a results line before any bet.
        Assert.Contains("txtKetQua: ", p.WaitFor("txtName: NhaCai"));
        p.Send("type XoSoPopup.inputSo 27");
        p.Send("type XoSoPopup.inputTien 5000");
        p.Send("click XoSoPopup.Bet");
        // Betting before choosing a bookmaker only prompts for one; nothing is placed.
        p.WaitFor("Hãy chọn nhà cái");
        p.Send("click ItemXoSoNhaCai.TouchItem");
        p.Send("click XoSoPopup.Bet");
        // The history row for number 27 must show the waiting-for-result state and the 5.000
        // stake.
        string screen = p.WaitFor("txtData: 27");
        Assert.Contains("txtState: Chờ kết quả", screen);
        Assert.Contains("txtBet: 5.000", screen);
    }

    [Fact]
    public void FootballBetAppearsInTheBetHistory()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.ShowXoSo");
        p.Send("click XoSoPopup.TouchBongDa");
        // Waits for the football match list to be filled before betting.
        p.WaitFor("txtBongDa: > ");
        p.Send("type XoSoPopup.inputTien 2000");
        // Bets 2000 on the away side (Khách), which is the type the history row shows below.
        p.Send("click XoSoPopup.BetKhach");
        p.WaitFor("Đặt cược thành công");
        p.Send("click XoSoPopup.TouchLichSuBongDa");
        string screen = p.WaitFor("txtType: Khách");
        Assert.Contains("txtState: Chờ kết quả", screen);
        Assert.Contains("txtBet: 2.000", screen);
    }

    [Fact]
    public void SpinShowsItsPrizeUntilTheFreeSpinsRunOut()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.ShowLucky");
        // A fresh guest has three free spins.
        p.WaitFor("txtFree: Lượt quay miễn phí: 3");
        // Each spin must show a prize and lower the counter 3 → 2 → 1 → 0.
        for (int left = 2; left >= 0; left--) {
            p.Send("click LuckyPopup.Spin");
            Assert.Contains("txtPrize: Bạn nhận được: ", p.WaitFor("txtFree: Lượt quay miễn phí: " + left));
        }
        // A fourth spin, with none left, gives only the out-of-spins message.
        p.Send("click LuckyPopup.Spin");
        p.WaitFor("Bạn đã hết lượt quay");
    }

    [Fact]
    public void WordEventShowsTheWordTheLetterReceivedAndThePrize()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.ShowPopupGhepChu");
        // Opening the popup hands the player a letter, announced in a toast.
        p.WaitFor("Toat2/txtToat/txtToat: Bạn nhận được chữ ");
        // A fresh player has no rank (N/A) and a count of 0, and the prize shows 1.000.000.
        string screen = p.WaitFor("txtRank/txtRank: N/A");
        Assert.Contains("txtGift/txtGift: 1.000.000 ©", screen);
        Assert.Contains("txtCount/txtCount: 0", screen);
        // Each txtChu label holds one letter of the target word; joined in screen order they must
        // spell GHEPCHU.
        Assert.Equal("GHEPCHU", string.Concat(System.Text.RegularExpressions.Regex.Matches(screen, "txtChu: (.)").Select(m => m.Groups[1].Value)));
    }

    [Fact]
    public void WordEventLeaderboardListsHoldersAndOpensTheirInfo()
    {
        using PlayerSession p = new PlayerSession();
        // Takes the player's own name from the lobby's txtName label so it can be matched on the
        // leaderboard.
        string name = System.Text.RegularExpressions.Regex.Match(p.LoginAsGuest(), "txtName/txtName: (.+)").Groups[1].Value;
        p.Send("click ListGameScreen.ShowPopupGhepChu");
        p.WaitFor("txtRank/txtRank: N/A");
        p.Send("click GhepChuPopup.TouchRank_XepChu");
        // The trailing "\n" makes the match stop at the end of the label, so a longer name that
        // starts with this one cannot satisfy it.
        string screen = p.WaitFor("itemRank_1_Prefab(Clone)/txtName/txtName: " + name + "\n");
        Assert.Contains("itemRank_1_Prefab(Clone)/txtRank/txtRank: 1\n", screen);
        p.Send("click ItemRankGhepChu.TouchInfo");
        // TouchInfo on the leaderboard row opens the user-info popup for that same player.
        p.WaitFor("InfoUserPopup(Clone)/txtName/txtName: " + name + "\n");
    }

    /// <summary>
    /// Returns the text after the first "txtName: " up to the end of its line, i.e. the logged-in
    /// player's name on a lobby screen.
    /// </summary>
    static string Name(string lobby) => System.Text.RegularExpressions.Regex.Match(lobby, @"txtName: (.+)\n").Groups[1].Value;

    /// <summary>
    /// Polls the screen until text is gone. It fails after 30 polls with 0.3 waits between them,
    /// about 9 seconds, with the missing text in the message.
    /// </summary>
    static void WaitGone(PlayerSession p, string text)
    {
        for (int i = 0; p.Send("show").Contains(text); i++) {
            Assert.True(i < 30, "the screen still shows " + text);
            p.Send("wait 0.3");
        }
    }

    [Fact]
    public void BingoBetHistoryListsMyCells()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.OpenBingo");
        p.WaitFor("txtDanhSach: > #1");
        p.Send("click BingoMainScript.OpenBoard");
        p.WaitFor("textCellSelected: 0/50");
        p.Send("click BingoBoardItem.OnClick");
        p.Send("click BingoBoardMainScript.regisBetToServer");
        p.WaitFor("txtContent: Đặt cược thành công ô: 1");
        p.Send("click BingoBoardMainScript.openLichSuDatCuoc");
        // The history line reads round #1 and one of its 50 cells taken by me.
        p.WaitFor("txtLichSu: #1  1/50");
    }

    [Fact]
    public void BingoInGemsTakesGemsAndItsTopUpOpensTheGemShop()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.OpenBingo");
        p.WaitFor("txtDanhSach: > #1");
        // Steps to the next Bingo listing, the one paid in gems, before opening its board.
        p.Send("click BingoMainScript.NextBingo");
        p.Send("click BingoMainScript.OpenBoard");
        // The guest's gem balance starts at 100; one cell costs 1, so it reads 99 after the bet.
        p.WaitFor("Mega hiện có: 100");
        p.Send("click BingoBoardItem.OnClick");
        p.Send("click BingoBoardMainScript.regisBetToServer");
        p.WaitFor("Mega hiện có: 99");
        p.Send("click BingoBoardMainScript.openChargePopup");
        // The top-up button opens the shop, recognised by its 10.000 VND item.
        p.WaitFor("10.000 VND");
    }

    [Fact]
    public void BecomingALotteryBookmakerListsMe()
    {
        using PlayerSession p = new PlayerSession();
        string name = Name(p.LoginAsGuest());
        p.Send("click ListGameScreen.ShowXoSo");
        p.WaitFor("txtName: NhaCai");
        p.Send("click XoSoPopup.TouchThongTinNhaCai");
        // The bookmaker info first reports that the player is not a bookmaker.
        p.WaitFor("Bạn chưa làm nhà cái");
        // The amount typed into inputGioiHan reappears as the bookmaker's gold below, 50.000.
        p.Send("type XoSoPopup.inputGioiHan 50000");
        p.Send("click XoSoPopup.LamNhaCai");
        p.WaitFor("Bạn đã làm nhà cái");
        // After registering, the list must show a row with the player's own name.
        p.WaitFor("txtName: " + name);
        p.WaitFor("txtGold: 50.000");
    }

    [Fact]
    public void LotteryBookmakerRejectsABetOnHim()
    {
        using PlayerSession a = new PlayerSession(), b = new PlayerSession(a.Server);
        string name = Name(a.LoginAsGuest());
        b.LoginAsGuest();
        a.Send("click ListGameScreen.ShowXoSo");
        a.Send("type XoSoPopup.inputGioiHan 50000");
        a.Send("click XoSoPopup.LamNhaCai");
        a.WaitFor("itemNhaCaiPrefab(Clone)/txtName/txtName: " + name);
        b.Send("click ListGameScreen.ShowXoSo");
        b.WaitFor("itemNhaCaiPrefab(Clone)/txtName/txtName: " + name);
        // The argument 2 targets the second bookmaker row rather than the first, so b's bet goes
        // to a's row that was just waited for.
        b.Send("click ItemXoSoNhaCai.TouchItem 2");
        b.Send("type XoSoPopup.inputSo 27");
        b.Send("type XoSoPopup.inputTien 5000");
        b.Send("click XoSoPopup.Bet");
        b.WaitFor("txtData: 27");
        a.Send("click XoSoPopup.TouchThongTinNhaCai");
        // a's info view must list b's pending bet on 27 before a can refuse it.
        a.WaitFor("txtData: 27");
        a.Send("click XoSoPopup.TuChoi");
        // Refusing must clear the bet both from a's list and, below, from b's waiting list.
        WaitGone(a, "txtData: 27");
        b.Send("click XoSoPopup.TouchDangCho");
        WaitGone(b, "txtData: 27");
    }

    [Fact]
    public void FootballResultsListTheScores()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.ShowXoSo");
        p.Send("click XoSoPopup.TouchKetQuaBongDa");
        // A results row must hold a score of two numbers between the two team names.
        Assert.Matches(@"txtBongDa: .* Hà Nội \d+ - \d+ H.Anh Gia Lai", p.WaitFor("txtBongDa: "));
    }

    [Fact]
    public void TaiXiuHistoryAndRankShowTheRound()
    {
        using PlayerSession p = new PlayerSession();
        string name = Name(p.LoginAsGuest());
        p.Send("click TaiXiuButton.Open");
        p.WaitFor("txtBalance: 100.000 ©");
        p.Send("type TaiXiuScreen.inputBet 1000");
        p.Send("click TaiXiuScreen.BetTai");
        p.WaitFor("txtMyTai: 1.000");
        // Skip(1) drops group 0, the whole match, so dice holds the three digits in order, e.g. 6,
        // 5, 4, which the history shows as "6-5-4 = ".
        string[] dice = System.Text.RegularExpressions.Regex.Match(p.WaitFor("txtResult: ", 30), @"txtResult: (\d) - (\d) - (\d)").Groups.Values.Skip(1).Select(g => g.Value).ToArray();
        p.Send("click TaiXiuScreen.TouchHistory");
        p.WaitFor(string.Join("-", dice) + " = ");
        p.Send("click TaiXiuScreen.TouchRank");
        // As the round's only bettor, the player must be ranked first.
        p.WaitFor("1. " + name + " ");
    }

    [Fact]
    public void ClosingTaiXiuBringsBackItsButton()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click TaiXiuButton.Open");
        p.WaitFor("txtBalance: 100.000 ©");
        p.Send("click TaiXiuScreen.Close");
        // Closing hides the whole screen, including its balance.
        Assert.DoesNotContain("txtBalance: 100.000 ©", p.Send("show"));
        // An empty reply means the click found an active TaiXiuButton, so closing the screen
        // restored the button.
        Assert.Equal("", p.Send("click TaiXiuButton.Open"));
    }
}
