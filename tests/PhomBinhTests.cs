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
}
