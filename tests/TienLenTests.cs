/*
 * Plays the Tiến Lên table games end to end through a PlayerSession, which sends clicks, taps and
 * waits and reads the screen back as text lines of the form path: value. Seat logs in and sits at
 * a game's table. It can preset the next deal so the player's own cards come first, then starts
 * the round. Labels pulls card ranks out of a screen dump by parent transform, and MyLead polls
 * until the turn is back. Rules builds the table screen and a rule component directly in-process,
 * so the combo checks can be called without a session; those in-process checks reset Host and set
 * Config.gameTID before anything else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using tofu.god.model;
using UnityEngine;
using Xunit;

public class TienLenTests
{
    /// <summary>
    /// The order of Ranks gives the rank index a Card carries: "2" is 0, "3" is 1, "10" is 8 and
    /// "A" is 12, so the 2 has the lowest index. Suits s, c, d, h are 0 to 3.
    /// </summary>
    const string Ranks = "2 3 4 5 6 7 8 9 10 J Q K A", Suits = "scdh";

    // "3s 10h 2d": rank symbol + suit (s bích, c tép, d rô, h cơ).
    static List<Card> Deck(string spec)
    {
        // Each token is split into all but its last character, which is the rank ("10h" gives
        // "10", index 8), and its last character, which is the suit ('h', index 3). A symbol
        // missing from either list gives -1 from IndexOf rather than an error.
        List<string> ranks = Ranks.Split(' ').ToList();
        return spec.Split(' ').Select(c => new Card { rank = ranks.IndexOf(c.Substring(0, c.Length - 1)), suit = Suits.IndexOf(c[^1]) }).ToList();
    }

    static List<CardGame> Hand(string spec)
    {
        // Each card gets its own GameObject with a CardGame component, the same component type the
        // rule code reads from a real hand.
        return Deck(spec).Select(c => { CardGame g = new GameObject("card").AddComponent<CardGame>(); g.card = c; return g; }).ToList();
    }

    // The scene's roots, in-process: the table screen and the rule component.
    static ScreenBase Rules(Type rules, string table = null, int typeAction = -2)
    {
        // The reset runs first and the game id is set after it. TienLenMienNamScreen rules get
        // tlmn; any other rules type gets tldl.
        Host.Reset();
        Config.gameTID = new TID(0, TID.TYPE_ROOM, rules == typeof(TienLenMienNamScreen) ? "tlmn" : "tldl");
        GameObject root = new GameObject("screen");
        TienLenBaseScreen screen = root.AddComponent<TienLenBaseScreen>();
        // Both components sit on one GameObject. The rule component is added by type and cast to
        // ScreenBase, so GetTypeCard, CheckCard and CheckChat can be called the same way on either
        // rule set.
        ScreenBase r = (ScreenBase)root.AddComponent(rules);
        // The table's last cast is empty when no table is given. The default typeAction of -2 is
        // the value GetTypeCard gives for cards that form no combo.
        screen.listLastCardGameOnTable = table == null ? new List<CardGame>() : Hand(table);
        screen.typeAction = typeAction;
        return r;
    }

    // Sits at a table of the game with the next deal fixed: the first 13 cards (Xâm 10) go to the player.
    static PlayerSession Seat(string domain, string hand = null)
    {
        PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.SitAt(domain);
        if (hand != null) {
            List<Card> mine = Deck(hand);
            // The preset deck is the chosen cards, then the rest of the 52 in order: index i gives
            // rank i % 13 and suit i / 13, so i = 0 is 2s, i = 12 is As and i = 13 is 2c. A card
            // already chosen is skipped, so none is dealt twice.
            GameServer.TienLen.NextDeck = mine.Concat(Enumerable.Range(0, 52).Select(i => new Card { rank = i % 13, suit = i / 13 })
                .Where(c => !mine.Any(m => m.rank == c.rank && m.suit == c.suit))).ToList();
        }
        // The deck is preset before StartTable, so the round that starts here uses it. The wait
        // returns once the hand's cards are on screen.
        p.Send("click TienLenBaseScreen.StartTable");
        p.WaitFor("myHandTransform/");
        return p;
    }

    static string Labels(string screen, string parent)
    {
        // Takes the rankLabel value of each card under the given parent, in screen order; for the
        // Combos hand this yields "3 4 5 7 7 9 9 9 J Q K A 2". The parent goes into the pattern
        // unescaped.
        return string.Join(" ", Regex.Matches(screen, parent + "/cardPrefab\\(Clone\\)/\\S*rankLabel: (\\S+)").Select(m => m.Groups[1].Value));
    }

    // Everyone else passed: the table is cleared and the turn is back with the player.
    static string MyLead(PlayerSession p)
    {
        // Up to 60 polls, 0.3 s apart. It returns when player0 has a secondLabel and nothing is
        // under tableTransform, which is the state once every other seat has passed.
        for (int i = 0; i < 60; i++) {
            string screen = p.Send("show");
            if (screen.Contains("player0/secondLabel") && !screen.Contains("tableTransform/")) return screen;
            p.Send("wait 0.3");
        }
        Assert.Fail("the turn never came back:\n" + p.Send("show"));
        // Assert.Fail throws, so this return is never reached; it is there only because every path
        // of the method must return a value.
        return null;
    }

    // A straight from 3 to A (two cards chosen lift it), then the 2: the stand-in players pass and my hand is out first.
    static PlayerSession PlayOutAWinningHand(string domain)
    {
        PlayerSession p = Seat(domain, "3s 4s 5s 6s 7s 8s 9s 10s Js Qs Ks As 2h");
        // Clicks are 1-based positions in the shown hand; positions 1 and 2 are the 3 and 4.
        for (int i = 1; i <= 2; i++) p.Send("click CardGame.Click " + i);
        p.Send("click TienLenBaseScreen.Action");
        p.WaitFor("tableTransform/");
        MyLead(p);
        // After the straight only the 2h is left, so position 1 picks it.
        p.Send("click CardGame.Click 1");
        p.Send("click TienLenBaseScreen.Action");
        // Returns right after the last cast; callers wait for the result themselves, for example
        // for goldLabel: +.
        return p;
    }

    static void BackToTheLobby(PlayerSession p)
    {
        // Two steps back, each waited for: the table quits to the table list, which quits to the
        // game list.
        p.Send("click TienLenBaseScreen.Quit");
        p.WaitFor("scene: ManageTableScreen");
        p.Send("click ManageTableScreen.Quit");
        p.WaitFor("scene: ListGameScreen");
    }

    // A fixed deal: a random one may give a hand four 2s, which wins at once.
    const string Combos = "3s 4d 5h 7s 7c 9s 9d 9h Jc Qd Kh Ah 2s";

    [Fact]
    public void DealShowsThirteenCardsInTheHand()
    {
        using PlayerSession p = Seat("tlmn", Combos);
        string screen = p.WaitFor("player0/secondLabel");
        // The other seat shows only a count, 13, next to my thirteen labels.
        Assert.Equal(13, Labels(screen, "myHandTransform").Split(' ').Length);
        Assert.Matches("player1/\\S*remainingCardsLabel: 13", screen);
    }
    [Fact]
    public void ChatLineTypedReachesMySeatBubble()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.SitAt("tlmn");
        // The chat panel is opened and the line is typed and sent; it must appear in the bubble of
        // player0, my own seat.
        p.Send("click TienLenBaseScreen.OnChatButtonClick");
        p.Send("type Chat.inputText chào cả bàn");
        p.Send("click Chat.sendMessage");
        p.WaitFor("TienLenMienNamScreen/player0/chatText/chatText: chào cả bàn");
    }

    [Fact]
    public void ReconnectDuringARoundShowsMyHandAndTurnAgain()
    {
        using PlayerSession p = Seat("tlmn", Combos);
        p.Send("wait 3");
        // Three seconds in, the countdown has left 20. So the 20 waited for after reconnecting
        // comes from the restored round, not from the first deal; the newline pins the whole value
        // to 20.
        Assert.DoesNotContain("secondLabel: 20\n", p.Send("show"));
        p.Send("click EnergyCount.Reconnect");
        p.Send("click ThongBaoDisConnect.tryAgainConnect");
        string back = p.WaitFor("secondLabel: 20\n");
        // The hand comes back whole and in the dealt order, since no card was cast.
        Assert.Equal("3 4 5 7 7 9 9 9 J Q K A 2", Labels(back, "myHandTransform"));
    }

    [Fact]
    public void SortPutsTheCombosInTheCodesOrder()
    {
        using PlayerSession p = Seat("tlmn", Combos);
        Assert.Equal("3 4 5 7 7 9 9 9 J Q K A 2", Labels(p.Send("show"), "myHandTransform"));
        p.Send("click TienLenBaseScreen.Sort");
        // Sort groups the combos: the straights J Q K A and 3 4 5 come first, then the triple 9s,
        // the pair of 7s, and the lone 2 last.
        Assert.Equal("J Q K A 3 4 5 9 9 9 7 7 2", Labels(p.Send("show"), "myHandTransform"));
    }

    [Fact]
    public void ChoosingTwoCardsOfATripleLiftsTheTriple()
    {
        using PlayerSession p = Seat("tlmn", Combos);
        // Positions 6 and 7 of "3 4 5 7 7 9 9 9 …" are two of the three 9s; the cast also takes
        // the third.
        p.Send("click CardGame.Click 6");
        p.Send("click CardGame.Click 7");
        p.Send("click TienLenBaseScreen.Action");
        Assert.Equal("9 9 9", Labels(p.WaitFor("tableTransform/"), "tableTransform"));
        Assert.Equal("3 4 5 7 7 J Q K A 2", Labels(p.Send("show"), "myHandTransform"));
    }

    [Fact]
    public void CastReachesTheTableAndTheTurnGoesRound()
    {
        using PlayerSession p = Seat("tlmn", Combos);
        p.Send("click CardGame.Click 1");
        p.Send("click TienLenBaseScreen.Action");
        p.Send("wait 0.2");
        string screen = p.Send("show");
        // 0.2 s after the cast the lone 3 is on the table and player1's seat has the countdown.
        Assert.Equal("3", Labels(screen, "tableTransform"));
        Assert.Contains("player1/secondLabel", screen);
        screen = MyLead(p);
        // Once the others pass, the 12 cards left are still in hand.
        Assert.Equal(12, Labels(screen, "myHandTransform").Split(' ').Length);
    }

    // A straight of twelve, then the two: the stand-in players pass, the hand is out, the round ends.
    [Theory]
    [InlineData("tlmn")]
    [InlineData("tldl")]
    [InlineData("tlmb")]
    [InlineData("xam")]
    public void PlayingOutTheHandEndsTheRoundWithTheResult(string domain)
    {
        using PlayerSession p = Seat(domain, "2h 3s 4s 5s 6s 7s 8s 9s 10s Js Qs Ks As");
        // The hand is shown with the 2 last, so positions 1 onward are the straight from 3. tlmn
        // and tldl lift it from two cards. Xâm deals ten, so its straight runs 3 to J, nine cards.
        // For tlmb all twelve are chosen.
        for (int i = 1; i <= (domain == "tlmn" || domain == "tldl" ? 2 : domain == "xam" ? 9 : 12); i++) p.Send("click CardGame.Click " + i);
        p.Send("click TienLenBaseScreen.Action");
        // Once the cast reaches the table, only the 2 is left in my hand.
        Assert.Equal("2", Labels(p.WaitFor("tableTransform/"), "myHandTransform"));
        MyLead(p);
        p.Send("click CardGame.Click 1");
        p.Send("click TienLenBaseScreen.Action");
        // The first positive goldLabel ends the wait; my seat gains and player1 pays.
        string screen = p.WaitFor("goldLabel: +");
        Assert.Matches("player0/\\S*goldLabel: \\+", screen);
        Assert.Matches("player1/\\S*goldLabel: -", screen);
    }

    [Fact]
    public void XamDeclarationIsShownToTheTable()
    {
        using PlayerSession p = Seat("xam", Combos);
        // The declaration is sent before any card is cast, and the wait checks that its text shows
        // on the table.
        p.Send("click TienLenBaseScreen.BaoXam");
        p.WaitFor("báo Sâm");
    }

    [Theory]
    [InlineData(typeof(TienLenMienNamScreen))]
    [InlineData(typeof(TienLenMienNamDemLaScreen))]
    public void ComboTypesOfACast(Type rules)
    {
        // Both rule sets are checked with the same constants from TienLenMienNamScreen.
        ScreenBase r = Rules(rules);
        Assert.Equal(TienLenMienNamScreen.RAC, r.GetTypeCard(Hand("7d")));
        Assert.Equal(TienLenMienNamScreen.HEO, r.GetTypeCard(Hand("2h")));
        Assert.Equal(TienLenMienNamScreen.DOI, r.GetTypeCard(Hand("9s 9h")));
        Assert.Equal(TienLenMienNamScreen.DOIHEO, r.GetTypeCard(Hand("2s 2h")));
        Assert.Equal(TienLenMienNamScreen.SAMCO, r.GetTypeCard(Hand("Qs Qd Qh")));
        Assert.Equal(TienLenMienNamScreen.SANH, r.GetTypeCard(Hand("3s 4d 5h 6c")));
        Assert.Equal(TienLenMienNamScreen.TUQUY, r.GetTypeCard(Hand("8s 8c 8d 8h")));
        Assert.Equal(TienLenMienNamScreen.BADOITHONG, r.GetTypeCard(Hand("4s 4h 5s 5d 6c 6h")));
        Assert.Equal(TienLenMienNamScreen.BONDOITHONG, r.GetTypeCard(Hand("4s 4h 5s 5d 6c 6h 7s 7c")));
        // 3 and 5 make no pair, and K A 2 is no straight, so both give -2.
        Assert.Equal(-2, r.GetTypeCard(Hand("3s 5d")));
        Assert.Equal(-2, r.GetTypeCard(Hand("Ks As 2s")));
    }

    // What the chosen cards (lifted out of the hand) may be played on the table's cast.
    [Theory]
    [InlineData("5s", TienLenMienNamScreen.RAC, "6c", true)]
    [InlineData("5h", TienLenMienNamScreen.RAC, "5s", false)]
    [InlineData("As", TienLenMienNamScreen.RAC, "2s", true)]
    [InlineData("9s 9c", TienLenMienNamScreen.DOI, "9d 9h", true)]
    [InlineData("9d 9h", TienLenMienNamScreen.DOI, "10s 10c 10d", false)]
    [InlineData("3s 4s 5s", TienLenMienNamScreen.SANH, "4d 5d 6d", true)]
    [InlineData("3s 4s 5s", TienLenMienNamScreen.SANH, "4d 5d 6d 7d", false)]
    [InlineData("2h", TienLenMienNamScreen.HEO, "6s 6c 6d 6h", true)]
    [InlineData("2h", TienLenMienNamScreen.HEO, "4s 4h 5s 5d 6c 6h", true)]
    [InlineData("2s 2c", TienLenMienNamScreen.DOIHEO, "6s 6c 6d 6h", true)]
    [InlineData("2s 2c", TienLenMienNamScreen.DOIHEO, "4s 4h 5s 5d 6c 6h", false)]
    [InlineData("Ks Kc Kd Kh", TienLenMienNamScreen.TUQUY, "4s 4h 5s 5d 6c 6h 7s 7c", true)]
    public void WhatBeatsTheCastOnTheTable(string table, int type, string chosen, bool beats)
    {
        // typeAction is given the combo type of the cast already on the table.
        ScreenBase r = Rules(typeof(TienLenMienNamScreen), table, type);
        // Two extra cards, 3h and Jd, stay unchosen, so the chosen cards are the first Count - 2
        // cards of a larger hand and only they are marked IN_CHOICE.
        List<CardGame> hand = Hand(chosen + " 3h Jd");
        foreach (CardGame c in hand.Take(hand.Count - 2)) c.state = CardGame.IN_CHOICE;
        TienLenBaseScreen.Instance.listCardGameInMyHand = hand;
        // In the cases above, 6c beats 5s by rank, and 5s does not beat 5h because spades rank
        // below hearts. 9d 9h beats 9s 9c by its top suit. A straight is beaten only by one of the
        // same length. A 2 falls to a four of a kind or to three pairs in a row, a pair of 2s only
        // to the four of a kind, and a four of a kind to four pairs in a row.
        Assert.Equal(beats, r.CheckCard());
    }

    [Fact]
    public void ChopBranchesAreTheChopsOfTwosAndBombs()
    {
        ScreenBase r = Rules(typeof(TienLenMienNamScreen));
        // Each call pairs the table's type with the cast's type. A four of a kind on a 2, and four
        // pairs in a row on a four of a kind, are chops; a 2 on a 2 or a pair on a pair is not.
        Assert.True(r.CheckChat(TienLenMienNamScreen.HEO, TienLenMienNamScreen.TUQUY));
        Assert.True(r.CheckChat(TienLenMienNamScreen.TUQUY, TienLenMienNamScreen.BONDOITHONG));
        Assert.False(r.CheckChat(TienLenMienNamScreen.HEO, TienLenMienNamScreen.HEO));
        Assert.False(r.CheckChat(TienLenMienNamScreen.DOI, TienLenMienNamScreen.DOI));
    }

    // Miền Bắc: a pair answers a pair of the same colour, a straight one of the same suit; Xâm: rank only.
    [Fact]
    public void NorthernAndXamAnswersFollowColourSuitOrRank()
    {
        // The finders are static and called with no table screen; the reset and the tlmb game id
        // come first, and the id is switched to xam further down.
        Host.Reset();
        Config.gameTID = new TID(0, TID.TYPE_ROOM, "tlmb");
        // From 7s 7c 9d 9h a pair is found for the black 5s 5c; the red 9d 9h alone find nothing,
        // even though they rank higher.
        Assert.NotNull(ConfigCardGameManager.findDupLonHonTLMB(Hand("7s 7c 9d 9h"), 2, null, Hand("5s 5c"), false));
        Assert.Null(ConfigCardGameManager.findDupLonHonTLMB(Hand("9d 9h"), 2, null, Hand("5s 5c"), false));
        // 6h 7h 8h follows 3h 4h 5h in the same suit, while 6h 7s 8h mixes suits and finds none.
        Assert.NotNull(ConfigCardGameManager.findSanhTLMB(Hand("6h 7h 8h"), null, Hand("3h 4h 5h"), false));
        Assert.Null(ConfigCardGameManager.findSanhTLMB(Hand("6h 7s 8h"), null, Hand("3h 4h 5h"), false));
        Config.gameTID = new TID(0, TID.TYPE_ROOM, "xam");
        List<CardGame> table = Hand("5s 5c");
        // The Xâm finder gets a single table card, table[1], the 5c. 6d 6h answers it; 5d 5h, of
        // equal rank, does not.
        Assert.NotNull(ConfigCardGameManager.findDupLonHonXam(Hand("6d 6h"), 2, null, table[1], false));
        Assert.Null(ConfigCardGameManager.findDupLonHonXam(Hand("5d 5h"), 2, null, table[1], false));
    }

    [Fact]
    public void XamDealsTenCards()
    {
        using PlayerSession p = Seat("xam");
        // With no hand given the deal is random; both my hand and player1's count show ten.
        string screen = p.WaitFor("player0/secondLabel");
        Assert.Equal(10, Labels(screen, "myHandTransform").Split(' ').Length);
        Assert.Matches("player1/\\S*remainingCardsLabel: 10", screen);
    }

    // Xâm: I pass the lead; the stand-in player leads 3♠, then 4♠; my 4♥ does not beat it (suits don't rank).
    [Fact]
    public void XamEqualRankOfAnotherSuitDoesNotBeat()
    {
        using PlayerSession p = Seat("xam", "4h 6c 7c 8c 9c 10c Jc Qc Kc Ac");
        p.Send("click TienLenBaseScreen.Pass");
        string screen = "";
        // After passing, it polls up to 60 times, 0.3 s apart, until the table shows a lone 4 and
        // my seat has the countdown. screen is assigned inside the condition, so the assert below
        // sees the last poll.
        for (int i = 0; i < 60 && !(Labels(screen = p.Send("show"), "tableTransform") == "4" && screen.Contains("player0/secondLabel")); i++) p.Send("wait 0.3");
        Assert.Equal("4", Labels(screen, "tableTransform"));
        // Index 0 of the hand list is the 4h, equal in rank to the table's 4, so the cast is
        // refused with the invalid-play message.
        p.Send("tap TienLenBaseScreen.listCardGameInMyHand 0");
        p.Send("click TienLenBaseScreen.Action");
        p.WaitFor("Bài đánh không hợp lệ");
    }

    // The round's payment reaches my seat's balance (100 gems, three stand-in players pay one each).
    [Fact]
    public void MySeatShowsMyBalanceAfterTheRound()
    {
        using PlayerSession p = PlayOutAWinningHand("tlmn");
        p.WaitFor("player0/cashLabel/cashLabel: ¶^Cfcc530ff103");
    }

    [Fact]
    public void FourTwosWinAtOnce()
    {
        using PlayerSession p = Seat("tlmn", "3s 4d 5h 7s 7c 9s 9d Jc Qd 2s 2c 2d 2h");
        // All four 2s are in my hand, so the instant-win notice shows without any card being cast.
        p.WaitFor("Tới trắng: tứ quý heo");
    }

    // Chặt: the other player's four of a kind on my two; the two is paid at once.
    [Fact]
    public void ChoppingATwoIsPaidAtOnce()
    {
        using PlayerSession a = new PlayerSession();
        a.LoginAsGuest();
        a.SitAt("tlmn");
        using PlayerSession b = new PlayerSession(a.Server);
        b.LoginAsGuest();
        // b reaches a tlmn table on the same server through the game list (1-based items), BetGame
        // and ChoiceNormal rather than through SitAt.
        b.Send("click ItemGame.TouchPlayGame " + (Array.IndexOf(ListGameScreen.listGame, "tlmn") + 1));
        b.WaitFor("scene: ManageTableScreen");
        b.Send("click BetGame.Click");
        b.Send("click ManageTableScreen.ChoiceNormal");
        b.WaitFor("scene: TienLenMienNamScreen");
        // The first 13 cards are a's hand, which ends with 2h. The next 13 hold all four 4s for b.
        // The rest of the deck follows in the same order as in Seat.
        List<Card> hands = Deck("3s 3c 5d 5h 7s 7c 9d 9h Jc Js Kd Kh 2h 4s 4c 4d 4h 6s 6c 8d 8h 10s 10c Qd Qh As");
        GameServer.TienLen.NextDeck = hands.Concat(Enumerable.Range(0, 52).Select(i => new Card { rank = i % 13, suit = i / 13 })
            .Where(c => !hands.Any(m => m.rank == c.rank && m.suit == c.suit))).ToList();
        // The deck is preset after both are seated and before StartTable.
        a.Send("click TienLenBaseScreen.StartTable");
        a.WaitFor("player0/secondLabel");
        // Position 13 is a's last card, the 2h.
        a.Send("click CardGame.Click 13");
        a.Send("click TienLenBaseScreen.Action");
        b.WaitFor("player0/secondLabel");
        // one 4 chosen lifts the four of a kind
        b.Send("click CardGame.Click 1");
        b.Send("click TienLenBaseScreen.Action");
        // On a's screen player0 is a and player1 is b: b gains the 2's payment of one and a pays
        // it while the round is still going.
        string screen = a.WaitFor("player1/goldLabel/goldLabel: +1");
        Assert.Contains("player0/goldLabel/goldLabel: -1", screen);
    }

    [Fact]
    public void WinningARoundCountsInThePlayerCardAndTheWinMission()
    {
        using PlayerSession p = PlayOutAWinningHand("tlmn");
        p.WaitFor("goldLabel: +");
        p.Send("click MatchPlayerGame.showPopupInfo");
        // One game played and won, so 100% wins; the newline pins the count to exactly 1.
        string card = p.WaitFor("textGameCount: 1\n");
        Assert.Contains("textWinPercent: 100%", card);
        // the next seat's card, opened after mine, shows its own player
        p.Send("click MatchPlayerGame.showPopupInfo 2");
        // The popup for seat 2 must show the name that player1's panel shows, taken from the dump
        // of the first popup.
        p.WaitFor("textName/textName: " + Regex.Match(card, "player1/nameLabel/nameLabel: (.+)").Groups[1].Value + "\n");
        BackToTheLobby(p);
        p.Send("click ListGameScreen.showPopupMission");
        // Back in the lobby, the mission list counts the win as 1 of 10 in its second progress
        // line.
        p.WaitFor("textProgress2: 1/10");
    }

    [Fact]
    public void EmotionPickedReachesMySeat()
    {
        using PlayerSession p = new PlayerSession();
        p.LoginAsGuest();
        p.SitAt("tlmn");
        p.Send("click TienLenBaseScreen.OnEmetionButtonClick");
        // Picking item 3 of the emotion group shows emotion3 on player0, my seat.
        p.Send("select Emotion.group 3");
        p.WaitFor("TienLenMienNamScreen/player0/emotion/emotion: [emotion3]");
    }

    // After a won Đếm Lá round the achievements list that game first; sorting by games played again puts it last.
    [Fact]
    public void AchievementsListThePlayedGameFirstAndASortReordersThem()
    {
        using PlayerSession p = PlayOutAWinningHand("tldl");
        p.WaitFor("goldLabel: +");
        BackToTheLobby(p);
        p.Send("click ListGameScreen.ShowUserInfo");
        p.Send("click UserInfo.showThanhTich");
        // The rows are numbered: the played game is row 1 after the win and row 10 once sorted by
        // games played.
        p.WaitFor("txtGame: 1. Tiến Lên Đếm Lá\n");
        p.Send("click UserInfo.sortGameCount");
        p.WaitFor("txtGame: 10. Tiến Lên Đếm Lá\n");
    }
}
