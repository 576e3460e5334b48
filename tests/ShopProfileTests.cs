using System.Linq;
using GameServer;
using Xunit;

/// <summary>Shop, payments, transfers, support, profile and missions (issue 13) through the start and the server stand-in.</summary>
public class ShopProfileTests
{
    static Session Me(PlayerSession p, string lobby)
    {
        lock (p.Server.Sessions) return p.Server.Sessions.Single(s => s.User != null && lobby.Contains("txtName: " + s.User.name + "\n"));
    }

    [Fact]
    public void CardPaymentEndsUnpaidAndLeavesTheBalance()
    {
        using PlayerSession p = new PlayerSession();
        Account a = (Account)Me(p, p.LoginAsGuest()).User;
        p.Send("click ListGameScreen.Payment");
        p.WaitFor("10.000 VND");
        p.Send("click ShopItemPrefab.button");
        p.Send("type PopUpCard.inputPin 123456789");
        p.Send("type PopUpCard.inputSerial 987654321");
        p.Send("click PopUpCard.Send");
        p.WaitFor(Payments.NotPaid);
        Assert.Equal(100, a.Gem);
        Assert.Equal(100000, a.Gold);
        p.Send("select TheNewShop.listTab 5");
        Assert.Contains("amountLabel: 0\n", p.WaitFor("methodLabel: CARD"));
    }

    [Fact]
    public void ExchangingGemMovesTheBalanceByThePriceTable()
    {
        using PlayerSession p = new PlayerSession();
        Account a = (Account)Me(p, p.LoginAsGuest()).User;
        p.Send("click ListGameScreen.Payment");
        p.Send("select TheNewShop.listTab 1");
        p.WaitFor("valueText: ¶" + Shop.ChipForGem[0][0]);
        p.Send("click ShopItemPrefab.button");
        p.WaitFor("txtGold: 200.000");
        Assert.Equal(100 - Shop.ChipForGem[0][0], a.Gem);
        Assert.Equal(100000 + Shop.ChipForGem[0][1], a.Gold);
    }

    [Fact]
    public void TransferReachesTheOtherAccountAndBothHistories()
    {
        using PlayerSession p = new PlayerSession(), q = new PlayerSession(p.Server);
        Account a = (Account)Me(p, p.LoginAsGuest()).User, b = (Account)Me(q, q.LoginAsGuest()).User;
        p.Send("click ListGameScreen.Payment");
        p.Send("select TheNewShop.listTab 3");
        p.WaitFor("Đại lý Mega");
        p.Send("type TheNewShop.inputId " + b.id);
        p.Send("type TheNewShop.inputAmount 30");
        p.Send("click TheNewShop.Transfer");
        p.WaitFor("toNameLabel: " + b.name);
        Assert.Equal(70, a.Gem);
        Assert.Equal(130, b.Gem);
        q.WaitFor("txtMega: 130");
        q.Send("click ListGameScreen.Payment");
        q.Send("select TheNewShop.listTab 6");
        q.WaitFor("fromNameLabel: " + a.name);
    }

    [Fact]
    public void TicketIsCreatedAndAnswered()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.ShowSupport");
        p.Send("click SupportPopup.TouchCreateSupport");
        p.Send("type CreateSupport.inputTitle Lỗi nạp thẻ");
        p.Send("type CreateSupport.inputPhone 0912345678");
        p.Send("type CreateSupport.inputContent Không nạp được");
        p.Send("click CreateSupport.TouchSendSupport");
        string answer = "txtContent: " + Tickets.Answer.Substring(Tickets.Answer.IndexOf(": ") + 2);
        Assert.Contains("txtTitle: No.1  Lỗi nạp thẻ", p.WaitFor(answer));
        p.Send("type SupportDetail.txtMessage Cảm ơn");
        p.Send("click SupportDetail.TouchSendSupportDetail");
        p.WaitFor("txtContent: Cảm ơn");
    }

    [Fact]
    public void ProfileEditIsShownAfterTheReply()
    {
        using PlayerSession p = new PlayerSession();
        Account a = (Account)Me(p, p.LoginAsGuest()).User;
        p.Send("click ListGameScreen.ShowUserInfo");
        p.Send("click UserInfo.showChangeInfo");
        p.Send("type UserInfo.inputStatus Vui vẻ");
        p.Send("type UserInfo.inputSDT 0912345678");
        p.Send("click UserInfo.confirmChangeInfo");
        p.WaitFor("^CffffffffVui vẻ");
        Assert.Equal("0912345678", a.phone);
    }

    [Fact]
    public void FinishedMissionRewardIsClaimedOnce()
    {
        using PlayerSession p = new PlayerSession();
        Account a = (Account)Me(p, p.LoginAsGuest()).User;
        p.Send("click ListGameScreen.showPopupMission");
        p.WaitFor("Chào ngày mới");
        p.Send("click MissionItem.sendGetReward");
        p.WaitFor("Nhận thưởng thành công");
        Assert.Equal(100000 + Missions.Reward, a.Gold);
        p.Send("click MissionItem.sendGetReward");
        p.WaitFor("Nhận thưởng không thành công");
        Assert.Equal(100000 + Missions.Reward, a.Gold);
    }

    [Fact]
    public void DailyGoldIsShownAndCredited()
    {
        GameServer.Server server = new GameServer.Server { DailyGift = true };
        server.Start(0);
        try {
            using PlayerSession p = new PlayerSession(server);
            Account a = (Account)Me(p, p.LoginAsGuest()).User;
            p.WaitFor("+5.000");
            Assert.Equal(105000, a.Gold);
        } finally {
            server.Stop();
        }
    }

    [Fact]
    public void ShopSceneFromVipRefusesAWrongGiftCodeAndCreditsAnotherAccountsCode()
    {
        using PlayerSession p = new PlayerSession(), q = new PlayerSession(p.Server);
        Account a = (Account)Me(p, p.LoginAsGuest()).User, b = (Account)Me(q, q.LoginAsGuest()).User;
        p.Send("click ListGameScreen.ShowUserInfo");
        p.Send("click UserInfo.gotoVipScreen");
        p.WaitFor("scene: VipScreen");
        p.Send("click VipScreen.NapGem");
        p.WaitFor("valueText: 10.000 VND");
        p.Send("select SwitchGemScreen.shopType 4");
        p.WaitFor("Mã của bạn: " + Gifts.Code(a.id));
        p.Send("type SwitchGemScreen.inputCode WRONG1");
        p.Send("click SwitchGemScreen.sendGiftCode");
        p.WaitFor("Nhận thưởng không thành công");
        p.Send("type SwitchGemScreen.inputCode " + Gifts.Code(b.id));
        p.Send("click SwitchGemScreen.sendGiftCode");
        p.WaitFor("Nhận quà thành công");
        p.WaitFor("goldvl: ©" + Config.FormatGold(100000 + Gifts.CodeGift));
    }

    [Fact]
    public void EachAchievementSortListsTheGamesAgain()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.ShowUserInfo");
        p.Send("click UserInfo.showThanhTich");
        p.WaitFor("txtGame: 1. ");
        foreach (string sort in new[] { "sortGameCount", "sortWinPercent", "sortTotalWin" }) {
            Assert.Equal("", p.Send("click UserInfo." + sort));
            Assert.Contains("txtGame: 1. ", p.Send("show"));
        }
    }
}
