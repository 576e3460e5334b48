using System;
using System.Collections.Generic;
using System.Linq;
using tofu.god.model;
using UnityEngine;
using Xunit;

public class PhomBinhTests
{
    const string Ranks = "2 3 4 5 6 7 8 9 10 J Q K A", Suits = "scdh";

    // "3s 10h 2d": rank symbol + suit (s bích, c tép, d rô, h cơ).
    static List<Card> Deck(string spec)
    {
        List<string> ranks = Ranks.Split(' ').ToList();
        return spec.Split(' ').Select(c => new Card { rank = ranks.IndexOf(c.Substring(0, c.Length - 1)), suit = Suits.IndexOf(c[^1]) }).ToList();
    }

    static List<CardGame> Hand(string spec)
    {
        if (spec == "") return new List<CardGame>();
        return Deck(spec).Select(c => { CardGame g = new GameObject("card").AddComponent<CardGame>(); g.card = c; return g; }).ToList();
    }

    // A card as the screens name it: rank symbol ("=" for 10) and suit.
    static string Shown(string card)
    {
        Card c = Deck(card)[0];
        return Card.RANK_SYMBOLS[c.rank] + Card.SUIT_SYMBOLS_1[c.suit];
    }

    // A new table with the game's option (cược lớn / tính Át), as the lobby offers it: a stake, then the
    // other type in the choice popup; no table is found, so one is made.
    static PlayerSession SitWithOption(string domain, string scene)
    {
        PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ItemGame.TouchPlayGame " + (Array.IndexOf(ListGameScreen.listGame, domain) + 1));
        p.WaitFor("scene: ManageTableScreen");
        p.Send("click BetGame.Click");
        p.Send("click ManageTableScreen.ChoiceOther");
        p.WaitFor("scene: " + scene);
        p.WaitFor(scene + "/startButton/");
        return p;
    }

    // Phỏm, the player first with 10 cards, then three stand-in players with 9, then the pile.
    const string PhomDeck = "Jh Qh 2s 2c 2d 5c 7d 9s 4h 6s  10c 10d 10s 3h 8h Ks Kd 5d 9c  Jc Jd Js 3d 8s 4c 9h 7c As  "
        + "Kh 3s 4s 5s 6c 6d 6h 8c 9d  7s 2h Ac 5h 7h 10h Kc 3c 4d 8d Qs Qc Qd Ad Ah";

    static PlayerSession StartPhom()
    {
        PlayerSession p = SitWithOption("phom", "TaLaScreen");
        GameServer.Phom.NextDeck = Deck(PhomDeck.Replace("  ", " "));
        p.Send("click TaLaScreen.StartTable");
        p.WaitFor("/danhButton:");
        return p;
    }

    // Discards the i-th card of the sorted hand and waits for the next turn.
    static void Discard(PlayerSession p, int i)
    {
        p.Send("tap TaLaScreen.myCards " + i);
        p.Send("click TaLaScreen.TouchDanh");
        p.WaitFor("/bocButton:");
    }

    [Fact]
    public void PhomTableWithCuocLon()
    {
        using PlayerSession p = StartPhom();
        string screen = p.Send("show");
        Assert.Contains("cuocLonLabel: Cược lớn", screen);
        Assert.Equal(10, screen.Split('\n').Count(l => l.Contains("listCardTransform/listCardTransform/")));
    }

    [Fact]
    public void PhomDraw()
    {
        using PlayerSession p = StartPhom();
        Discard(p, 7);
        Assert.Contains("player0/" + Shown("9s") + "/", p.Send("show"));
        p.Send("click TaLaScreen.TouchBoc");
        p.WaitFor("listCardTransform/" + Shown("5h") + "/");
    }

    // The discard K♥ makes J-Q-K♥: eaten, paid, and the eater's last discard moves to the eaten player.
    [Fact]
    public void PhomEatAndTransfer()
    {
        using PlayerSession p = StartPhom();
        Discard(p, 7);
        p.WaitFor("/anButton:");
        p.Send("click TaLaScreen.TouchAn");
        string screen = p.WaitFor("player3/" + Shown("9s") + "/");
        Assert.Contains("listCardTransform/" + Shown("Kh") + "/", screen);
        Assert.Contains("/danhButton:", screen);
    }

    static void EatLayAndSend(PlayerSession p)
    {
        Discard(p, 7);
        p.WaitFor("/anButton:");
        p.Send("click TaLaScreen.TouchAn");
        p.WaitFor("/haButton:");
        p.Send("click TaLaScreen.TouchHa");
        p.WaitFor("player0/" + Shown("Kh") + "/");
        Discard(p, 3);
        p.Send("click TaLaScreen.TouchBoc");
        p.WaitFor("listCardTransform/" + Shown("Kc") + "/");
        Discard(p, 3);
        p.Send("click TaLaScreen.TouchBoc");
        p.WaitFor("/guiButton:");
        p.Send("click TaLaScreen.TouchGui");
    }

    // Lay down J-Q-K♥ and 2-2-2, then send 6♠ to the 3-4-5♠ the last stand-in player laid down.
    [Fact]
    public void PhomLayDownAndSend()
    {
        using PlayerSession p = StartPhom();
        EatLayAndSend(p);
        string screen = p.WaitFor("player3/" + Shown("6s") + "/");
        Assert.Contains("player0/" + Shown("2d") + "/", screen);
        Assert.DoesNotContain("listCardTransform/" + Shown("6s") + "/", screen);
    }

    // Fewest points first; the others pay one, two and three stakes.
    [Fact]
    public void PhomResult()
    {
        using PlayerSession p = StartPhom();
        EatLayAndSend(p);
        p.WaitFor("player3/" + Shown("6s") + "/");
        p.Send("tap TaLaScreen.myCards 2");
        p.Send("click TaLaScreen.TouchDanh");
        p.WaitFor("player0/goldLabel/goldLabel: +6");
    }

    // Ù: three sets of three and the drawn Q♥ make a fourth Q; each stand-in player pays five stakes.
    [Fact]
    public void PhomU()
    {
        using PlayerSession p = SitWithOption("phom", "TaLaScreen");
        GameServer.Phom.NextDeck = Deck("2s 2c 2d Ah Ad Ac Qs Qc Qd Kc " + PhomDeck.Split("  ")[1] + " " + PhomDeck.Split("  ")[2] + " "
            + PhomDeck.Split("  ")[3] + " 7s 5h 4d Qh Jh 5c 7d 9s 4h 6s 2h 7h 10h 3c 8d");
        p.Send("click TaLaScreen.StartTable");
        p.WaitFor("/danhButton:");
        Discard(p, 6);
        p.Send("click TaLaScreen.TouchBoc");
        p.WaitFor("player0/goldLabel/goldLabel: +15");
    }

    // Mậu Binh: the player's 13 (dealt order lủng: the front chi 8-8-8 beats the middle two pairs; moving K♠ to
    // the front mends it), a stand-in player whose dealt order holds, two whose dealt order is lủng.
    const string BinhDeck = "As Ah Ad 4c 6h Ks Kh Qd Qc 2d 8s 8c 8d  2s 2h 2c 4h 6c 3s 3d 9d Js Qs 5h 7c 10d  "
        + "4s 7h 9c Jd Kc 5s 8h 10c 3h 6d 9h 9s 4d  Ac 3c 6s Qh Kd 7s 10s Jh 5c 7d 10h Jc 5d";

    static PlayerSession StartBinh()
    {
        PlayerSession p = SitWithOption("binh", "MauBinhScreen");
        GameServer.MauBinh.NextDeck = Deck(BinhDeck.Replace("  ", " "));
        p.Send("click MauBinhScreen.StartTable");
        p.WaitFor("/xepXongButton:");
        return p;
    }

    [Fact]
    public void BinhTableWithAces()
    {
        using PlayerSession p = SitWithOption("binh", "MauBinhScreen");
        Assert.Contains("Tính Át", p.Send("show"));
    }

    [Fact]
    public void BinhDeal()
    {
        using PlayerSession p = StartBinh();
        string screen = p.Send("show");
        Assert.Equal(13, screen.Split('\n').Count(l => l.Contains("listCardTransform/listCardTransform/")));
        Assert.Contains("listCardTransform/" + Shown("8d") + "/", screen);
    }

    [Fact]
    public void BinhArrangeByDrag()
    {
        using PlayerSession p = StartBinh();
        p.Send("drag MauBinhScreen.listCardGame 5 12");
        p.Send("click MauBinhScreen.TouchXepXong");
        string screen = p.WaitFor("player0/goldLabel/goldLabel: +18");
        Assert.Contains("player1/goldLabel/goldLabel: +6", screen);
    }

    // Submitted as dealt: binh lủng loses every chi (twice: sập) to the one arranged hand, ties the other lủng
    // hands, and pays from the balance (100 gems).
    [Fact]
    public void BinhSubmitAndPay()
    {
        using PlayerSession p = StartBinh();
        p.Send("click MauBinhScreen.TouchXepXong");
        string screen = p.WaitFor("player0/goldLabel/goldLabel: -6");
        Assert.Contains("player1/goldLabel/goldLabel: +18", screen);
        Assert.Contains("player1/" + Shown("2s") + "/", screen);
        p.WaitFor("player0/cashLabel/cashLabel: ¶^Cfcc530ff94");
    }

    static string Names(List<CardGame> cards)
    {
        return cards == null ? null : string.Join(" ", cards.Select(c => Ranks.Split(' ')[c.card.rank] + Suits[c.card.suit]).OrderBy(x => x));
    }

    // Ăn: the last discard can be eaten when it makes a phỏm with the hand, without breaking a phỏm
    // that holds a card eaten before.
    [Theory]
    [InlineData("5h 6h Ks 2c", "", "7h", true)]
    [InlineData("9s 9c Ks 2c", "", "9d", true)]
    [InlineData("5h 8h Ks 2c", "", "7h", false)]
    [InlineData("9s 9c 9d 4h 5h", "9d", "6h", true)]
    [InlineData("9s 9c 9d 4h 5h", "9d", "9h", false)]
    public void CanEatTheLastDiscard(string hand, string eaten, string discard, bool canEat)
    {
        Host.Reset();
        List<CardGame> cards = Hand(hand);
        List<CardGame> scored = cards.Where(c => Hand(eaten).Any(e => e.card.rank == c.card.rank && e.card.suit == c.card.suit)).ToList();
        Assert.Equal(canEat, ConfigCardGameManager.CheckCardCanScore(cards, scored, Hand(discard)[0]));
    }

    // Phỏm found for laying down, Ù, a card that may be discarded, cards that can be sent.
    [Fact]
    public void PhomInTheHand()
    {
        Host.Reset();
        List<CardGame> hand = Hand("3s 4s 5s 9c 9d 9h Kd 2c 7h");
        Assert.Equal("3s 4s 5s 9c 9d 9h", Names(ConfigCardGameManager.getAllPhom(hand, new List<CardGame>())));
        Assert.Null(ConfigCardGameManager.getAllPhom(Hand("3s 5s 9c 9d Kd 2c 7h Ah Qc"), new List<CardGame>()));

        Assert.True(ConfigCardGameManager.checkU(Hand("3s 4s 5s 9c 9d 9h Jh Qh Kh 2c")));
        Assert.False(ConfigCardGameManager.checkU(Hand("3s 4s 5s 9c 9d 9h Jh Qh 2d 2c")));

        Assert.False(ConfigCardGameManager.checkCardCanCast(hand, new List<CardGame> { hand.First(c => c.card.rank == 7 && c.card.suit == 1) }, hand.First(c => c.card.rank == 7 && c.card.suit == 1)));
        Assert.True(ConfigCardGameManager.checkCardCanCast(hand, new List<CardGame> { hand.First(c => c.card.rank == 7 && c.card.suit == 1) }, hand.First(c => c.card.rank == 11)));

        Assert.Equal("6s 9s", Names(ConfigCardGameManager.checkCanSendCardToOp(Hand("6s 9s Kd"), Hand("3s 4s 5s 9c 9d 9h"), false)));
        Assert.Null(ConfigCardGameManager.checkCanSendCardToOp(Hand("7s Kd"), Hand("3s 4s 5s"), false));
    }

    // Binh lủng: the back chi (5 cards) must beat the middle one, the middle one the front (3 cards).
    [Theory]
    [InlineData("2s 2c 7d 8h Jc", "3s 3c 3d 9h Qc", "As Kd 4h", true)]
    [InlineData("3s 3c 3d 9h Qc", "2s 2c 7d 8h Jc", "As Kd 4h", false)]
    [InlineData("3s 3c 3d 9h Qc", "2s 2c 7d 8h Jc", "5s 5d 4h", true)]
    [InlineData("3s 3c 3d 9h Qc", "6s 6c 7d 8h Jc", "9s 9d 4h", true)]
    [InlineData("4s 5c 6d 7h 8c", "Ks Kc Kd 9h Qc", "As Ad 4h", false)]
    [InlineData("Ks Kc Kd 9h Qc", "4s 5c 6d 7h 8c", "As Ad 4h", true)]
    public void BinhLung(string chi1, string chi2, string chi3, bool lung)
    {
        Host.Reset();
        Assert.Equal(lung, ConfigCardGameManager.checkBinhLung(Hand(chi1), Hand(chi2), Hand(chi3), true));
    }

    // Special hands (checkMB): 1 rồng cuốn, 2 sảnh rồng, 3/4 thirteen/twelve of one colour, 5 three thùng,
    // 6 three sảnh, 7 six pairs; 0 none.
    [Theory]
    [InlineData("2h 3h 4h 5h 6h 7h 8h 9h 10h Jh Qh Kh Ah", 1)]
    [InlineData("2s 3h 4h 5h 6h 7h 8h 9h 10h Jh Qh Kh Ah", 2)]
    [InlineData("2h 2d 4h 5h 6h 7h 8h 9h 10h Jh Qh Kh Kd", 3)]
    [InlineData("2h 2d 4h 5h 6h 7h 8h 9h 10h Jh Qh Kh Ks", 4)]
    [InlineData("2s 5s 7s 9s Js 3c 6c 8c 10c Qc 4d 8d Kd", 5)]
    [InlineData("2s 3c 4d 5h 6s 2c 3d 4h 5s 6c 7d 8h 9s", 6)]
    [InlineData("2s 2c 4d 4h 6s 6c 9d 9h Js Jc Kd Kh Ah", 7)]
    [InlineData("2s 2c 4d 5h 6s 6c 9d 9h Js Jc Kd Kh Ah", 0)]
    public void SpecialHands(string hand, int special)
    {
        Host.Reset();
        List<CardGame> cards = Hand(hand);
        Assert.Equal(special, ConfigCardGameManager.checkMB(cards.Take(5).ToList(), cards.Skip(5).Take(5).ToList(), cards.Skip(10).ToList()));
    }

    // Laid down 2-2-2 on the first turn: the next discard 9♥ would make 9-9-9, but it is no longer offered.
    [Fact]
    public void PhomNoEatingAfterLayDown()
    {
        using PlayerSession p = SitWithOption("phom", "TaLaScreen");
        GameServer.Phom.NextDeck = Deck("2s 2c 2d 9s 9c 4h 6c 8d Jh Ks 10c 10d 10s 3h 8h Kh Kd 5d 7c Jc Jd Js 3d 8s 4c 7h Qc As "
            + "3s 4s 5s 6d 6h 6s 2h 3c 9h 7s 5c Ac 4d 5h 7d 8c 9d 10h Qs Qd Qh Kc Ad Ah");
        p.Send("click TaLaScreen.StartTable");
        p.WaitFor("/haButton:");
        p.Send("click TaLaScreen.TouchHa");
        p.WaitFor("player0/" + Shown("2d") + "/");
        Discard(p, 6);
        string screen = p.Send("show");
        Assert.Contains("player3/" + Shown("9h") + "/", screen);
        Assert.DoesNotContain("/anButton:", screen);
    }

    // The create popup's own option: "Cược lớn" picked there reaches the table.
    [Fact]
    public void PhomTableCreatedWithCuocLonFromThePopup()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.Send("click ItemGame.TouchPlayGame " + (Array.IndexOf(ListGameScreen.listGame, "phom") + 1));
        p.WaitFor("scene: ManageTableScreen");
        p.Send("click ManageTableScreen.ShowCreatTablePopup");
        p.Send("select ManageTableScreen.typeCreate 1");
        p.Send("click ManageTableScreen.CreatTable");
        p.WaitFor("scene: TaLaScreen");
        p.Send("click TaLaScreen.StartTable");
        p.WaitFor("cuocLonLabel: Cược lớn");
    }

    static string Discards(string screen) => string.Join("\n", screen.Split('\n').Where(l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^TaLaScreen/player\d/[^/]+/rankLabel")).OrderBy(l => l));

    // Reconnect: back at the table, each seat's discards and card count, my turn to draw; the round goes on.
    [Fact]
    public void PhomReconnectShowsTheDiscardsAgain()
    {
        using PlayerSession p = StartPhom();
        Discard(p, 7);
        string before = p.Send("show");
        p.Send("click EnergyCount.Reconnect");
        p.Send("wait 0.5");
        p.Send("click ThongBaoDisConnect.tryAgainConnect");
        Assert.True(p.Logged("list phomha.count"), p.Log.ToString());
        p.Send("wait 1");
        string back = p.Send("show");
        Assert.Equal(4, Discards(back).Split('\n').Length);
        Assert.Equal(Discards(before), Discards(back));
        Assert.Equal(3, back.Split('\n').Count(l => l.EndsWith("remainingCardsLabel: 9")));
        p.Send("click TaLaScreen.TouchBoc");
        p.WaitFor("listCardTransform/" + Shown("5h") + "/");
    }

    // Reconnect: back while arranging, the arrangement countdown runs; the hand is still submitted and paid.
    [Fact]
    public void BinhReconnectShowsTheArrangementCountdown()
    {
        using PlayerSession p = StartBinh();
        p.Send("click EnergyCount.Reconnect");
        p.Send("wait 0.5");
        p.Send("click ThongBaoDisConnect.tryAgainConnect");
        string back = p.WaitFor("secondLabel/secondLabel: 5", 10);
        Assert.Equal(13, back.Split('\n').Count(l => l.Contains("listCardTransform/listCardTransform/")));
        p.Send("click MauBinhScreen.TouchXepXong");
        p.WaitFor("player0/goldLabel/goldLabel: -6");
    }
}
