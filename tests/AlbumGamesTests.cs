// Association and the Galery sticker album played through the player's touch screen, and the rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

public class AlbumGamesTests : GameTest
{
    // ---------------------------------------------------------------------------------------------
    // Association (locked in the scene; the saved prefs unlock it)

    static Transform CardOf(int category, int k) { return Association.Instance.cards[category].arrayTransformObj[k]; }
    static Vector2 TargetOf(int k) { return Association.Instance.arraySpriteAssociationCards[k].transform.position; }
    static bool Locked(Transform card) { return !card.GetComponent<BoxCollider2D>().enabled; }
    static void Near(Vector2 expected, Vector3 actual) { Assert.True(Vector2.Distance(expected, actual) < 0.01f, expected + " != " + actual); }

    // Opens Association with the piles dropped and taps a category's free corner: its cards line up.
    void OpenCategory(int category)
    {
        StartGame(6, "cash=500 miniGame6=2");
        Wait(1.5f);
        Tap(GameScene.CategoryX[category] - 1.3f, GameScene.CategoryY + 1.4f);
        Wait(1f);
    }

    [Fact]
    public void AssociationTenMatchesPayAndDealANewRound()
    {
        OpenCategory(0);
        Assert.All(Association.Instance.cards[0].arrayObjectCards, c => Assert.Equal(-2.6f, c.transform.position.y, 2));
        Near(Vector2.zero, Association.Instance.sc.position);

        // A card dropped on the wrong target glides back to its place in the row.
        Vector3 place = CardOf(0, 0).position;
        Drag(place, TargetOf(1) + new Vector2(0f, -0.2f));
        Wait(0.5f);
        Near(place, CardOf(0, 0).position);
        Assert.False(Locked(CardOf(0, 0)));

        for (int k = 0; k < 10; k++)
        {
            Drag(CardOf(0, k).position, TargetOf(k) + new Vector2(0.3f, -0.3f));
            Near(TargetOf(k), CardOf(0, k).position);
            Assert.True(Locked(CardOf(0, k)));
        }
        Assert.Equal(515, Cash);
        Wait(0.3f);
        Assert.True(Association.Instance.wallet.transform.position.x > -8.8f);

        // A new round: fresh piles on the categories, the targets away, the categories open again.
        Wait(2f);
        Assert.Equal(GameManager.Scenes.Association, Layout);
        Assert.Equal(-8f, Association.Instance.sc.position.y, 2);
        Assert.All(Association.Instance.cards[0].arrayObjectCards, c => Assert.False(Locked(c.transform)));
        Assert.All(Association.Instance.arrayCategories, c => Assert.True(c.Active));
        Assert.Equal(515, PlayerPrefs.GetInt("cash"));
    }

    [Theory]
    [InlineData(0.2f, true)]
    [InlineData(0.45f, true)]
    [InlineData(0.55f, false)]
    [InlineData(1.5f, false)]
    public void AssociationCardSnapsOnlyWithinHalfAUnitOfItsTarget(float away, bool snaps)
    {
        OpenCategory(1);
        Vector3 place = CardOf(1, 4).position;
        // Dropped short of the target, coming up from the row, so the drop point is the nearest.
        Drag(place, TargetOf(4) + new Vector2(0f, -away));
        Wait(0.5f);
        Assert.Equal(snaps, Locked(CardOf(1, 4)));
        Near(snaps ? TargetOf(4) : (Vector2)place, CardOf(1, 4).position);
    }

    [Fact]
    public void AssociationCardOfAnotherPileNeverCounts()
    {
        OpenCategory(0);
        // The top cards of the other piles share numbers with two matched cards of this one.
        Card fruit = Association.Instance.cards[1].arrayObjectCards[0];
        Card toy = Association.Instance.cards[2].arrayObjectCards[0];
        int[] first = { fruit.NumberCard, toy.NumberCard };
        foreach (int k in first.Distinct())
        {
            Drag(CardOf(0, k).position, TargetOf(k));
        }
        Tap(fruit.transform.position);
        Drag(toy.transform.position, TargetOf(toy.NumberCard));
        Wait(0.5f);
        Assert.False(Locked(fruit.transform));
        Assert.False(Locked(toy.transform));
        int[] rest = Enumerable.Range(0, 10).Except(first).ToArray();
        foreach (int k in rest)
        {
            Assert.Equal(500, Cash);
            Drag(CardOf(0, k).position, TargetOf(k));
        }
        Assert.Equal(515, Cash);
    }

    [Fact]
    public void AssociationShuffleKeepsEveryCard()
    {
        OpenCategory(2);
        for (int c = 0; c < 3; c++)
        {
            Association.Cards pile = Association.Instance.cards[c];
            Assert.Equal(pile.arrayTransformObj.OrderBy(t => t.GetComponent<Card>().NumberCard),
                pile.arrayObjectCards.Select(card => card.transform).OrderBy(t => t.GetComponent<Card>().NumberCard));
        }
        Card[] deck = Association.Instance.cards[2].arrayObjectCards.ToArray();
        for (int i = 0; i < 20; i++)
        {
            Assert.Equal(deck.OrderBy(d => d.NumberCard), Association.Instance.Shuffle(deck.ToArray()).OrderBy(d => d.NumberCard));
        }
        // The row holds every card of the pile, one on each place.
        Assert.Equal(10, Association.Instance.cards[2].arrayObjectCards.Select(d => Mathf.RoundToInt(d.transform.position.x * 10)).Distinct().Count());
    }

    // ---------------------------------------------------------------------------------------------
    // Galery

    static Sticker TopOfPile()
    {
        Transform pile = Galery.Instance.pointTable.transform;
        return Enumerable.Range(0, pile.childCount).Select(i => pile.GetChild(i).GetComponent<Sticker>())
            .Where(s => s.GetComponent<BoxCollider2D>().enabled).OrderBy(s => s.transform.position.z).First();
    }

    static string SpriteOf(Component c) { return c.GetComponent<SpriteRenderer>().sprite.name; }

    void OpenGalery(string prefs)
    {
        Start(prefs);
        Tap(GameScene.GaleryButtonPosition);
        Wait(0.5f);
    }

    [Fact]
    public void GaleryBuysAStickerIntoItsAlbumSlot()
    {
        OpenGalery("cash=60");
        Galery galery = Galery.Instance;
        Assert.Equal(20, galery.pointTable.transform.childCount);
        Assert.True(galery.add.activeInHierarchy);
        Assert.False(galery.notCoins.activeSelf);

        // Dropped off the table, a sticker goes back to it.
        Sticker sticker = TopOfPile();
        Drag(sticker.transform.position, new Vector2(6.5f, 3.5f));
        Wait(0.5f);
        Near(GameScene.TableCenter, sticker.transform.position);
        Assert.Equal(60, Cash);

        sticker = TopOfPile();
        int kind = sticker.NumberSprite;
        Assert.Equal("StickerBack" + kind, SpriteOf(sticker));
        Drag(sticker.transform.position, GameScene.BuySpot);
        Assert.Equal(35, Cash);
        Assert.Equal(35, PlayerPrefs.GetInt("cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("sticker" + kind));
        Wait(0.9f);
        Assert.Equal(galery.ruka.transform, sticker.transform.parent);
        Wait(4f);
        Assert.Equal(galery.arrayPositionsStickers[kind].transform, sticker.transform.parent);
        Near(GameScene.AlbumSlot(kind), sticker.transform.position);
        Assert.Equal("Sticker" + kind, SpriteOf(sticker));
        Assert.Equal("ToTableUp", SpriteOf(galery.buttonAdd));

        // The Add button goes back to the table; a second sticker leaves 10 coins.
        Tap(GameScene.AddButtonPosition);
        Wait(2.5f);
        Near(Vector2.zero, galery.scena.transform.position);
        Assert.Equal("ToAlbumUp", SpriteOf(galery.buttonAdd));
        Drag(TopOfPile().transform.position, GameScene.BuySpot);
        Wait(5f);
        Assert.Equal(10, Cash);
        Assert.True(galery.notCoins.activeSelf);
        Assert.False(galery.add.activeSelf);
        // A sticker in the album stays in its slot when touched.
        Drag(GameScene.AlbumSlot(kind), Vector2.zero);
        Wait(0.5f);
        Near(GameScene.AlbumSlot(kind), sticker.transform.position);
    }

    // Sticker: the release is its own, wherever the finger is; the table it goes back to is the
    // one drawn. Dropped on a button it goes back and is no longer held, so a later drag buys nothing.
    [Fact]
    public void GaleryStickerDroppedOffTheTableOrOnAButtonGoesBackAndIsNotHeld()
    {
        OpenGalery("cash=60");
        Sticker sticker = TopOfPile();
        Vector2 tableEnd = new Vector2(4.6f, -0.5f);
        Drag(sticker.transform.position, tableEnd);
        Wait(0.5f);
        Near(tableEnd, sticker.transform.position);
        Drag(tableEnd, new Vector2(1.5f, 2.3f));
        Wait(0.5f);
        Near(GameScene.TableCenter, sticker.transform.position);

        Drag(GameScene.TableCenter, GameScene.AddButtonPosition);
        Wait(0.5f);
        Near(GameScene.TableCenter, sticker.transform.position);
        Assert.False(Galery.Instance.CurentSticker);
        Drag(new Vector2(-7f, -3f), GameScene.BuySpot);
        Wait(0.5f);
        Assert.Equal(60, Cash);
        Assert.Equal(0, PlayerPrefs.GetInt("sticker" + sticker.NumberSprite));
    }

    [Theory]
    [InlineData(24, false)]
    [InlineData(25, true)]
    public void GaleryOffersTheBuySpotOnlyForTwentyFiveCoins(int cash, bool offered)
    {
        OpenGalery("cash=" + cash);
        Assert.Equal(offered, Galery.Instance.add.activeSelf);
        Assert.Equal(!offered, Galery.Instance.notCoins.activeSelf);
        Sticker sticker = TopOfPile();
        Drag(sticker.transform.position, GameScene.BuySpot);
        Wait(0.5f);
        Assert.Equal(offered ? cash - 25 : cash, Cash);
        Assert.Equal(offered ? 1 : 0, PlayerPrefs.GetInt("sticker" + sticker.NumberSprite));
        if (!offered)
        {
            Near(GameScene.TableCenter, sticker.transform.position);
        }
    }

    [Fact]
    public void GaleryStickerCountsAreKeptForTheNextStart()
    {
        // One of each kind owned: any sticker bought is a duplicate.
        OpenGalery("cash=25 " + string.Join(" ", Enumerable.Range(0, 20).Select(i => "sticker" + i + "=1")));
        Assert.All(Galery.Instance.arrayCountIndicator, c => Assert.False(c.gameObject.activeSelf));
        Sticker sticker = TopOfPile();
        int kind = sticker.NumberSprite;
        Drag(sticker.transform.position, GameScene.BuySpot);
        Wait(5f);
        Assert.Equal(2, PlayerPrefs.GetInt("sticker" + kind));
        Assert.True(Galery.Instance.arrayCountIndicator[kind].gameObject.activeSelf);
        Assert.Equal("2", Galery.Instance.arrayCountIndicator[kind].textCount.text);

        Start();
        Tap(GameScene.GaleryButtonPosition);
        Wait(0.5f);
        Galery galery = Galery.Instance;
        for (int i = 0; i < 20; i++)
        {
            Assert.Equal("Sticker" + i, SpriteOf(galery.listTempStickers[i].transform));
            Near(GameScene.AlbumSlot(i) + Vector2.right * GameScene.AlbumOffset, galery.listTempStickers[i].transform.position);
            Assert.Equal(i == kind, galery.arrayCountIndicator[i].gameObject.activeSelf);
        }
        Assert.Equal("2", galery.arrayCountIndicator[kind].textCount.text);
        Assert.Equal(0, Cash);
    }
}
