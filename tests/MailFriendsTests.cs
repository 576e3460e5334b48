/*
 * Exercises the lobby's mail, guide, settings, friends, ranking, payment and notification screens
 * through player sessions, mostly on guest logins. Tests read the server's account map to learn
 * the id and name a guest was given. Some put in extra accounts with fixed gem and gold amounts
 * before logging in, so the ranking order is known. Friend tests run two or three sessions on one
 * server, and Befriend logs them all in and has the first accept every request before a test goes
 * on.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using GameServer;
using tofu.god.model;
using Xunit;

public class MailFriendsTests
{
    /// <summary>
    /// Takes the last Account among the server's account values; each caller uses it right after a
    /// guest login, relying on that login's account being last.
    /// </summary>
    static Account Me(PlayerSession p) => p.Server.Accounts.Values.OfType<Account>().Last();

    [Fact]
    public void WelcomeMailOfANewAccountIsListedReadAndDeleted()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        // A fresh guest starts with three system mails: the welcome, gift and agent mails that
        // these tests open as entries 1, 2 and 3.
        p.WaitFor("txtCountMail: 3");
        p.Send("click ListGameScreen.ShowMail");
        Assert.Contains("Hệ thống (3)", p.WaitFor("Thư chào mừng"));
        p.Send("click ItemMailScript.TouchMail");
        // Opening the first mail marks it read, so the system tab's unread count drops from 3 to
        // 2.
        Assert.Contains("Hệ thống (2)", p.WaitFor("Chào bạn mới!"));
        p.Send("click DetailMailPopup.Delete");
        // The welcome mail must be absent both right after the delete and after the list is
        // reopened, so the deletion has to persist.
        Assert.DoesNotContain("Thư chào mừng", p.Send("show"));
        p.Send("click ListGameScreen.ShowMail");
        p.WaitFor("Hệ thống (2)");
        Assert.DoesNotContain("Thư chào mừng", p.Send("show"));
    }

    [Fact]
    public void GuideShowsTheFirstEntryThenTheOneTouched()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.ShowGuide");
        p.WaitFor("Luật Tiến Lên Miền Nam");
        p.Send("click ItemGuide.TouchGuide 2");
        Assert.Contains("Mỗi người 9 lá", p.WaitFor("Luật Phỏm"));
    }

    [Fact]
    public void PresetKeepsSoundAndBrightnessInPlayerPrefs()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.ShowSetting");
        p.Send("select SettingPopup.mode 3");
        p.Send("click SettingPopup.setupmode");
        p.Send("click SettingPopup.Close");
        // PlayerPrefs.json maps each key to a string array, and the checks read element 1; preset
        // 3 is expected to store sound 0, brightness 0.25 and vibrate 0.
        var prefs = JsonSerializer.Deserialize<System.Collections.Generic.Dictionary<string, string[]>>(File.ReadAllText(Path.Combine(p.DataDir, "PlayerPrefs.json")));
        Assert.Equal("3", prefs["QUICK_CONFIG"][1]);
        Assert.Equal("0", prefs["SOUND"][1]);
        Assert.Equal("0.25", prefs["BRIGHTNESS"][1]);
        Assert.Equal("0", prefs["VIBRATE"][1]);
    }

    [Fact]
    public void FriendRequestAcceptedShowsInBothLists()
    {
        Server server = new Server();
        server.Start(0);
        using PlayerSession a = new PlayerSession(server), b = new PlayerSession(server);
        a.LoginAsGuest();
        Account accA = Me(a);
        b.LoginAsGuest();
        Account accB = Me(b);
        a.Send("click ListGameScreen.ShowFriend");
        a.Send("click FriendPopup.ShowInputAddFriend");
        a.Send("type FriendPopup.UID " + accB.id);
        a.Send("click FriendPopup.SendRequestAddFriend");
        a.WaitFor("Đã gửi lời mời kết bạn tới " + accB.name);
        // The request arrives as b's fourth mail and shows as one entry in the friends tab.
        b.WaitFor("txtCountMail: 4");
        b.Send("click ListGameScreen.ShowMail");
        b.WaitFor("Bạn bè (1)");
        b.Send("click MailPopup.TouchMessageAddFriend");
        b.Send("click ItemMailFriendScript.Accept");
        b.WaitFor("Đã kết bạn với " + accA.name);
        b.Send("click ListGameScreen.ShowFriend");
        // Both lists are checked, so the acceptance has to reach the sender's list as well as the
        // accepter's.
        b.WaitFor("/name: " + accA.name);
        a.Send("click ListGameScreen.ShowFriend");
        a.WaitFor("/name: " + accB.name);
        server.Stop();
    }

    [Fact]
    public void RankingListsAccountsInOrderOfTheChosenMoney()
    {
        using PlayerSession p = new PlayerSession();
        // rich01 has more gems and poor01 more gold, so the two views order them in opposite ways;
        // the guest is expected second in the first view.
        p.Server.Accounts["rich01"] = new Account { id = 501, name = "rich01", Gem = 500, Gold = 5000, tid = new TID(501, TID.TYPE_PLAYER, "") };
        p.Server.Accounts["poor01"] = new Account { id = 502, name = "poor01", Gem = 5, Gold = 900000, tid = new TID(502, TID.TYPE_PLAYER, "") };
        p.LoginAsGuest();
        p.Send("click ListGameScreen.showPopupRank");
        string screen = p.WaitFor("rich01");
        Assert.True(screen.IndexOf("rich01") < screen.IndexOf("poor01"));
        Assert.Contains("txtMyRank: 2", screen);
        p.Send("click RankPopup.touchRankChip");
        // Both names are on screen in either order, so a fixed wait and show are used instead of
        // WaitFor before comparing positions.
        p.Send("wait 1");
        screen = p.Send("show");
        Assert.True(screen.IndexOf("poor01") < screen.IndexOf("rich01"));
        // In the chip order the second row is expected to be the player's own, so its info popup
        // shows the guest's id.
        p.Send("click ItemRank.TouchInfo 2");
        p.WaitFor("ID:" + Me(p).id);
    }

    [Fact]
    public void ItemMailIsKeptUntilItsChipIsClaimedOnce()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.ShowMail");
        p.WaitFor("Quà tặng");
        // Entry 2 is the gift mail; deleting it before its chip is received is refused.
        p.Send("click ItemMailScript.TouchMail 2");
        p.Send("click DetailMailPopup.Delete");
        p.WaitFor("Không thể xóa thư này");
        p.Send("click DetailMailPopup.Receive");
        p.WaitFor("txtGold: 150.000");
        // The second Receive must not pay again, since the final screen still shows 150.000; only
        // after receiving does Delete remove the mail.
        p.Send("click DetailMailPopup.Receive");
        p.Send("click DetailMailPopup.Delete");
        p.Send("click ListGameScreen.ShowMail");
        string screen = p.WaitFor("Hệ thống (2)");
        Assert.DoesNotContain("Quà tặng", screen);
        Assert.Contains("txtGold/txtGold: 150.000\n", screen);
    }

    [Fact]
    public void TopupMailAfterAnUnpaidCardIsAnsweredUnpaid()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.Payment");
        p.WaitFor("10.000 VND");
        p.Send("click ShopItemPrefab.button");
        p.Send("type PopUpCard.inputPin 123456789");
        p.Send("type PopUpCard.inputSerial 987654321");
        p.Send("click PopUpCard.Send");
        p.WaitFor("txtCountMail: 4");
        p.Send("click ListGameScreen.ShowMail");
        p.WaitFor("Thông báo nạp tiền");
        // The card purchase added a fourth mail, the top-up notice, opened here as entry 4.
        p.Send("click ItemMailScript.TouchMail 4");
        p.Send("select TopupMailPopup.selectGroup 2");
        p.WaitFor("Chọn loại thẻ để nhận");
        p.Send("click TopupMailPopup.TouchReceive");
        p.WaitFor("Hệ thống (3)");
        // After receiving, the card-type prompt must be gone and gold must still read 100.000.
        p.Send("wait 1");
        string screen = p.Send("show");
        Assert.DoesNotContain("Chọn loại thẻ để nhận", screen);
        Assert.Contains("txtGold/txtGold: 100.000\n", screen);
    }

    [Fact]
    public void TickerAndNotificationsShowAfterLogin()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.WaitFor("txtAnnounecement: Chào mừng bạn đến với sòng bài!");
        p.Send("click ListGameScreen.ShowNotification");
        p.WaitFor("Đua top đại gia");
        p.Send("click Notifications.showContent");
        Assert.Contains("Xếp hạng", p.WaitFor("Người chơi giàu nhất tuần nhận 1.000.000 chip."));
    }

    [Fact]
    public void AgentMailOpensItsOwnPopup()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ListGameScreen.ShowMail");
        p.WaitFor("Đại lý chính thức");
        p.Send("click ItemMailScript.TouchMail 3");
        Assert.Contains("Hệ thống (2)", p.WaitFor("AgentMailPopup(Clone)/txtContent/txtContent: Mua bán chip qua đại lý"));
    }

    [Fact]
    public void RankingRewardsListThePrizeOfEachPlace()
    {
        using PlayerSession p = new PlayerSession();
        // rich01, with 5,000,000 gold, puts the guest at rank 2 and is the name expected in the
        // weekly top 1.
        p.Server.Accounts["rich01"] = new Account { id = 501, name = "rich01", Gold = 5000000, tid = new TID(501, TID.TYPE_PLAYER, "") };
        p.LoginAsGuest();
        p.Send("click ListGameScreen.showPopupRank");
        p.WaitFor("txtMyRank: 2");
        p.Send("click RankPopup.showPhanThuong");
        string screen = p.WaitFor("title: Phần thưởng Đại gia");
        // Place one uses its own row prefab with 1.000.000; the other places use the shared
        // prefab, showing 500.000.
        Assert.Contains("itemRankReward1Prefab(Clone)/txtReward/txtReward: 1.000.000", screen);
        Assert.Contains("itemRankRewardPrefab(Clone)/txtReward/txtReward: 500.000", screen);
        // the rankings after the events (win, chip, level) ask for their rewards (65)
        p.Send("click RankRewardPopup.Close");
        p.Send("wait 1");
        p.Send("select RankPopup.menuRankGroup 1");
        p.Send("click RankPopup.showPhanThuong");
        Assert.Contains("txtRankTitle/txtRankTitle: Top tuần", p.WaitFor("txtPosition/txtPosition: Top 1: rich01"));
    }

    // All log in; each other asks a for friendship by id, a accepts them from the mail; a's friend list is open and shows them.
    static Account[] Befriend(PlayerSession a, params PlayerSession[] others)
    {
        a.LoginAsGuest();
        Account accA = Me(a);
        Account[] accs = new Account[others.Length];
        for (int i = 0; i < others.Length; i++) {
            others[i].LoginAsGuest();
            accs[i] = Me(others[i]);
            others[i].Send("click ListGameScreen.ShowFriend");
            others[i].Send("click FriendPopup.ShowInputAddFriend");
            others[i].Send("type FriendPopup.UID " + accA.id);
            others[i].Send("click FriendPopup.SendRequestAddFriend");
        }
        a.Send("click ListGameScreen.ShowMail");
        a.WaitFor("Bạn bè (" + others.Length + ")");
        a.Send("click MailPopup.TouchMessageAddFriend");
        // Each Accept lowers the friends-tab count by one, from N-1 down to 0; waiting for each
        // count keeps the next click from landing before the previous accept is done.
        for (int left = others.Length - 1; left >= 0; left--) {
            a.Send("click ItemMailFriendScript.Accept");
            a.WaitFor("Bạn bè (" + left + ")");
        }
        a.Send("click ListGameScreen.ShowFriend");
        foreach (Account acc in accs) a.WaitFor("/name: " + acc.name);
        return accs;
    }

    [Fact]
    public void FriendTouchedShowsTheirInfo()
    {
        using PlayerSession a = new PlayerSession(), b = new PlayerSession(a.Server);
        // Befriend returns accounts in the order the sessions were passed, so index 0 is b's.
        Account accB = Befriend(a, b)[0];
        a.Send("click FriendGame.showUserInfo");
        Assert.Contains("txtName: " + accB.name, a.WaitFor("ID:" + accB.id));
    }

    [Fact]
    public void FriendsRemovedOneAfterTheOtherLeaveTheList()
    {
        using PlayerSession a = new PlayerSession(), b = new PlayerSession(a.Server), c = new PlayerSession(a.Server);
        Account[] friends = Befriend(a, b, c);
        // With two friends there are two passes: one name must remain after the first removal and
        // none after the second.
        for (int left = 1; left >= 0; left--) {
            a.Send("select FriendPopup.radioGroup 0");
            a.Send("click FriendPopup.CloseFriend");
            a.WaitFor("Hủy kết bạn với ");
            a.Send("click ThongBao.button2");
            // Polls up to 30 times with 0.3 s pauses until no more than left friend names still
            // show; each count sends a fresh show for every friend.
            for (int i = 0; friends.Count(f => a.Send("show").Contains("/name: " + f.name)) > left; i++) {
                Assert.True(i < 30, "the friend stayed in the list");
                a.Send("wait 0.3");
            }
        }
    }
}
