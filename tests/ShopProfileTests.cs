using System.Linq;
using GameServer;
using Xunit;

/// <summary>Shop, payments, transfers, support, profile and missions through the start and the server stand-in.</summary>
public class ShopProfileTests
{
    /// <summary>
    /// Finds the server-side session belonging to this player by matching each logged-in user's
    /// name against the lobby screen text that LoginAsGuest returned.
    /// </summary>
    static Session Me(PlayerSession p, string lobby)
    {
        // The trailing newline makes the match exact: a user named guest1 does not match the line
        // "txtName: guest12\n". Single throws if no session or more than one matches. The lock
        // keeps the list from changing during the scan.
        lock (p.Server.Sessions) return p.Server.Sessions.Single(s => s.User != null && lobby.Contains("txtName: " + s.User.name + "\n"));
    }

    [Fact]
    public void CardPaymentEndsUnpaidAndLeavesTheBalance()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.Payment");
        p.WaitFor("10.000 VND");
        p.Send("click ShopItemPrefab.button");
        p.Send("type PopUpCard.inputPin 123456789");
        p.Send("type PopUpCard.inputSerial 987654321");
        p.Send("click PopUpCard.Send");
        string screen = p.WaitFor(Payments.NotPaid);
        Assert.Contains("txtGem/txtGem: ¶100\n", screen);
        Assert.Contains("txtGold/txtGold: ©100.000\n", screen);
        // Tab 5 is expected to hold the payment history, where the unpaid card attempt is listed
        // with amount 0.
        p.Send("select TheNewShop.listTab 5");
        Assert.Contains("amountLabel: 0\n", p.WaitFor("methodLabel: CARD"));
    }

    [Fact]
    public void ExchangingGemMovesTheBalanceByThePriceTable()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.Payment");
        p.Send("select TheNewShop.listTab 1");
        // Tab 1 is the exchange tab. The first price entry, Shop.ChipForGem[0][0], is what the
        // first item button costs.
        p.WaitFor("valueText: ¶" + Shop.ChipForGem[0][0]);
        p.Send("click ShopItemPrefab.button");
        // Worked through: gold 100.000 rises to 200.000, and the Mega label drops from 100 by the
        // price of that first entry.
        Assert.Contains("txtMega/txtMega: " + (100 - Shop.ChipForGem[0][0]) + "\n", p.WaitFor("txtGold: 200.000"));
    }

    [Fact]
    public void TransferReachesTheOtherAccountAndBothHistories()
    {
        using PlayerSession p = new PlayerSession(), q = new PlayerSession(p.Server);
        // Me pulls the server-side accounts so the test can type b's id and check both names
        // later.
        Account a = (Account)Me(p, p.LoginAsGuest()).User, b = (Account)Me(q, q.LoginAsGuest()).User;
        p.Send("click ListGameScreen.Payment");
        p.Send("select TheNewShop.listTab 3");
        p.WaitFor("Đại lý Mega");
        p.Send("type TheNewShop.inputId " + b.id);
        p.Send("type TheNewShop.inputAmount 30");
        p.Send("click TheNewShop.Transfer");
        p.WaitFor("toNameLabel: " + b.name);
        // The 30 transferred leaves the sender with 100 - 30 = 70 and the receiver with 100 + 30 =
        // 130.
        p.WaitFor("txtMega/txtMega: 70\n");
        q.WaitFor("txtMega: 130");
        q.Send("click ListGameScreen.Payment");
        // Tab 6 is where the receiver's incoming transfer is expected, showing the sender's name.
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
        // Only the part of Tickets.Answer after its first ": " is shown in the ticket body. For an
        // answer "X: Y", the screen line awaited is "txtContent: Y".
        string answer = "txtContent: " + Tickets.Answer.Substring(Tickets.Answer.IndexOf(": ") + 2);
        // The first ticket of a fresh account is numbered 1, and the screen puts two spaces
        // between the number and the title.
        Assert.Contains("txtTitle: No.1  Lỗi nạp thẻ", p.WaitFor(answer));
        p.Send("type SupportDetail.txtMessage Cảm ơn");
        p.Send("click SupportDetail.TouchSendSupportDetail");
        // the sent line is shown on the player's own side
        p.WaitFor("itemMySupportDetailPrefab(Clone)/txtContent/txtContent: Cảm ơn");
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void ProfileEditIsShownAfterTheReply(int opens)
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        // a second open replaces the first profile popup
        for (int i = 0; i < opens; i++)
            p.Send("click ListGameScreen.ShowUserInfo");
        p.Send("click UserInfo.showChangeInfo");
        p.Send("type UserInfo.inputStatus Vui vẻ");
        p.Send("type UserInfo.inputSDT 0912345678");
        p.Send("click UserInfo.confirmChangeInfo");
        // The phone number comes back masked: 0912345678 is shown with its last three digits
        // replaced, as 0912345***.
        Assert.Contains("^Cffffffff0912345***", p.WaitFor("^CffffffffVui vẻ"));
    }

    [Fact]
    public void FinishedMissionRewardIsClaimedOnce()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.showPopupMission");
        p.WaitFor("Chào ngày mới");
        p.Send("click MissionItem.sendGetReward");
        p.WaitFor("Nhận thưởng thành công");
        // The claimed reward raises gold from 100.000 to 110.000. The second claim must be refused
        // and leave the same amount.
        p.WaitFor("txtGold/txtGold: 110.000\n");
        p.Send("click MissionItem.sendGetReward");
        Assert.Contains("txtGold/txtGold: 110.000\n", p.WaitFor("Nhận thưởng không thành công"));
    }

    [Fact]
    public void DailyGoldIsShownAndCredited()
    {
        // DailyGift has to be set before Start. This test builds the server itself, so it also
        // stops it in finally, after the using has already shut the player down.
        GameServer.Server server = new GameServer.Server { DailyGift = true };
        server.Start(0);
        try {
            using PlayerSession p = new PlayerSession(server);
            p.LoginAsGuest();
            p.WaitFor("+5.000");
            // The daily gift of +5.000 takes gold from 100.000 to 105.000.
            p.WaitFor("txtGold/txtGold: 105.000\n");
        } finally {
            server.Stop();
        }
    }

    [Fact]
    public void SmsPaymentEndsUnpaid()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.Payment");
        p.WaitFor("10.000 VND");
        // Method 2 switches the shop's payment method. The price list is awaited again because it
        // reloads for that method.
        p.Send("select TheNewShop.listMethod 2");
        p.WaitFor("10.000 VND");
        p.Send("click ShopItemPrefab.button");
        p.WaitFor("Mua 10 Mega với giá 10.000 VNĐ?");
        p.Send("click PopUpSMS.Send");
        // The SMS outcome is shown in its own notice label, and the gem balance stays ¶100.
        Assert.Contains("txtGem/txtGem: ¶100\n", p.WaitFor("Toat/txtToat/txtToat: " + Payments.NotPaid));
    }

    [Fact]
    public void BankPaymentEndsUnpaid()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.Payment");
        p.WaitFor("10.000 VND");
        p.Send("select TheNewShop.listMethod 3");
        p.WaitFor("10.000 VND");
        p.Send("click ShopItemPrefab.button");
        // For method 3 the unpaid outcome arrives in the general notice, with a color prefix in
        // front of the text.
        Assert.Contains("txtGem/txtGem: ¶100\n", p.WaitFor("ThongBao/label/label: ^Cff9100ff" + Payments.NotPaid));
    }

    [Fact]
    public void LoanIsLentOnceAndRepaidFromTheReminder()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.Payment");
        p.Send("select TheNewShop.listTab 1");
        p.WaitFor("50.000 ^CffffffffCHIP");
        // The fourth item button is the loan of 50.000 chips. The first press lends, raising gold
        // to 150.000.
        p.Send("click ShopItemPrefab.button 4");
        p.WaitFor("txtGold/txtGold: 150.000\n");
        p.Send("click ShopItemPrefab.button 4");
        // A second press does not lend again while the debt is open; it asks to repay instead.
        p.WaitFor("Bạn đang nợ 50000 Chip. Trả nợ ngay?");
        p.Send("click ThongBao.button2");
        // Accepting with button2 repays the 50.000 and brings gold back to 100.000.
        p.WaitFor("txtGold/txtGold: 100.000\n");
    }

    [Fact]
    public void VipBoughtWithGemShowsItsEndInTheProfile()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.Payment");
        p.Send("select TheNewShop.listTab 2");
        p.WaitFor("txtPrice/txtPrice: ¶" + Vip.GemPrice);
        p.Send("click VipItemGame.Buy");
        // The expected end date is computed in UTC, Vip.Days ahead. It is written as
        // day/month/year without zero padding, the same way the success notice and the profile
        // print it.
        System.DateTime end = System.DateTime.UtcNow.AddDays(Vip.Days);
        p.WaitFor("Nâng cấp VIP thành công! Hạn VIP đến " + end.Day + "/" + end.Month + "/" + end.Year);
        // The literal 80 depends on the starting Mega balance of 100 and on Vip.GemPrice, so
        // changing either breaks this check.
        p.WaitFor("txtMega/txtMega: 80\n");
        p.Send("click ListGameScreen.ShowUserInfo");
        p.Send("click UserInfo.showVipInfo");
        p.WaitFor("ngày " + end.Day + "/" + end.Month + "/" + end.Year);
    }

    [Fact]
    public void TaiPhuTabShowsTheNextTitle()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.Payment");
        p.Send("select TheNewShop.listTab 4");
        // For the starting account, the current title is expected to be Phú hộ, and the next-tier
        // line names the following title and its threshold.
        Assert.Contains("txtTitle/txtTitle: ^Cfc9200ffPhú hộ", p.WaitFor("txtTaiPhuNext/txtTaiPhuNext: ^Cfc9200ffĐại gia: ^Cffffffff500.000 VND"));
    }

    [Fact]
    public void SpecialOfferEndsUnpaidAndAsksBeforeClosing()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        // who has bought something (an exchange) is offered the two card offers
        p.Send("click ListGameScreen.Payment");
        p.Send("select TheNewShop.listTab 1");
        p.WaitFor("valueText: ¶" + Shop.ChipForGem[0][0]);
        p.Send("click ShopItemPrefab.button");
        p.WaitFor("txtGold: 200.000");
        // The shop is closed and one frame second is allowed to pass before the offer is opened,
        // so the lobby button can be reached.
        p.Send("click TheNewShop.Close");
        p.Send("wait 1");
        p.Send("click ListGameScreen.ShowSpecialOffer");
        // The offer must list the 50.000 VND card offer. Only the second button's card flow is
        // tried.
        Assert.Contains("50.000 VND", p.WaitFor("Ưu đãi đặc biệt dành riêng cho bạn!"));
        p.Send("click ShopItemPrefab.button 2");
        p.Send("type PopUpCard.inputPin 123456789");
        p.Send("type PopUpCard.inputSerial 987654321");
        p.Send("click PopUpCard.Send");
        p.WaitFor(Payments.NotPaid);
        p.Send("click ThongBao.button1");
        p.Send("click SpecialOfferPopup.Close");
        p.WaitFor("Ưu đãi đặc biệt sẽ mất khi đóng. Bạn vẫn muốn đóng?");
        // On the close-confirmation notice, button4 confirms closing. After a second, the popup
        // must be gone from the whole screen dump.
        p.Send("click ThongBao.button4");
        p.Send("wait 1");
        Assert.DoesNotContain("SpecialOfferPopup", p.Send("show"));
    }

    [Fact]
    public void VipInfoOffersTheVipTabToANonVip()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.ShowUserInfo");
        p.Send("click UserInfo.showVipInfo");
        p.WaitFor("Bạn chưa là VIP. Mua VIP ngay?");
        p.Send("click ThongBao.button2");
        p.WaitFor("txtPrice/txtPrice: ¶" + Vip.GemPrice);
    }

    [Fact]
    public void PasswordChangeRefusesAWrongOldOne()
    {
        using PlayerSession p = new PlayerSession();
        p.Server.Accounts["alice01"] = new Account { id = 77, name = "alice01", Password = "secret1", tid = new TID(77, TID.TYPE_PLAYER, "") };
        p.WaitFor("scene: MMainLoginScreen");
        p.Send("click MMainLoginScreen.touchLogin");
        p.WaitFor("scene: MLoginScreen");
        p.Send("type MLoginScreen.inputName alice01");
        p.Send("type MLoginScreen.inputPass secret1");
        p.Send("click MLoginScreen.touchLogin");
        p.WaitFor("scene: ListGameScreen");
        p.Send("click ListGameScreen.ShowUserInfo");
        p.Send("click UserInfo.showChangeInfo");
        p.Send("click UserInfo.showChangePass");
        p.Send("type UserInfo.oldPass wrong12");
        p.Send("type UserInfo.newPass secret2");
        p.Send("type UserInfo.newPassCf secret2");
        p.Send("click UserInfo.comfirmChangePass");
        // The wrong old password is refused. Only the old field is retyped, so the new-password
        // fields must keep their values for the second attempt.
        p.WaitFor("Đổi mật khẩu không thành công");
        p.Send("type UserInfo.oldPass secret1");
        p.Send("click UserInfo.comfirmChangePass");
        p.WaitFor("Đổi mật khẩu thành công");
    }

    /// <summary>
    /// Opens the profile's account-link group and fills in the name and password. Callers then
    /// press the link button.
    /// </summary>
    static void OpenLinkForm(PlayerSession p, string name, string password)
    {
        p.Send("click ListGameScreen.ShowUserInfo");
        p.Send("click UserInfo.showGroupConnectAccount");
        p.Send("click UserInfo.showGroupLogin");
        p.Send("type UserInfo.mgId " + name);
        p.Send("type UserInfo.mgPass " + password);
    }

    [Fact]
    public void GuestLinkedToAFreeNameTakesIt()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        OpenLinkForm(p, "linked01", "secret1");
        p.Send("click UserInfo.connectMegaId");
        // A successful link renames the guest, both in the open profile and in the lobby header.
        Assert.Contains("UserInfo(Clone)/name/name: linked01\n", p.WaitFor("Liên kết tài khoản thành công"));
        p.WaitFor("ListGameScreen/txtName/txtName: linked01\n");
    }

    [Fact]
    public void LinkToATakenNameAsksWhichAccountToKeep()
    {
        using PlayerSession p = new PlayerSession();
        // The seeded account has level 3, which the choice screen must show next to its name.
        p.Server.Accounts["alice01"] = new Account { id = 77, name = "alice01", Password = "secret1", level = 3, tid = new TID(77, TID.TYPE_PLAYER, "") };
        p.LoginAsGuest();
        OpenLinkForm(p, "alice01", "wrong12");
        p.Send("click UserInfo.connectMegaId");
        p.WaitFor("Sai tên đăng nhập hoặc mật khẩu");
        p.Send("type UserInfo.mgPass secret1");
        p.Send("click UserInfo.connectMegaId");
        // Linking to a name that already has data shows both accounts; sendAccountLink keeps the
        // existing one, and the profile takes its name.
        Assert.Contains("textUName2/textUName2: Lv.3 alice01", p.WaitFor("Tài khoản MegaWin này đã có dữ liệu. Chọn tài khoản muốn giữ:"));
        p.Send("click UserInfo.sendAccountLink");
        Assert.Contains("UserInfo(Clone)/name/name: alice01\n", p.WaitFor("Liên kết tài khoản thành công"));
    }

    [Fact]
    public void RegisteringFromTheProfileFillsTheLinkForm()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.ShowUserInfo");
        p.Send("click UserInfo.showGroupConnectAccount");
        p.Send("click UserInfo.showGroupLogin");
        p.Send("click UserInfo.showGroupRegis");
        p.Send("type UserInfo.rgMegaId reg_001");
        p.Send("type UserInfo.rgMegaPass secret1");
        p.Send("type UserInfo.rgMegaPassCf secret1");
        p.Send("type UserInfo.rgMegaPhone 0912345678");
        p.Send("click UserInfo.regisMegaId");
        // After registering, the link form is expected to be filled with the registered name and
        // password, ready to submit.
        Assert.Contains("mgPass/mgPass/inputLabel/inputLabel: secret1", p.WaitFor("mgId/mgId/inputLabel/inputLabel: reg_001"));
    }

    [Fact]
    public void PickedAvatarReplacesTheProfilePicture()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.ShowUserInfo");
        // A new guest shows avatar texture 1. Selecting entry 2 in the picker and confirming is
        // expected to show texture 3.
        p.WaitFor("UserInfo(Clone)/avatar/avatar texture: 1\n");
        p.Send("click UserInfo.OnEditAvatarButtonClick");
        p.Send("select UserInfo.scrollableArea 2");
        p.Send("click UserInfo.OnClick");
        p.WaitFor("UserInfo(Clone)/avatar/avatar texture: 3\n");
    }

    [Fact]
    public void LikingTheFanPageOpensItAndFinishesItsMission()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.showPopupMission");
        p.WaitFor("Thích trang của game");
        p.Send("click MissionItem.sendGetReward 4");
        p.WaitFor("Nhận thưởng không thành công");
        p.Send("click MissionItem.TouchItemMission 4");
        p.Send("click ThongBao.GoToLikeFanPage");
        // Logged polls standard error for about five seconds. The full log is the failure message.
        // The reward is refused before the page is opened and granted after.
        Assert.True(p.Logged("OpenURL http://game.example/fanpage"), p.Log.ToString());
        p.Send("click MissionItem.sendGetReward 4");
        p.WaitFor("Nhận thưởng thành công");
    }

    [Fact]
    public void SharingIsRefusedByFacebookAndSaysSo()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.ShowUserInfo");
        p.Send("click UserInfo.TouchShare");
        p.Send("wait 2");
        // The share click itself must print nothing; the refusal appears afterwards as on-screen
        // text.
        Assert.Equal("", p.Send("click PopupShareFB.Share"));
        p.WaitFor("chưa đăng nhập Facebook");
    }

    [Fact]
    public void AGalleryPictureBecomesTheAvatarTheScreensLoad()
    {
        using PlayerSession p = new PlayerSession();
        int id = Me(p, p.LoginAsGuest()).User.id;
        p.Send("click ListGameScreen.ShowUserInfo");
        p.Send("click UserInfo.ChangeAvatar");
        // The picked picture is stored under the player's id, and both the profile and the lobby
        // avatar must load that same file.
        p.WaitFor("ListGameScreen/UserInfo(Clone)/avatar/avatar texture: " + id + ".png");
        p.WaitFor("ListGameScreen/avatar/avatar texture: " + id + ".png");
        // Runs the pause check after the avatar change. PauseReachesTheServer reads Sessions[0],
        // the only session here.
        p.PauseReachesTheServer();
    }

    [Fact]
    public void InAppPurchaseEndsUnpaid()
    {
        using PlayerSession p = new PlayerSession();
        Account a = (Account)Me(p, p.LoginAsGuest()).User;
        p.Send("click ListGameScreen.Payment");
        p.WaitFor("10.000 VND");
        p.Send("select TheNewShop.listMethod 1");
        p.WaitFor("10.000 VND");
        p.Send("click ShopItemPrefab.button");
        p.WaitFor("Giao dịch trong ứng dụng chưa được thanh toán");
        // The gem count is read from the server's account object, not from the screen, and must
        // still be the starting 100.
        Assert.Equal(100, a.Gem);
    }

    [Fact]
    public void TappingATicketOpensThatTicket()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.ShowSupport");
        foreach (string title in new[] { "Một", "Hai" }) {
            p.Send("click SupportPopup.TouchCreateSupport");
            p.Send("type CreateSupport.inputTitle Lỗi " + title);
            p.Send("type CreateSupport.inputPhone 0912345678");
            p.Send("type CreateSupport.inputContent Nội dung " + title);
            p.Send("click CreateSupport.TouchSendSupport");
            p.WaitFor("txtContent: Nội dung " + title);
            // Going back and waiting a second returns to the ticket list before the next ticket is
            // created.
            p.Send("click SupportDetail.TouchBack");
            p.Send("wait 1");
        }
        p.WaitFor("No.1  Lỗi Một");
        // The second list item is expected to open the first ticket, not the one shown last.
        p.Send("click ItemSupport.TouchItemSupport 2");
        p.WaitFor("txtContent: Nội dung Một");
    }

    [Fact]
    public void PrizeRedemptionMovesFromApprovalToTheCardAndIsCollectedOnce()
    {
        using PlayerSession p = new PlayerSession();
        // This is a static field, so setting it to 0 lasts for the rest of the test process. It
        // lets the pending request move on without a delay.
        DoiThuong.ApproveSeconds = 0;
        p.LoginAsGuest();
        p.Send("click ListGameScreen.ShowDapTrung");
        p.WaitFor("> Thẻ cào 10K  50.000 ©");
        p.Send("click DapTrungScreen.Buy");
        p.WaitFor("txtKetQua: Yêu cầu đổi Thẻ cào 10K đang chờ duyệt");
        // The 50.000 price listed for the 10K card comes off straight away: 100.000 - 50.000 =
        // 50.000.
        p.WaitFor("txtGold: 50.000");
        p.Send("click DapTrungScreen.TouchLichSu");
        p.WaitFor("Thẻ cào 10K  Chọn loại thẻ");
        // The card type is typed in the history view. After it is sent, the history marks the item
        // as received with that type, and collecting it shows the final notice.
        p.Send("type DapTrungScreen.inputThe viettel");
        p.Send("click DapTrungScreen.GuiThe");
        p.WaitFor("Thẻ cào 10K - viettel");
        p.Send("click DapTrungScreen.TouchLichSu");
        p.WaitFor("Thẻ cào 10K  Đã nhận  viettel");
        p.Send("click DapTrungScreen.NhanThuong");
        p.WaitFor("Đã nhận Thẻ cào 10K (viettel)");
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
        // Shop type 4 shows the player's own gift code, Gifts.Code of their own account id.
        p.WaitFor("Mã của bạn: " + Gifts.Code(a.id));
        p.Send("type SwitchGemScreen.inputCode WRONG1");
        p.Send("click SwitchGemScreen.sendGiftCode");
        p.WaitFor("Nhận thưởng không thành công");
        p.Send("type SwitchGemScreen.inputCode " + Gifts.Code(b.id));
        p.Send("click SwitchGemScreen.sendGiftCode");
        p.WaitFor("Nhận quà thành công");
        // Redeeming the other account's code adds Gifts.CodeGift to the starting 100000 gold,
        // formatted by Config.FormatGold as the screen shows it.
        p.WaitFor("goldvl: ©" + Config.FormatGold(100000 + Gifts.CodeGift));
    }
}
