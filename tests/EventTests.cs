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
        GameServer.TaiXiu.NextDice = new[] { 6, 5, 4 };
        p.Send("click TaiXiuButton.Open");
        p.WaitFor("txtBalance: 100.000 ©");
        p.Send("type TaiXiuScreen.inputBet 200000");
        p.Send("click TaiXiuScreen.BetTai");
        p.WaitFor("Bạn không đủ chip");
        p.Send("type TaiXiuScreen.inputBet 1000");
        p.Send("click TaiXiuScreen.BetTai");
        Assert.Contains("txtBalance: 99.000 ©", p.WaitFor("txtMyTai: 1.000"));
        p.Send("type TaiXiuScreen.inputBet 300");
        p.Send("click TaiXiuScreen.BetXiu");
        Assert.Contains("txtBalance: 98.700 ©", p.WaitFor("txtMyXiu: 300"));
        Assert.Contains("txtMyTai: 300", p.WaitFor("Hoàn lại tiền cược thừa: 700", 30));
        Assert.Contains("txtTai: Tài 1.000 (1)", p.WaitFor("txtResult: 6 - 5 - 4 = 15 Tài", 30));
        p.WaitFor("txtBalance: 100.000 ©");
    }

    [Fact]
    public void BingoCellBetIsAcceptedAndTheDrawnCellShown()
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
        Assert.Contains("textCellSelected: 50/50", p.WaitFor("txtNumber: Số trúng thưởng: "));
    }

    [Fact]
    public void LotteryBetIsListedInTheHistory()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.ShowXoSo");
        Assert.Contains("txtKetQua: ", p.WaitFor("txtName: NhaCai"));
        p.Send("type XoSoPopup.inputSo 27");
        p.Send("type XoSoPopup.inputTien 5000");
        p.Send("click XoSoPopup.Bet");
        p.WaitFor("Hãy chọn nhà cái");
        p.Send("click ItemXoSoNhaCai.TouchItem");
        p.Send("click XoSoPopup.Bet");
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
        p.WaitFor("txtBongDa: > ");
        p.Send("type XoSoPopup.inputTien 2000");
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
        p.WaitFor("txtFree: Lượt quay miễn phí: 3");
        for (int left = 2; left >= 0; left--) {
            p.Send("click LuckyPopup.Spin");
            Assert.Contains("txtPrize: Bạn nhận được: ", p.WaitFor("txtFree: Lượt quay miễn phí: " + left));
        }
        p.Send("click LuckyPopup.Spin");
        p.WaitFor("Bạn đã hết lượt quay");
    }

    [Fact]
    public void WordEventShowsTheWordTheLetterReceivedAndThePrize()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.ShowPopupGhepChu");
        p.WaitFor("Toat2/txtToat/txtToat: Bạn nhận được chữ ");
        string screen = p.WaitFor("txtRank/txtRank: N/A");
        Assert.Contains("txtGift/txtGift: 1.000.000 ©", screen);
        Assert.Contains("txtCount/txtCount: 0", screen);
        Assert.Equal("GHEPCHU", string.Concat(System.Text.RegularExpressions.Regex.Matches(screen, "txtChu: (.)").Select(m => m.Groups[1].Value)));
    }

    [Fact]
    public void WordEventLeaderboardListsHoldersAndOpensTheirInfo()
    {
        using PlayerSession p = new PlayerSession();
        string name = System.Text.RegularExpressions.Regex.Match(p.LoginAsGuest(), "txtName/txtName: (.+)").Groups[1].Value;
        p.Send("click ListGameScreen.ShowPopupGhepChu");
        p.WaitFor("txtRank/txtRank: N/A");
        p.Send("click GhepChuPopup.TouchRank_XepChu");
        string screen = p.WaitFor("itemRank_1_Prefab(Clone)/txtName/txtName: " + name + "\n");
        Assert.Contains("itemRank_1_Prefab(Clone)/txtRank/txtRank: 1\n", screen);
        p.Send("click ItemRankGhepChu.TouchInfo");
        p.WaitFor("InfoUserPopup(Clone)/txtName/txtName: " + name + "\n");
    }
}
