// The menu's buttons, ads, purchase, the Levels row, locked games and coins.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuAndLevelsTests : GameTest
{
    /// <summary>
    /// Tap points in world units for the menu's three bottom buttons, which sit 2.2 units apart at
    /// one height.
    /// </summary>
    static readonly Vector2 Rate = new Vector2(-2.2f, -3.6f), MoreGames = new Vector2(0f, -3.6f), RemoveAds = new Vector2(2.2f, -3.6f);
    /// <summary>
    /// Tap points for the yes and no buttons of the buy dialog, placed symmetrically about the
    /// centre.
    /// </summary>
    static readonly Vector2 BuyYes = new Vector2(-1.6f, -1.4f), BuyNo = new Vector2(1.6f, -1.4f);

    /// <summary>
    /// Returns everything written to Console while the action runs, which is where the tests read
    /// the log lines of store, ad and analytics calls. The finally puts the previous writer back
    /// even when the action throws.
    /// </summary>
    static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// The mini game at that index of MoneyController's array. The tests use the same index as
    /// PlayButtonAt, so Game(3) is the one whose button opens Carte.
    /// </summary>
    static MiniGame Game(int index) { return MoneyController.Instance.arrayMiniGames[index]; }

    [Fact]
    public void MenuPlaysItsMusic()
    {
        Start();

        Assert.True(MenuController.Instance.music.isPlaying);
    }

    [Fact]
    public void SoundAndMusicButtonsToggleAndAreFoundOnTheNextStart()
    {
        Start();
        ButtonController sounds = MenuController.Instance.sounds_btn, music = MenuController.Instance.music_btn;
        Sprite soundsOn = sounds.GetComponent<SpriteRenderer>().sprite;

        Tap(GameScene.SoundsButtonPosition);
        Tap(GameScene.MusicButtonPosition);
        Assert.NotEqual(soundsOn, sounds.GetComponent<SpriteRenderer>().sprite);
        Assert.False(AudioController.IsSoundsEnabled());
        Assert.False(MenuController.Instance.music.isPlaying);

        // After the next Start both settings must still read off, so they are kept beyond the
        // running scene.
        Start();
        Assert.False(AudioController.IsSoundsEnabled());
        Assert.False(AudioController.IsMusicEnabled());
        Assert.False(MenuController.Instance.music.isPlaying);
        // The button is looked up again after the restart. sprites[2] is the off picture and
        // sprites[0] the on picture, as the asserts pair them with the music state.
        sounds = MenuController.Instance.sounds_btn;
        Assert.Equal(sounds.sprites[2], sounds.GetComponent<SpriteRenderer>().sprite);

        Tap(GameScene.MusicButtonPosition);
        Assert.True(MenuController.Instance.music.isPlaying);
        Assert.Equal(MenuController.Instance.music_btn.sprites[0], MenuController.Instance.music_btn.GetComponent<SpriteRenderer>().sprite);

        // Music is switched off again from the menu, then the Levels screen opens, and its own
        // pair of buttons must show both settings off.
        Tap(GameScene.PlayButtonPosition);
        Tap(GameScene.MenuButtonPosition);
        Tap(GameScene.MusicButtonPosition);
        Tap(GameScene.PlayButtonPosition);
        sounds = LevelsController.Instance.sounds_btn;
        music = LevelsController.Instance.music_btn;
        Assert.Equal(sounds.sprites[2], sounds.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(music.sprites[2], music.GetComponent<SpriteRenderer>().sprite);
        Tap(GameScene.MusicButtonPosition);
        Assert.True(LevelsController.Instance.music.isPlaying);
        Assert.Equal(music.sprites[0], music.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void RateAndMoreGamesOpenTheStoreAddresses()
    {
        Start();

        Assert.Contains("OpenURL: market://details?id=com.examplestudio.KidsMiniGames", Output(() => Tap(Rate)));
        Assert.Contains("OpenURL: market://search?q=pub:Example+Publisher", Output(() => Tap(MoreGames)));
    }

    [Fact]
    public void RemoveAdsAsksTheStoreWhichAnswersUnpaid()
    {
        Start();

        // The store answers unpaid, so neither the ads flag nor the saved AdmobDisabled value
        // changes.
        Assert.Contains("not paid", Output(() => Tap(RemoveAds)));
        Assert.False(AdmobManager.Instance.isAdvertsDisabled);
        Assert.Equal(0, PlayerPrefs.GetInt("AdmobDisabled"));
    }

    [Fact]
    public void SmallBannerIsShownOnTheMenuAndHiddenWhereAGameHidesIt()
    {
        // Cleaning is saved as unlocked, so with no coins its button still opens the game instead
        // of the buy dialog. The short wait lets the banner come up.
        Start("cash=0 miniGame4=2");
        Wait(0.1f);
        Assert.True(AdmobManager.Instance.isBannerVisible);

        Tap(GameScene.PlayButtonPosition);
        // Opening Cleaning hides the banner and logs it, and returning to the menu shows it again.
        Assert.Contains("Ads: banner hidden", Output(() => Tap(GameScene.PlayButtonAt(4))));
        Assert.Equal(GameManager.Scenes.Cleaning, Layout);
        Assert.False(AdmobManager.Instance.isBannerVisible);

        Assert.Contains("Ads: banner shown", Output(() => Tap(GameScene.MenuButtonPosition)));
        Assert.Equal(GameManager.Scenes.Menu, Layout);
        Assert.True(AdmobManager.Instance.isBannerVisible);

        // A destroyed banner is loaded again when it is asked for.
        AdmobManager.Instance.DestroyBanner();
        // The load and the wait both run inside Output, so the received line is caught whenever it
        // is logged within those frames.
        Assert.Contains("Ads: banner received", Output(() => { AdmobManager.Instance.LoadBanner(true); Wait(0.1f); }));
        Assert.True(AdmobManager.Instance.isBannerReady);
    }

    [Fact]
    public void FullscreenAdShowsBeforeAGameNoMoreOftenThanTheInterval()
    {
        Start();
        Tap(GameScene.PlayButtonPosition);
        Assert.DoesNotContain("interstitial shown", Output(() => Tap(GameScene.PlayButtonAt(0))));
        Tap(GameScene.MenuButtonPosition);
        Tap(GameScene.PlayButtonPosition);
        // Waiting the whole interval makes the next game due for an ad.
        Wait(ManagerGoogle.Instance.interval);

        Assert.Contains("interstitial shown", Output(() => Tap(GameScene.PlayButtonAt(0))));
        Tap(GameScene.MenuButtonPosition);
        Tap(GameScene.PlayButtonPosition);
        // Right after an ad the interval begins anew, so this game opens without one, and the
        // layout check shows the game still opened.
        Assert.DoesNotContain("interstitial shown", Output(() => Tap(GameScene.PlayButtonAt(1))));
        Assert.Equal(GameManager.Scenes.ColorMixing, Layout);
    }

    [Fact]
    public void AClickOnAnAdIsLoggedToAnalytics()
    {
        Start();

        string output = Output(() =>
        {
            // Both kinds of click are reported inside one capture, and the log must name each
            // kind.
            AdmobAdAgent.ReportClick(false);
            AdmobAdAgent.ReportClick(true);
        });
        Assert.Contains("Banner clicked", output);
        Assert.Contains("Interstitial clicked", output);
    }

    [Fact]
    public void DraggingThePlayRowSwipesAndSettlesWithTheNearestButtonCentred()
    {
        Start();
        Tap(GameScene.PlayButtonPosition);

        // Play buttons sit 2 units apart, so a drag of 4.4 units leaves the row past button 2. It
        // settles at -4, compared to three decimals, with Mosaic's button centred, and the tap at
        // the centre then opens it.
        Drag(GameScene.PlayButtonAt(0), new Vector2(-4.4f, 0f));
        Wait(0.5f);
        Assert.Equal(GameManager.Scenes.Levels, Layout);
        Assert.Equal(-4f, LevelsController.Instance.swipeOb.position.x, 3);

        Tap(0f, 0f);
        Assert.Equal(GameManager.Scenes.Mosaic, Layout);
    }

    [Theory]
    [InlineData(0.15f, GameManager.Scenes.Coloring)]
    [InlineData(0.3f, GameManager.Scenes.Levels)]
    public void ATapThatMovesMoreThanTheThresholdIsASwipe(float move, GameManager.Scenes opened)
    {
        Start();
        Tap(GameScene.PlayButtonPosition);

        // A touch moved 0.15 units still counts as a tap and opens the centred Coloring, while 0.3
        // units is a swipe that keeps the Levels screen, so the threshold lies between the two.
        TouchScreen.Down(0f, 0f);
        TouchScreen.Move(-move, 0f);
        TouchScreen.Up(-move, 0f);
        Wait(0.5f);

        Assert.Equal(opened, Layout);
    }

    [Fact]
    public void LockStatesAreLoadedFromTheSavedValues()
    {
        // Game 3 is saved as unlocked and game 4 as locked, while game 0 is open with no saved
        // value. A locked game shows its block and its price with a leading space.
        Start("miniGame3=2 miniGame4=0");
        Tap(GameScene.PlayButtonPosition);

        Assert.True(Game(0).IsEnabled);
        Assert.True(Game(3).IsEnabled);
        Assert.False(Game(3).block.activeSelf);
        Assert.False(Game(4).IsEnabled);
        Assert.True(Game(4).block.activeSelf);
        Assert.Equal(" " + Game(4).Price, Game(4).textCoins.text);
    }

    [Fact]
    public void BuyingALockedGameTakesItsPriceAndUnlocksItForTheNextStart()
    {
        // 120 coins is enough for game 3, and each wait lets the dialog open or close before the
        // next tap.
        Start("cash=120");
        Tap(GameScene.PlayButtonPosition);

        Tap(GameScene.PlayButtonAt(3));
        Wait(0.6f);
        Assert.Equal("Do you really want to buy it?", MoneyController.Instance.textTable.text);
        Tap(BuyYes);
        Wait(0.6f);
        Assert.Equal(120 - Game(3).Price, Cash);
        Assert.True(Game(3).IsEnabled);

        // After a restart the lower cash and the unlock remain, and game 3's button opens Carte
        // with no dialog.
        Start();
        Assert.Equal(120 - Game(3).Price, Cash);
        Tap(GameScene.PlayButtonPosition);
        Tap(GameScene.PlayButtonAt(3));
        Assert.Equal(GameManager.Scenes.Carte, Layout);
    }

    [Fact]
    public void TheBuyDialogsNoAndTooFewCoinsBuyNothing()
    {
        Start("cash=120");
        Tap(GameScene.PlayButtonPosition);

        Tap(GameScene.PlayButtonAt(3));
        Wait(0.6f);
        Tap(BuyNo);
        Wait(0.6f);
        Assert.Equal(120, Cash);
        Assert.False(Game(3).IsEnabled);

        // Game 5 costs more than 120, so the dialog shows the no-coins text without its OK button.
        // The Yes tap then buys nothing, and No closes the table, scaled to zero.
        Tap(GameScene.PlayButtonAt(5));
        Wait(0.6f);
        Assert.Equal("You don`t have enough coins!", MoneyController.Instance.textTable.text);
        Assert.False(MoneyController.Instance.buttonTableOk.activeInHierarchy);
        Tap(BuyYes);
        Tap(BuyNo);
        Wait(0.6f);
        Assert.Equal(120, Cash);
        Assert.False(Game(5).IsEnabled);
        Assert.Equal(Vector3.zero, MoneyController.Instance.table.transform.localScale);
    }

    [Theory]
    [InlineData(0, GameManager.Scenes.Coloring)]
    [InlineData(1, GameManager.Scenes.ColorMixing)]
    [InlineData(2, GameManager.Scenes.Mosaic)]
    [InlineData(3, GameManager.Scenes.Carte)]
    [InlineData(4, GameManager.Scenes.Cleaning)]
    [InlineData(5, GameManager.Scenes.Contours)]
    [InlineData(6, GameManager.Scenes.Association)]
    [InlineData(-1, GameManager.Scenes.Galery)]
    public void EveryGamesMenuButtonReturnsToTheMenu(int index, GameManager.Scenes game)
    {
        // Games 3 to 6 are saved as unlocked so each button opens its game. A negative index
        // stands for the gallery, which is opened from the menu.
        Start("miniGame3=2 miniGame4=2 miniGame5=2 miniGame6=2");
        if (index < 0)
        {
            Tap(GameScene.GaleryButtonPosition);
        }
        else
        {
            Tap(GameScene.PlayButtonPosition);
            // The drag is 2 units per button plus 0.4, enough to count as a swipe even for index
            // 0. For index 3 it moves 6.4 units, and the row settles with button 3 centred.
            Drag(GameScene.PlayButtonAt(0), new Vector2(-2f * index - 0.4f, 0f));
            Wait(0.5f);
            Tap(0f, 0f);
        }
        Assert.Equal(game, Layout);

        Tap(GameScene.MenuButtonPosition);
        Assert.Equal(GameManager.Scenes.Menu, Layout);
    }

    [Fact]
    public void WinningAGamePaysItsPaymentWithTheWalletAndSavesIt()
    {
        // Mosaic is won by choosing each brush in turn and tapping every cell whose pattern number
        // matches it. Cell i lies at column i % countCl and row i / countCl from startPosition, so
        // if countCl is 6, cell 7 is one step right and one step down.
        StartGame(2, "cash=3");
        Mosaic mosaic = Mosaic.Instance;
        int[] pattern = mosaic.arrayLevels[mosaic.level].pattern;
        for (int colour = 0; colour < mosaic.arrayButtonColor.Length; colour++)
        {
            Tap(mosaic.arrayButtonColor[colour].transform.position);
            for (int i = 0; i < pattern.Length; i++)
            {
                if (pattern[i] == colour)
                {
                    Tap(mosaic.startPosition + new Vector2(i % mosaic.countCl, -(i / mosaic.countCl)) * mosaic.step);
                }
            }
        }
        // After the wait the wallet stands at (-2.5, -2.5) and the game's payment is added to the
        // 3 coins. The next Start shows that sum in the menu, so it was saved.
        Wait(0.7f);

        Assert.Equal(new Vector3(-2.5f, -2.5f, 0f), mosaic.wallet.transform.position);
        Assert.Equal(3 + Game(2).Payment, Cash);
        Start();
        Assert.Equal((3 + Game(2).Payment).ToString(), MenuController.Instance.textCoins.text);
    }
}
