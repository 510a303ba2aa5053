// Carte, Cleaning and Contours played through the player's touch screen, and the rules they rest on.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleGamesTests : GameTest
{
    // Carte, Cleaning and Contours are locked in the scene; the saved prefs unlock them.
    const string Unlocked = "miniGame3=2 miniGame4=2 miniGame5=2";

    // ---------------------------------------------------------------------------------------------
    // Carte

    static List<CarteElement> Cards()
    {
        // The cards still in play, in child order; a removed card no longer appears here.
        Transform row = Carte.Instance.objectsPoints.transform;
        List<CarteElement> cards = new List<CarteElement>();
        for (int i = 0; i < row.childCount; i++)
        {
            cards.Add(row.GetChild(i).GetComponent<CarteElement>());
        }
        return cards;
    }

    static bool FaceUp(CarteElement card)
    {
        // C#'s % keeps the sign, so adding 360 and taking % again brings any angle into 0 to 360:
        // -180 gives -180, then 180. A card faces up when it is within one degree of 180.
        float y = (card.transform.localEulerAngles.y % 360f + 360f) % 360f;
        return Mathf.Abs(y - 180f) < 1f;
    }

    static void TapPairs()
    {
        // Groups the cards by Indecator and taps the first and last card of each group, which are
        // a pair when each group holds two. The 0.8 seconds let the pair vanish before the next
        // pair is tapped.
        foreach (IGrouping<int, CarteElement> pair in Cards().GroupBy(c => c.Indecator))
        {
            Tap(pair.First().transform.position);
            Tap(pair.Last().transform.position);
            Wait(0.8f);
        }
    }

    [Fact]
    public void CarteShowsTheCardsThenPaysForEachClearedLevelAndWraps()
    {
        // The four cards show face up, and a tap then opens nothing. 1.7 seconds later all of them
        // are face down and inactive.
        StartGame(3, Unlocked);
        Assert.Equal(GameManager.Scenes.Carte, Layout);
        Wait(1f);
        List<CarteElement> cards = Cards();
        Assert.Equal(4, cards.Count);
        Assert.All(cards, c => Assert.True(FaceUp(c)));
        Tap(cards[0].transform.position);
        Wait(1.7f);
        Assert.All(cards, c => Assert.False(FaceUp(c) || c.Active));

        // Each cleared level pays 10 more, and the level becomes cleared % 7, so the seventh wraps
        // to 0 and four cards return. The 5.2 seconds let the next level deal its cards.
        for (int cleared = 1; cleared <= 7; cleared++)
        {
            int cells = Cards().Count;
            Assert.Equal(0, cells % 2);
            TapPairs();
            Assert.Empty(Cards());
            Assert.True(Carte.Instance.efectsFinish.activeSelf);
            Assert.Equal(10 * cleared, Cash);
            Assert.Equal(cleared % 7, Carte.Instance.Level);
            Wait(5.2f);
        }
        Assert.Equal(4, Cards().Count);
        Assert.False(Carte.Instance.efectsFinish.activeSelf);
    }

    // CountActiveCard and CheckCarte: quick taps open no third card while a pair is checked; a pair
    // vanishes, two different cards turn back; a second tap on a turning card and a card turned
    // back leave no flip counted, so the next pair flips on its first taps.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CarteOpensTwoCardsAtATimeAndRemovesOnlyAPair(bool pair)
    {
        StartGame(3, Unlocked);
        // The 2.7 seconds let the cards turn face down. b is a's match when pair is true and
        // another card otherwise.
        Wait(2.7f);
        List<CarteElement> cards = Cards();
        CarteElement a = cards[0];
        CarteElement b = cards.First(c => c != a && (c.Indecator == a.Indecator) == pair);
        CarteElement[] others = cards.Where(c => c != a && c != b).ToArray();

        // Of five quick taps only a and b open; the taps on others[0], twice, and on others[1]
        // come while the pair is checked.
        foreach (CarteElement card in new[] { a, b, others[0], others[0], others[1] })
        {
            Tap(card.transform.position);
        }
        Wait(0.35f);
        Assert.True(a.Active && b.Active);
        Wait(1f);
        Assert.DoesNotContain(others, c => c.Active || FaceUp(c));
        // A pair is removed, leaving 2 cards, while two different cards turn back, leaving 4.
        Assert.Equal(pair ? 2 : 4, Cards().Count);
        if (!pair)
        {
            Assert.False(a.Active || b.Active || FaceUp(a) || FaceUp(b));
        }

        CarteElement again = others[0], match = Cards().First(c => c != again && c.Indecator == again.Indecator);
        // A second quick tap leaves the turning card open, and a later tap turns it back. The next
        // taps on it and on its match remove both.
        Tap(again.transform.position);
        Tap(again.transform.position);
        Wait(0.6f);
        Tap(again.transform.position);
        Wait(0.6f);
        Assert.False(again.Active || FaceUp(again));
        Tap(again.transform.position);
        Tap(match.transform.position);
        Wait(1f);
        // Unity's == reports destroyed objects as null, so this checks that both cards were
        // destroyed.
        Assert.True(again == null && match == null);
    }

    // ---------------------------------------------------------------------------------------------
    // Cleaning: the mask is 100 x 75 pixels over the screen, the eraser 20 x 20 pixels.

    static Vector2 MaskPixel(float x, float y)
    {
        // x runs over the 100 pixel columns across ScreenWidth, centred on 0. y / 7.5 - 5 maps
        // rows 0 to 75 onto -5 to 5, so row 37.5 lies at 0.
        return new Vector2(x / 100f * GameScene.ScreenWidth - GameScene.ScreenWidth / 2f, y / 7.5f - 5f);
    }

    void OpenCleaning(int picture)
    {
        Start(Unlocked);
        // The level is set before opening, so Cleaning shows that picture.
        Cleaning.Instance.level = picture;
        Tap(GameScene.PlayButtonPosition);
        Tap(GameScene.PlayButtonAt(4));
        Assert.Equal(GameManager.Scenes.Cleaning, Layout);
    }

    [Fact]
    public void CleaningWipedPicturePaysThenATapAfterTheDelayOpensTheNext()
    {
        OpenCleaning(19);
        SpriteRenderer dust = MaskCamera.Instance.dust.GetComponent<SpriteRenderer>();
        Assert.Equal("CleaningPicture19", Cleaning.Instance.backgraund.sprite.name);
        Assert.Equal(1f, GameScene.Fade(dust));

        // Each drag wipes a 20-row band across all 100 columns, 2000 pixels. Two bands make 4000
        // of 7500, under 60 %, and the third makes 6000, 80 %.
        Drag(MaskPixel(0.5f, 10f), MaskPixel(99.5f, 10f));
        Drag(MaskPixel(0.5f, 30f), MaskPixel(99.5f, 30f));
        Assert.Equal(1f, GameScene.Fade(dust));
        Drag(MaskPixel(0.5f, 50f), MaskPixel(99.5f, 50f));
        Wait(1.2f);
        Assert.Equal(0f, GameScene.Fade(dust));
        // The wiped picture pays 10 coins and adds fireworks to the game's layout.
        Assert.Equal(10, Cash);
        Transform layout = Cleaning.Instance.self.transform;
        Assert.Contains(Enumerable.Range(0, layout.childCount), i => layout.GetChild(i).name == "Fireworks(Clone)");

        // A tap straight away keeps picture 19. After 4 seconds a tap opens picture 0, with the
        // dust back and no further pay.
        Tap(0f, 0f);
        Assert.Equal("CleaningPicture19", Cleaning.Instance.backgraund.sprite.name);
        Wait(4f);
        Tap(0f, 0f);
        Assert.Equal("CleaningPicture0", Cleaning.Instance.backgraund.sprite.name);
        Assert.Equal(1f, GameScene.Fade(dust));
        Assert.Equal(10, Cash);
    }

    // CleaningPercent against the 60 % threshold: 11 eraser squares wipe 4400 of 7500 pixels; a
    // twelfth overlapping all but 5 columns adds 100, exactly 60 %.
    [Theory]
    [InlineData(0, false)]
    [InlineData(5, true)]
    public void CleaningShowsThePictureFromSixtyPercentWiped(int extraColumns, bool shown)
    {
        OpenCleaning(0);
        // Squares centred 20 pixels apart in rows 10, 30 and 50 give five, five and one. The extra
        // tap at column 15 overlaps the square at column 10 except for 5 columns of 20 rows.
        for (int i = 0; i < 11; i++)
        {
            Tap(MaskPixel(10f + 20f * (i % 5), 10f + 20f * (i / 5)));
        }
        if (extraColumns > 0)
        {
            Tap(MaskPixel(10f + extraColumns, 50f));
        }
        Wait(1.2f);
        Assert.Equal(shown, MaskCamera.Instance.IsImageShown);
        Assert.Equal(shown ? 10 : 0, Cash);
    }

    // ---------------------------------------------------------------------------------------------
    // Contours

    GameObject[] OpenContours(int level)
    {
        Start(Unlocked);
        Contours.Instance.level = level;
        Tap(GameScene.PlayButtonPosition);
        // The Contours button is off the screen: a swipe brings it to the middle.
        Drag(GameScene.PlayButtonAt(4), new Vector2(-2f, 0f));
        Wait(0.5f);
        Tap(0f, 0f);
        Assert.Equal(GameManager.Scenes.Contours, Layout);
        // The array is copied because loading the next level replaces it, as the point count
        // changes from 8 to 4 below.
        return (GameObject[])Contours.Instance.points.Clone();
    }

    /// <summary>
    /// The first point starts the touch and later ones move it, so one touch drags through all of
    /// them.
    /// </summary>
    static void Touch(GameObject point, bool first = false)
    {
        Vector3 p = point.transform.position;
        if (first)
        {
            TouchScreen.Down(p.x, p.y);
        }
        else
        {
            TouchScreen.Move(p.x, p.y);
        }
    }

    static TextMesh Label(GameObject point)
    {
        return point.transform.GetChild(0).GetComponent<TextMesh>();
    }

    /// <summary>
    /// The k-th visited point must show number k + 1, and its line must end at the next visited
    /// point, with the last point's line ending at the first. Comparing as Vector2 leaves out z.
    /// </summary>
    static void AssertVisited(GameObject[] visits)
    {
        for (int k = 0; k < visits.Length; k++)
        {
            Assert.True(Label(visits[k]).gameObject.activeSelf);
            Assert.Equal((k + 1).ToString(), Label(visits[k]).text);
            Vector3 end = visits[k].GetComponent<LineRenderer>().GetPosition(1);
            Vector3 next = visits[(k + 1) % visits.Length].transform.position;
            Assert.True((Vector2)next == (Vector2)end);
        }
    }

    [Fact]
    public void ContoursJoinedInOrderShowsThePicturePaysAndOpensTheNextLevel()
    {
        // A device whose decimal separator is a comma reads the level file the same.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // Level 9 has 8 points, and point 1 at (3.4, 0.6, -2) shows the file was read correctly
        // under the comma culture. Points take no touch until they have grown in.
        GameObject[] points = OpenContours(9);
        Assert.Equal(8, points.Length);
        Assert.Equal(new Vector3(3.4f, 0.6f, -2f), points[1].transform.position);
        Assert.All(points, p => Assert.False(p.GetComponent<Collider2D>().enabled));
        Wait(2.5f);
        Assert.All(points, p => Assert.True(p.GetComponent<Collider2D>().enabled && p.transform.localScale == Vector3.one));

        // Dragging through every point and back to the first, then lifting, closes the outline.
        Touch(points[0], true);
        for (int i = 1; i < points.Length; i++)
        {
            Touch(points[i]);
        }
        Touch(points[0]);
        TouchScreen.Up(points[0].transform.position.x, points[0].transform.position.y);
        AssertVisited(points);
        // The picture shows fully, the points hide and 15 coins are paid.
        Wait(1.2f);
        Assert.Equal(1f, Contours.Instance.objectMal.GetComponent<SpriteRenderer>().color.a);
        Assert.All(points, p => Assert.False(p.activeSelf));
        Assert.Equal(15, Cash);

        // Level 9 wraps to 0, with 4 points and its picture hidden.
        Wait(2.5f);
        Assert.Equal(0, Contours.Instance.level);
        Assert.Equal(4, Contours.Instance.points.Length);
        Assert.Equal("ContoursPicture0", Contours.Instance.objectMal.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(0f, Contours.Instance.objectMal.GetComponent<SpriteRenderer>().color.a);
    }

    // Point's order: from the first point the line goes on to a neighbour either way (the other
    // way reverses the numbering: Takeover), a point out of order takes nothing, and the outline
    // closes back on the first point.
    [Theory]
    [InlineData(0, -1)]
    [InlineData(2, -1)]
    [InlineData(2, 1)]
    public void ContoursNumbersThePointsInTheOrderVisited(int first, int step)
    {
        GameObject[] points = OpenContours(2);
        Wait(2.5f);
        int n = points.Length;
        GameObject[] visits = new GameObject[n];
        for (int k = 0; k < n; k++)
        {
            // Adding n keeps the index from going negative: with n = 4, first 0 and step -1, k = 1
            // picks point 3.
            visits[k] = points[(first + k * step + n) % n];
        }

        Touch(visits[0], true);
        // Jumping to the third point is out of order, so it gets no label and the active point
        // stays the first.
        Touch(visits[2]);
        Assert.False(Label(visits[2]).gameObject.activeSelf);
        Assert.Equal(first, Contours.Instance.ActiveNumber);
        for (int k = 1; k < n; k++)
        {
            Touch(visits[k]);
        }
        // Visiting every point is not enough; the outline is finished only once the touch returns
        // to the first point and lifts.
        Assert.False(Contours.Instance.Finish);
        Touch(visits[0]);
        TouchScreen.Up(visits[0].transform.position.x, visits[0].transform.position.y);
        Assert.True(Contours.Instance.Finish);
        AssertVisited(visits);
        Wait(1.2f);
        Assert.Equal(15, Cash);
    }
}
