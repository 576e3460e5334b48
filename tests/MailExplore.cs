using System;
using System.Linq;
using GameServer;
using tofu.god.model;
using Xunit;
using Xunit.Abstractions;

public class MailExplore
{
    readonly ITestOutputHelper o;
    public MailExplore(ITestOutputHelper o) { this.o = o; }
    static Account Me(PlayerSession p) => p.Server.Accounts.Values.OfType<Account>().Last();

    [Fact]
    public void Explore()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        o.WriteLine(p.WaitFor("Chào mừng bạn"));
        MailBox.Send(p.Server, Me(p), Mail.TYPE_ITEM, "Quà", "Nhận 50.000 chip", "50000");
        MailBox.Send(p.Server, Me(p), Mail.TYPE_TOPUP, "Thẻ nạp", "Chọn loại thẻ");
        MailBox.Send(p.Server, Me(p), Mail.TYPE_AGENT, "Đại lý", "Liên hệ đại lý");
        p.Send("click ListGameScreen.ShowMail");
        o.WriteLine(p.WaitFor("Đại lý"));
        p.Send("click ItemMailScript.TouchMail 1");
        p.Send("click DetailMailPopup.Delete");
        o.WriteLine(p.WaitFor("Không thể xóa"));
        p.Send("click DetailMailPopup.Receive");
        p.Send("wait 1");
        o.WriteLine("gold " + Me(p).Gold);
        p.Send("click ItemMailScript.TouchMail 2");
        p.Send("select TopupMailPopup.selectGroup 2");
        p.Send("click TopupMailPopup.TouchReceive");
        p.Send("wait 1");
        p.Send("click ItemMailScript.TouchMail 3");
        o.WriteLine(p.Send("show"));
        o.WriteLine(string.Join(",", MailBox.Of(Me(p)).Select(m => m.type + "/" + m.status)));
        p.Send("click ListGameScreen.ShowNotification");
        p.Send("wait 0.5");
        p.Send("click Notifications.showContent");
        p.Send("wait 0.5");
        o.WriteLine(p.Send("show"));
        p.Send("click ListGameScreen.showPopupRank");
        p.Send("wait 0.5");
        p.Send("click RankPopup.showPhanThuong");
        p.Send("wait 0.5");
        o.WriteLine(p.Send("show"));
        o.WriteLine(p.Log.ToString());
    }
}
