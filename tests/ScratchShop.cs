using System.Linq;
using GameServer;
using Xunit;
using Xunit.Abstractions;

public class ScratchShop
{
    readonly ITestOutputHelper o;
    public ScratchShop(ITestOutputHelper o) { this.o = o; }
    string F(string s) => string.Join("\n", s.Split('\n').Where(l => !l.Contains("txtAnnounecement") && !l.Contains("txtCCU") && !l.StartsWith("ListGameScreen/txt")));

    [Fact]
    public void Walk()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        string[] cmds = System.IO.File.ReadAllLines("/tmp/shop-cmds.txt");
        foreach (string c in cmds) {
            if (c.StartsWith("#")) continue;
            string r = c.StartsWith("waitfor ") ? p.WaitFor(c.Substring(8), 8) : p.Send(c);
            o.WriteLine("> " + c + "\n" + F(r));
        }
        o.WriteLine(string.Join("\n", p.Log.ToString().Split('\n').Where(l => l.Contains("rror") || l.Contains("xception") || l.Contains("   at ")).Take(40)));
    }
}
