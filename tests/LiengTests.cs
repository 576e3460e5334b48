using System;
using Xunit;
using Xunit.Abstractions;

public class LiengTests
{
    readonly ITestOutputHelper output;
    public LiengTests(ITestOutputHelper output) { this.output = output; }

    [Fact]
    public void Explore()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        output.WriteLine(p.SitAt("lieng"));
        p.Send("wait 14");
        output.WriteLine(p.Send("show"));
        p.Send("wait 10");
        output.WriteLine(p.Send("show"));
        output.WriteLine(p.Log.ToString());
    }
}
