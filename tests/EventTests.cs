using GameServer;
using Xunit;

public class EventTests
{
    [Fact]
    public void TaiXiuBetIsShownAndSettledWhenTheRoundEnds()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        TaiXiu.NextDice = new[] { 6, 5, 4 };
        p.Send("click TaiXiuButton.Open");
        p.WaitFor("txtBalance: 100.000 ©");
        p.Send("type TaiXiuScreen.inputBet 1000");
        p.Send("click TaiXiuScreen.BetTai");
        Assert.Contains("txtBalance: 99.000 ©", p.WaitFor("txtMyTai: 1.000"));
        Assert.Contains("txtTai: Tài 1.000 (1)", p.WaitFor("txtResult: 6 - 5 - 4 = 15 Tài", 30));
        p.WaitFor("txtBalance: 101.000 ©");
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
}
