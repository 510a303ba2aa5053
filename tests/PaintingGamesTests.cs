// Coloring, ColorMixing and Mosaic played through the player's scene, and the rules they rest on.
using System;
using UnityEngine;
using Xunit;

public class PaintingGamesTests : GameTest
{
    /// <summary>
    /// Tap point of the help button; Hold presses or releases it there.
    /// </summary>
    static readonly Vector2 Help = new Vector2(7.8f, -3.8f);
    /// <summary>
    /// Clear is fully transparent, and White is the opaque colour of unpainted parts and cells.
    /// </summary>
    static readonly Color32 Clear = new Color32(0, 0, 0, 0), White = new Color32(255, 255, 255, 255);

    /// <summary>
    /// Colours are read as Color32 so the asserts compare exact bytes rather than floats.
    /// </summary>
    static Color32 Colour(Component c) { return c.GetComponent<SpriteRenderer>().color; }
    static Color32 Colour(GameObject go) { return Colour(go.transform); }
    /// <summary>
    /// A game turns a collider off to stop taps on that object, so this tells whether the object
    /// can be touched.
    /// </summary>
    static bool Touchable(Component c) { return c.GetComponent<Collider2D>().enabled; }
    static void Hold(bool down)
    {
        if (down) TouchScreen.Down(Help.x, Help.y); else TouchScreen.Up(Help.x, Help.y);
        // Three frames let the game see the press or the release before the test looks.
        TouchScreen.Frames(3);
    }

    /// <summary>
    /// Steps the engine at 60 frames per second of the limit, stopping early once done holds. The
    /// default 10 seconds allow 600 frames, and the final assert fails the test if the condition
    /// never came true.
    /// </summary>
    static void WaitUntil(Func<bool> done, float seconds = 10f)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++) EngineLoop.Step();
        Assert.True(done());
    }

    /// <summary>
    /// Counts Salute(Clone) in the scene listing. Split gives one piece more than there are
    /// matches, so four effects give five pieces and a count of 4.
    /// </summary>
    static int Effects() { return TouchScreen.Look().Split("Salute(Clone)").Length - 1; }

    // --- Coloring

    static Coloring Col { get { return Coloring.Instance; } }
    /// <summary>
    /// Element i of the picture now shown; Wanted gives the palette number that element needs.
    /// </summary>
    static Element Part(int i) { return Col.arrayPersonage[Col.level].arrayElements[i]; }
    static int Wanted(int i) { return Col.arrayPepaElements[Col.level].arrayColorNum[i]; }

    /// <summary>
    /// Array.Find returns null when no palette button has the number, so an unknown number fails
    /// here with a null reference.
    /// </summary>
    static ElementColorTable PaletteButton(int number)
    {
        return Array.Find(Col.arrayObjectColor, go => go.GetComponent<ElementColorTable>().NumberColor == number)
            .GetComponent<ElementColorTable>();
    }

    static void PaintPart(int i, int number)
    {
        Tap(PaletteButton(number).transform.position);
        Tap(Part(i).transform.position);
    }

    [Fact]
    public void ColoringPreviewsPaintsHintsAndFinishesToTheNextPicture()
    {
        // At 0.3 seconds the preview is still on: the first four parts show their wanted colours
        // and take no taps.
        StartGame(0, "cash=500");
        Wait(0.3f);
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(PaletteButton(Wanted(i)).Color32pn, Colour(Part(i)));
            Assert.False(Touchable(Part(i)));
        }
        Tap(Help);                                  // taps during the preview are not taken
        Tap(Help);
        // The pen still takes a palette colour during the preview, but the tap on part 1 paints
        // nothing. After the preview that part is unpainted (-1) and touchable again.
        Tap(PaletteButton(0).transform.position);
        Assert.Equal(PaletteButton(0).Color32pn, Colour(Col.pen));
        Tap(Part(1).transform.position);
        Wait(2f);
        Assert.Equal(-1, Part(1).NumColor);
        Assert.True(Touchable(Part(1)));

        // Parts 0 to 2 are painted right. Holding help shows the wanted colour on unpainted part
        // 3, and releasing turns it back to white, while painted parts keep their colours.
        for (int i = 0; i < 3; i++) PaintPart(i, Wanted(i));
        Assert.Equal(PaletteButton(Wanted(0)).Color32pn, Colour(Part(0)));
        Hold(true);
        Assert.Equal(PaletteButton(Wanted(3)).Color32pn, Colour(Part(3)));
        Hold(false);
        Assert.Equal(White, Colour(Part(3)));

        PaintPart(3, Wanted(3) + 1);                // a wrong colour
        Assert.Equal(500, Cash);
        // Only the right colour on the last part pays 5 coins, moves to level 1 at once and stops
        // taps on the old picture.
        PaintPart(3, Wanted(3));
        Assert.Equal(505, Cash);
        Assert.Equal(1, Col.level);
        Assert.False(Touchable(Col.arrayPersonage[0].arrayElements[0]));
        // The old picture stays through the four effects and is replaced by the next one, with its
        // palette, about two seconds later.
        Wait(2.5f);
        Assert.Equal(4, Effects());
        Assert.True(Col.arrayPersonage[0].gameObject.activeSelf);
        Wait(2f);
        Assert.False(Col.arrayPersonage[0].gameObject.activeSelf);
        Assert.True(Col.arrayPersonage[1].gameObject.activeSelf);
        Assert.Equal(Col.arrayColorPanel[1].arrayColorPanel[0], Colour(Col.arrayObjectColor[0]));
    }

    [Fact]
    public void ColoringHelpPulsesWhenIdleAndNextPrevChangeThePicture()
    {
        StartGame(0, "cash=500");
        // After 8.5 idle seconds the help button is still at scale one. In the next 180 frames,
        // three seconds, it grows past 1.05.
        Wait(8.5f);
        Assert.Equal(Vector3.one, Col.buttonHelp.transform.localScale);
        float biggest = 1f;
        for (int i = 0; i < 180; i++)
        {
            EngineLoop.Step();
            biggest = Mathf.Max(biggest, Col.buttonHelp.transform.localScale.x);
        }
        Assert.True(biggest > 1.05f);

        // (1.8, -3.8) is the next button and (-4.4, -3.8) the previous one, and going back twice
        // from 1 wraps to 9.
        Tap(1.8f, -3.8f);
        Assert.Equal(1, Col.level);
        Assert.True(Col.arrayPersonage[1].gameObject.activeSelf);
        Tap(-4.4f, -3.8f);
        Tap(-4.4f, -3.8f);
        Assert.Equal(9, Col.level);
        Assert.True(Col.arrayPersonage[9].gameObject.activeSelf);
        Assert.False(Col.arrayPersonage[0].gameObject.activeSelf);
    }

    // ChackElementsColor: done only when every part has its palette number (-1 is the white button);
    // the last picture wraps to the first.
    [Theory]
    [InlineData(4)]
    [InlineData(6)]
    [InlineData(9)]
    public void ColoringIsDoneOnlyWhenEveryPartHasItsNumber(int level)
    {
        StartGame(0, "cash=500");
        // Each tap on next moves one picture on, and the wait lets the preview end before
        // painting.
        for (int i = 0; i < level; i++) Tap(1.8f, -3.8f);
        Wait(2.5f);
        int last = Col.arrayPersonage[level].arrayElements.Length - 1;
        for (int i = 0; i < last; i++) PaintPart(i, Wanted(i));
        // The last part gets 1 when it wants 0 and 0 otherwise, so it is always wrong; level 9
        // then wraps to 0 on the right colour.
        PaintPart(last, Wanted(last) == 0 ? 1 : 0);
        Assert.False(Col.ChackElementsColor());
        Assert.Equal(500, Cash);
        PaintPart(last, Wanted(last));
        Assert.Equal(505, Cash);
        Assert.Equal((level + 1) % 10, Col.level);
    }

    // --- ColorMixing

    static ColorMixing Mix { get { return ColorMixing.Instance; } }
    /// <summary>
    /// Data of the level shown: the colours of the four buckets and the right pair, color1 and
    /// color2.
    /// </summary>
    static ColorMixing.ColorMix MixLevel { get { return Mix.arrayLevelStrct[Mix.level]; } }
    static void TapBucket(int i) { Tap(Mix.arrayBucketsObject[i].transform.position); }
    static bool PeppaPlays(string clip) { return Mix.peppaAnimationsObject.GetComponent<Animation>().IsPlaying(clip); }

    [Fact]
    public void ColorMixingRightPairFillsPoursPaysAndLoadsTheNextLevel()
    {
        StartGame(1, "cash=500");
        Wait(2f);
        int level = Mix.level;
        for (int i = 0; i < 4; i++) Assert.Equal(MixLevel.colorBuckets[i], Colour(Mix.arrayBucketsColor[i]));
        int c1 = MixLevel.color1, c2 = MixLevel.color2;
        TapBucket(c1);
        TapBucket(c2);                              // ignored while the dropper moves
        // RadioBuckets holds while the dropper moves, and the extra half second lets the colour
        // land in the first bucket.
        WaitUntil(() => !Mix.RadioBuckets);
        Wait(0.5f);
        Assert.Equal(MixLevel.colorBuckets[c1], Colour(Mix.colorGeneralBucket1));
        Assert.Equal(Clear, Colour(Mix.colorGeneralBucket2));

        // The second colour is read now because the level advances the moment the game pays, after
        // which MixLevel holds the next level's data.
        Color32 second = MixLevel.colorBuckets[c2];
        TapBucket(c2);
        WaitUntil(() => Cash == 505);
        Assert.Equal(second, Colour(Mix.colorGeneralBucket2));
        Assert.True(PeppaPlays("PeppaHappy"));
        Assert.Equal((level + 1) % 10, Mix.level);
        // Effects come after 2.5 seconds and the walk a second later, when the mixing bucket is
        // clear and the buckets hold the new level's colours.
        Wait(2.5f);
        Assert.Equal(4, Effects());
        Wait(1f);
        Assert.True(PeppaPlays("PeppaWalk"));
        Assert.Equal(Clear, Colour(Mix.colorGeneralBucket2));
        Assert.Equal(MixLevel.colorBuckets[0], Colour(Mix.arrayBucketsColor[0]));
    }

    [Fact]
    public void ColorMixingWrongPairShakesSometimesSaysNoAndLetsThePlayerPickAgain()
    {
        StartGame(1, "cash=500");
        Wait(2f);
        int c1 = MixLevel.color1, c2 = MixLevel.color2;
        // The lowest bucket outside the right pair; with a pair of 0 and 1 it is 2.
        int other = 0;
        while (other == c1 || other == c2) other++;
        Animation peppa = Mix.peppaAnimationsObject.GetComponent<Animation>();
        const int rounds = 8;
        int noes = 0;
        for (int round = 0; round < rounds; round++)
        {
            TapBucket(c1);
            WaitUntil(() => !Mix.RadioBuckets);
            Wait(0.5f);
            Assert.Equal(MixLevel.colorBuckets[c1], Colour(Mix.colorGeneralBucket1));
            TapBucket(other);
            // A round ends when the dropper has stopped, the second bucket is clear and the shake
            // has left the mixing bucket at scale one. A wrong pair empties the first bucket and
            // pays nothing.
            WaitUntil(() => !Mix.RadioBuckets && Colour(Mix.colorGeneralBucket2).Equals(Clear)
                && Mix.generalBucket.transform.localScale == Vector3.one);
            Assert.Equal(Clear, Colour(Mix.colorGeneralBucket1));
            Assert.Equal(500, Cash);
            // The No reaction shows in some rounds only, so the count must lie between 1 and 7.
            if (peppa.IsPlaying("PeppaNo")) noes++;
            peppa.Stop("PeppaNo");                  // so the next round's reaction shows anew
        }
        Assert.InRange(noes, 1, rounds - 1);

        // After the wrong rounds the right pair still wins, picked in reverse order.
        TapBucket(c2);
        WaitUntil(() => !Mix.RadioBuckets);
        TapBucket(c1);
        WaitUntil(() => Cash == 505);
    }

    // The target shown is Mixing's result (channel means, rounded half to even); the right pair wins
    // when picked in the reverse order too.
    [Theory]
    [InlineData(0, 140, 75, 135)]
    [InlineData(3, 242, 148, 148)]
    [InlineData(9, 240, 130, 40)]
    public void ColorMixingTargetIsTheMixAndTheReversedPairWins(int level, byte r, byte g, byte b)
    {
        Start("cash=500");
        // The level is set before the game opens, so the game starts on that level.
        Mix.level = level;
        Tap(GameScene.PlayButtonPosition);
        Tap(GameScene.PlayButtonAt(1));
        Wait(2f);
        Assert.Equal(new Color32(r, g, b, 255), Colour(Mix.colorPepaBucket));
        TapBucket(MixLevel.color2);
        WaitUntil(() => !Mix.RadioBuckets);
        TapBucket(MixLevel.color1);
        WaitUntil(() => Cash == 505);
        Assert.Equal((level + 1) % 10, Mix.level);
    }

    // --- Mosaic

    static Mosaic Mos { get { return Mosaic.Instance; } }
    /// <summary>
    /// Columns run right and rows run down from MosaicStart. CellOf reads the cells row by row, so
    /// with six columns row 2, column 3 is child 15.
    /// </summary>
    static Vector2 CellAt(int r, int c) { return GameScene.MosaicStart + new Vector2(c * GameScene.MosaicStep, -r * GameScene.MosaicStep); }
    static Cell CellOf(int r, int c) { return Mos.listCells.transform.GetChild(r * GameScene.MosaicColumns + c).GetComponent<Cell>(); }
    static void Brush(int n) { Tap(Mos.arrayButtonColor[n].transform.position); }
    static int Pattern(int r, int c) { return Mos.arrayLevels[Mos.level].pattern[r * GameScene.MosaicColumns + c]; }

    /// <summary>
    /// Picks each brush and taps every cell whose pattern number it is, leaving out the cell at
    /// skipR and skipC; the default -1 skips none.
    /// </summary>
    static void PaintPattern(int skipR = -1, int skipC = -1)
    {
        int[] pattern = Mos.arrayLevels[Mos.level].pattern;
        for (int n = 0; n < GameScene.MosaicPaletteSize; n++)
        {
            Brush(n);
            for (int r = 0; r < GameScene.MosaicRows; r++)
                for (int c = 0; c < GameScene.MosaicColumns; c++)
                    if (pattern[r * GameScene.MosaicColumns + c] == n && (r != skipR || c != skipC)) Tap(CellAt(r, c));
        }
    }

    [Fact]
    public void MosaicPaintsByTapAndDragShowsThePatternAndClearsOnlyOnYes()
    {
        StartGame(2, "cash=500");
        Color32[] palette = Mos.arrayLevels[0].palette;
        // Without picking a brush, a tap paints with palette colour 0. A drag across row 1 paints
        // all six cells with brush 1.
        Tap(CellAt(0, 0));
        Assert.Equal(palette[0], Colour(CellOf(0, 0)));
        Brush(1);
        Drag(CellAt(1, 0), CellAt(1, 5));
        for (int c = 0; c < 6; c++) Assert.Equal(palette[1], Colour(CellOf(1, c)));
        Assert.Equal(White, Colour(CellOf(0, 1)));

        // Holding help shows the pattern's colours on unpainted cells, and release brings back
        // white while painted cells keep their colours.
        Hold(true);
        Assert.Equal(palette[Pattern(0, 1)], Colour(CellOf(0, 1)));
        Assert.Equal(palette[Pattern(4, 0)], Colour(CellOf(4, 0)));
        Hold(false);
        Assert.Equal(White, Colour(CellOf(0, 1)));
        Assert.Equal(palette[0], Colour(CellOf(0, 0)));
        Assert.True(Touchable(CellOf(0, 1)));

        // (6.2, -3.8) opens the clear table. (1.5, -0.9) closes it and keeps the painting, while
        // (-1.5, -0.9) clears all 30 cells to white, unpainted and touchable.
        Tap(6.2f, -3.8f);
        Assert.True(Mos.tableClear.activeSelf);
        Tap(1.5f, -0.9f);
        Assert.False(Mos.tableClear.activeSelf);
        Assert.Equal(palette[1], Colour(CellOf(1, 3)));
        Tap(6.2f, -3.8f);
        Tap(-1.5f, -0.9f);
        Assert.False(Mos.tableClear.activeSelf);
        for (int i = 0; i < 30; i++)
        {
            Cell cell = CellOf(i / 6, i % 6);
            Assert.Equal(White, Colour(cell));
            Assert.Equal(-1, cell.NumberColor);
            Assert.True(Touchable(cell));
        }
    }

    [Fact]
    public void MosaicFinishedPatternPaysDancesAndLoadsTheNextLevel()
    {
        StartGame(2, "cash=500");
        Brush(3);
        // PaintPattern paints over these cells, so only the last colour given to a cell counts.
        Drag(CellAt(2, 0), CellAt(2, 5));           // a wrong colour, painted over below
        PaintPattern();
        Assert.True(Mos.FinishOn);
        // Finishing pays 10 coins, starts the dance and moves to level 1 at once, and taps on
        // cells then change nothing.
        Assert.Equal(510, Cash);
        Assert.True(Mos.peppa.GetComponent<Animation>().IsPlaying("PeppaDance"));
        Assert.Equal(1, Mos.level);
        Color32 before = Colour(CellOf(0, 1));
        Brush(2);
        Tap(CellAt(0, 1));
        Assert.Equal(before, Colour(CellOf(0, 1)));
        Assert.False(Touchable(CellOf(0, 1)));
        // Effects show after 2 seconds, and a second later the next level's palette and white
        // cells are in place.
        Wait(2f);
        Assert.Equal(4, Effects());
        Wait(1f);
        Assert.False(Mos.FinishOn);
        Assert.Equal(Mos.arrayLevels[1].palette[0], Colour(Mos.arrayButtonColor[0]));
        Assert.Equal(White, Colour(CellOf(0, 1)));
    }

    // CheckFinish: every cell, corners included, must have the pattern's number.
    [Theory]
    [InlineData(0, 0)]
    [InlineData(2, 3)]
    [InlineData(4, 5)]
    public void MosaicIsDoneOnlyWhenEveryCellMatchesThePattern(int r, int c)
    {
        StartGame(2, "cash=500");
        // The cell is first left blank, then given the next palette number, which is always wrong.
        // Neither finishes the game, and only the wanted number pays 10.
        int wanted = Pattern(r, c);
        PaintPattern(r, c);
        Assert.False(Mos.CheckFinish());
        Brush((wanted + 1) % GameScene.MosaicPaletteSize);
        Tap(CellAt(r, c));
        Assert.False(Mos.CheckFinish());
        Assert.Equal(500, Cash);
        Brush(wanted);
        Tap(CellAt(r, c));
        Assert.True(Mos.FinishOn);
        Assert.Equal(510, Cash);
    }
}
