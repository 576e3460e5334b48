/*
 * Drives player sessions through the login, registration, password-recovery and guest screens
 * against an in-process game server, sending click and type commands and waiting for screen text.
 * Accounts are put straight into the server's account map before each flow begins. The two
 * saved-login tests share one server and give the first session's data directory to a second
 * session, so the second start can read what the first saved.
 */
using GameServer;
using Xunit;

public class LoginTests
{
    static void AddAccount(Server server, string name, string password)
    {
        // Every planted account gets id 77 and the same phone number; the recovery test waits for
        // that number on screen.
        server.Accounts[name] = new Account { id = 77, name = name, Password = password, Phone = "0912345678", tid = new TID(77, TID.TYPE_PLAYER, "") };
    }

    static void OpenLogin(PlayerSession p)
    {
        p.WaitFor("scene: MMainLoginScreen");
        p.Send("click MMainLoginScreen.touchLogin");
        p.WaitFor("scene: MLoginScreen");
    }

    [Fact]
    public void LoginRefusesAShortNameAndAWrongPassword()
    {
        using PlayerSession p = new PlayerSession();
        AddAccount(p.Server, "alice01", "secret1");
        OpenLogin(p);
        // abc has 3 characters, below the 6-14 range the refusal message states, while secret1 has
        // 7 and fits 6-12.
        p.Send("type MLoginScreen.inputName abc");
        p.Send("type MLoginScreen.inputPass secret1");
        p.Send("click MLoginScreen.touchLogin");
        p.WaitFor("Tên từ 6-14 ký tự, mật khẩu từ 6-12 ký tự");
        p.Send("type MLoginScreen.inputName alice01");
        p.Send("type MLoginScreen.inputPass wrong12");
        p.Send("click MLoginScreen.touchLogin");
        // WaitFor returns the screen text, so the assert checks that a wrong password leaves the
        // player on the login scene.
        Assert.Contains("scene: MLoginScreen", p.WaitFor("Sai tên đăng nhập hoặc mật khẩu"));
    }

    [Fact]
    public void SavedAccountLogsInBySelfOnTheSecondStart()
    {
        // One server outlives both sessions, so the account and the first session's login are
        // still there for the second.
        Server server = new Server();
        server.Start(0);
        AddAccount(server, "alice01", "secret1");
        string data;
        using (PlayerSession first = new PlayerSession(server)) {
            data = first.DataDir;
            OpenLogin(first);
            first.Send("type MLoginScreen.inputName alice01");
            first.Send("type MLoginScreen.inputPass secret1");
            first.Send("click MLoginScreen.touchLogin");
            first.WaitFor("scene: ListGameScreen");
        }
        // No input is sent here, so reaching the lobby and logging the username shows the saved
        // account signed in by itself.
        using (PlayerSession second = new PlayerSession(server, data)) {
            second.WaitFor("scene: ListGameScreen");
            Assert.True(second.Logged("username = alice01"));
        }
        server.Stop();
    }

    [Fact]
    public void RegisterRefusesATakenNameAndLogsInTheNewOne()
    {
        using PlayerSession p = new PlayerSession();
        AddAccount(p.Server, "alice01", "secret1");
        p.WaitFor("scene: MMainLoginScreen");
        p.Send("click MMainLoginScreen.touchRegister");
        p.WaitFor("scene: MRegisterScreen");
        // Bob!01 is refused for its capital letter and '!', before any password is typed.
        p.Send("type MRegisterScreen.textName Bob!01");
        p.Send("click MRegisterScreen.touchRegister");
        p.WaitFor("Tên chỉ gồm chữ thường, số và dấu _");
        p.Send("type MRegisterScreen.textName alice01");
        p.Send("type MRegisterScreen.textPass secret2");
        p.Send("type MRegisterScreen.textPassCf secret2");
        p.Send("type MRegisterScreen.textPhone 0987654321");
        p.Send("click MRegisterScreen.touchRegister");
        p.WaitFor("Tên tài khoản đã tồn tại");
        p.Send("type MRegisterScreen.textName bob_002");
        p.Send("click MRegisterScreen.touchRegister");
        // The trailing newline makes the match exact, so a longer name that starts with bob_002
        // would not pass.
        p.WaitFor("txtName/txtName: bob_002\n");
    }

    [Fact]
    public void RecoveryAnswersFromTheAccount()
    {
        using PlayerSession p = new PlayerSession();
        AddAccount(p.Server, "alice01", "secret1");
        OpenLogin(p);
        p.Send("click MLoginScreen.openPopUp");
        p.Send("click MLoginScreen.retrievePassword");
        p.WaitFor("Chưa nhập tên tài khoản");
        p.Send("type MLoginScreen.inputAcc alice01");
        p.Send("click MLoginScreen.retrievePassword");
        p.WaitFor("0912345678");
    }

    [Fact]
    public void GuestChoosesADisplayNameAndReachesTheLobby()
    {
        using PlayerSession p = new PlayerSession();
        p.WaitFor("scene: MMainLoginScreen");
        p.Send("click MMainLoginScreen.touchGuest");
        // Retries up to 60 times, pausing 0.3 s each time, while the type command returns a
        // non-empty reply, until the guest name field takes input.
        for (int i = 0; i < 60 && p.Send("type InputNameGuest.textNameInput abc") != ""; i++) p.Send("wait 0.3");
        p.Send("click InputNameGuest.creatName");
        p.WaitFor("Tên từ 6 đến 14 ký tự");
        // Hoa Mai Lan has 11 characters counting its spaces, inside the 6-14 range that abc
        // failed.
        p.Send("type InputNameGuest.textNameInput Hoa Mai Lan");
        p.Send("click InputNameGuest.creatName");
        p.WaitFor("ListGameScreen/txtName/txtName: Hoa Mai Lan\n");
    }

    [Fact]
    public void AutoLoginShowsTheSavedNameWhileItSignsIn()
    {
        Server server = new Server();
        server.Start(0);
        AddAccount(server, "alice01", "secret1");
        string data;
        using (PlayerSession first = new PlayerSession(server)) {
            data = first.DataDir;
            OpenLogin(first);
            first.Send("type MLoginScreen.inputName alice01");
            first.Send("type MLoginScreen.inputPass secret1");
            first.Send("click MLoginScreen.touchLogin");
            first.WaitFor("scene: ListGameScreen");
        }
        // Registers a handler for message 10004 whose body does nothing; the second start is then
        // expected to still show the splash scene with the signing-in text for alice01.
        server.On(10004, (s, p) => { });
        using (PlayerSession second = new PlayerSession(server, data))
            Assert.Contains("scene: MSplash", second.WaitFor("Đang đăng nhập alice01"));
        server.Stop();
    }
}
