// Base of the tests: each test starts the game as the player does, on a fresh PlayerPrefs file,
// with the Random seed fixed, and touches it through the player's touch screen.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    readonly CultureInfo culture = CultureInfo.CurrentCulture;

    protected GameTest()
    {
        PlayerPrefs.FilePath = prefsFile;
        UnityEngine.Random.InitState(7);
    }

    // Starts the game: builds the scene and runs the first frame, which opens the Menu.
    protected void Start(string savedPrefs = null)
    {
        if (savedPrefs != null)
        {
            File.WriteAllText(prefsFile, savedPrefs.Replace(' ', '\n') + "\n");
            PlayerPrefs.FilePath = prefsFile;
        }
        GameScene.Build();
        EngineLoop.Step();
    }

    // Starts the game and opens a game of the Levels row through the menu's and its own buttons.
    protected void StartGame(int index, string savedPrefs = null)
    {
        Start(savedPrefs);
        Tap(GameScene.PlayButtonPosition);
        Tap(GameScene.PlayButtonAt(index));
    }

    protected static void Tap(Vector2 p) { TouchScreen.Tap(p.x, p.y); }
    protected static void Tap(float x, float y) { TouchScreen.Tap(x, y); }
    protected static void Drag(Vector2 a, Vector2 b) { TouchScreen.Drag(a.x, a.y, b.x, b.y); }
    protected static void Wait(float seconds) { TouchScreen.Wait(seconds); }
    protected static GameManager.Scenes Layout { get { return GameManager.Instance.gSceneName; } }
    protected static int Cash { get { return MoneyController.Instance.Cash; } }

    public void Dispose()
    {
        EngineLoop.Reset();
        CultureInfo.CurrentCulture = culture;
        File.Delete(prefsFile);
    }
}
