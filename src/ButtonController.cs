/*
 * Turns a sprite on the scene into a touch button that shows pressed and released images, plays a
 * click sound and runs an action picked by its Button type. Input arrives through the InputBase
 * overrides: OnTouchDown takes focus from InputManager, OnTouchMove keeps the pressed image in
 * step with the finger, and OnTouchUp releases focus and calls OnButtonPress only if the finger
 * lifts inside the collider. OnButtonPress switches on type to a handler that calls shared
 * singletons such as GameManager, MoneyController, Mosaic and Coloring. Mini-game launch buttons
 * also sit on a swipeable levels list, so a release after horizontal movement counts as a swipe
 * rather than a press.
 */
using UnityEngine;
using DG.Tweening;
public class ButtonController : InputBase
{
    /// <summary>
    /// OnButtonPress maps each value to one handler, and LevelcSave maps to LevelsSave. Unity
    /// stores enum fields by integer value, so inserting or reordering entries changes which action
    /// existing scene objects get.
    /// </summary>
    public enum Button
    {
        Sounds,
        Music,
        PlayContours,
        Settings,
        Pause,
        Resume,
        Menu,
        Restart,
        Purchase,
        PlayColoring,
        ButtonHelp,
        PlayColorMixing,
        PlayMosaic,
        PlayCarte,
        PlayClearning,
        ButtonRate,
        ButtonMoreGames,
        ButtonClear,
        ButtonSaveMosaic,
        ButtonTableYes,
        ButtonTableNo,
        ButtonTableMenuYes,
        ButtonTableMenuNo,
        ButtonGalery,
        ButtonAddSticker,
        PlayAssociation,
        Levels,
        LevelcSave,
        ColoringNext,
        ColoringPrev,

    }

    public Button type;
    /// <summary>
    /// Index 0 is the released image and 1 the pressed one. Radio buttons also use 2 and 3 as the
    /// released and pressed images for the disabled state, so they need at least four entries.
    /// </summary>
    public Sprite[] sprites;
    public bool radio;
    public AudioClip click_sound;
    SpriteRenderer button_renderer;

    /// <summary>
    /// For radio buttons this picks between the enabled and disabled sprite pairs. For launch
    /// buttons, false makes a tap request an unlock instead of starting the game.
    /// </summary>
    public bool is_enabled = true;
    /// <summary>
    /// World x of the button at touch down, compared on release to tell a swipe from a tap.
    /// </summary>
    float swipePos;
    void Awake()
    {
        // Cached here because Awake runs before Start, so Init and ButtonUp can already use the
        // renderer.
        button_renderer = gameObject.GetComponent<SpriteRenderer>();
    }

    void Start()
    {
        Init();
    }
    
    /// <summary>
    /// Music and Sounds radio buttons copy the current audio setting into is_enabled. Other radio
    /// buttons keep their inspector value, and every button then shows its released sprite.
    /// </summary>
    public void Init()
    {
       

        if (radio)
        {
            if (type == Button.Music)
            {
                SwitchRadio(AudioController.IsMusicEnabled());
            }
            if (type == Button.Sounds)
            {
                SwitchRadio(AudioController.IsSoundsEnabled());
            }
        }

        ButtonUp();
    }

    /// <summary>
    /// Calls ButtonUp so the shown sprite matches the new state right away.
    /// </summary>
    public void SetButtonState(bool enable)
    {
        is_enabled = enable;
        ButtonUp();
    }

    void SwitchRadio(bool enable)
    {
        is_enabled = enable;
    }

    /// <summary>
    /// Flips the setting and then reads it back, so the button shows the state AudioController
    /// actually holds rather than an assumed one.
    /// </summary>
    public void SoundsButton()
    {
        AudioController.EnableSounds(!AudioController.IsSoundsEnabled());
        SetButtonState(AudioController.IsSoundsEnabled());
    }

    public void MusicButton()
    {
        AudioController.EnableMusic(!AudioController.IsMusicEnabled());
        SetButtonState(AudioController.IsMusicEnabled());
    }

    public void ButtonSaveMosaic()
    {
    }
    public void ButtonRate()
    {
        Application.OpenURL("market://details?id=com.examplestudio.KidsMiniGames");
    }
    public void ButtonMoreGames()
    {
        Application.OpenURL("market://search?q=pub:Example+Publisher");
    }

    public void HelpButton()
    {
        Coloring.Instance.ButtonHelpDown();
    }
    public void Levels()
    {
        GameManager.Instance.LayoutTransition(GameManager.Scenes.Levels);
    }
    public void ButtonGalery()
    {
        GameManager.Instance.LayoutTransition(GameManager.Scenes.Galery);
    }
    public void ButtonClear()
    {
        // Turns the mosaic colliders off before the clear-all table shows.
        Mosaic.Instance.ColliderOFF();
        Mosaic.Instance.ShowTableClarAll();
    }
    public void ColoringNext()
    {
        Coloring.Instance.NextLevel();
    }
    public void ColoringPrev()
    {
        Coloring.Instance.PrevLevel();
    }
    public void ButtonTableYes()
    {
        Mosaic.Instance.ButtonTableClearYes();
    
    }
    public void LevelsSave()
    {
    }
    public void ButtonTableNo()
    {
        Mosaic.Instance.ButtonTableClearNo();
       
    }

    public void ButtonTableMenuYes()
    {
        // The collider is disabled first so a second tap can't fire while the table hides. The
        // same collider is then handed to HideTable.
        GetComponent<CircleCollider2D>().enabled = false;
        MoneyController.Instance.TableButtonYes();      
        MoneyController.Instance.HideTable(GetComponent<CircleCollider2D>());
        MoneyController.Instance.TableActive = true;
    }
    public void ButtonTableMenuNo()
    {
        GetComponent<CircleCollider2D>().enabled = false;
        MoneyController.Instance.TableActive = true;
        MoneyController.Instance.HideTable(GetComponent<CircleCollider2D>());
    }
  
    public void ButtonAddSticker()
    {
        // The gallery gets this button itself, and the button then hides its own GameObject.
        Galery.Instance.AddSticker(this);
        gameObject.SetActive(false);

    }
   
    
	/// <summary>
	/// Every Play handler follows the same steps: show the fullscreen banner, record this object's
	/// MiniGame as the active one, start the scene transition and clear RadioShowBanner.
	/// </summary>
	public void PlayButtonContours()
	{
        ManagerGoogle.Instance.ShowFullscreenBanner();
        MoneyController.Instance.ActiveMiniGame = GetComponent<MiniGame>();
		GameManager.Instance.LayoutTransition(GameManager.Scenes.Contours);
        GameManager.Instance.RadioShowBanner = false;
	}

    public void PlayMosaicButton()
    {
        ManagerGoogle.Instance.ShowFullscreenBanner();
        MoneyController.Instance.ActiveMiniGame = GetComponent<MiniGame>();
        GameManager.Instance.LayoutTransition(GameManager.Scenes.Mosaic);
        GameManager.Instance.RadioShowBanner = false;
    }

    public void PlayCarteButton()
    {
        ManagerGoogle.Instance.ShowFullscreenBanner();
        MoneyController.Instance.ActiveMiniGame = GetComponent<MiniGame>();
        // Carte always starts from level 0 when opened from its launch button.
        Carte.Instance.Level = 0;
        GameManager.Instance.LayoutTransition(GameManager.Scenes.Carte);
        GameManager.Instance.RadioShowBanner = false;
    }

    public void PlayClearningButton()
	{
        ManagerGoogle.Instance.ShowFullscreenBanner();
        MoneyController.Instance.ActiveMiniGame = GetComponent<MiniGame>();
		GameManager.Instance.LayoutTransition(GameManager.Scenes.Cleaning);
        GameManager.Instance.RadioShowBanner = false;
	}
	
	public void PlayColoringButton()
	{
        ManagerGoogle.Instance.ShowFullscreenBanner();
        MoneyController.Instance.ActiveMiniGame = GetComponent<MiniGame>();
		GameManager.Instance.LayoutTransition(GameManager.Scenes.Coloring);
        GameManager.Instance.RadioShowBanner = false;
	}
    public void PlayAssociation()
    {
        ManagerGoogle.Instance.ShowFullscreenBanner();
        MoneyController.Instance.ActiveMiniGame = GetComponent<MiniGame>();
        GameManager.Instance.LayoutTransition(GameManager.Scenes.Association);
        GameManager.Instance.RadioShowBanner = false;
    }

    public void PlayColorMixingButton()
	{
        ManagerGoogle.Instance.ShowFullscreenBanner();
        MoneyController.Instance.ActiveMiniGame = GetComponent<MiniGame>();
		GameManager.Instance.LayoutTransition(GameManager.Scenes.ColorMixing);
        GameManager.Instance.RadioShowBanner = false;
	}
	
	public void SettingsButton()
	{
	}

	public void MenuButton()
	{
        // Leaving for the menu clears the active mini game and kills every running DOTween tween,
        // so no tween keeps acting on objects of the scene being left.
        MoneyController.Instance.ActiveMiniGame = null;
        DG.Tweening.DOTween.KillAll();
        ManagerGoogle.Instance.ShowSmallBanner();
        GameManager.Instance.LayoutTransition(GameManager.Scenes.Menu);

	}

	public void PauseButton()
	{
	}

	public void ResumeButton()
	{
	}

	/// <summary>
	/// Replaces only the enabled pair. ButtonUp runs afterwards and sets the final sprite, so a
	/// disabled radio button still shows sprites[2].
	/// </summary>
	public void ChangSprite(Sprite value1, Sprite value2)
	{
		sprites[0] = value1;
		sprites[1] = value2;
		GetComponent<SpriteRenderer>().sprite = value1;
		ButtonUp();
	}

	public void RestartButton()
	{
	}

	public void PurchaseButton()
	{
		BillingManager.Instance.Purchase("admob");
	}

	/// <summary>
	/// Runs only after a release inside the collider. A missing click sound logs a warning, and the
	/// action still runs.
	/// </summary>
	public void OnButtonPress()
	{
		// play sound
		if (click_sound != null)
		{
			AudioController.PlaySound(click_sound);
		}
		else
		{
			print("WARNING: Click sound is not attached to button '" + gameObject.name + "'");
		}
		
		// act
		switch (type)
		{
            case Button.Sounds:
				SoundsButton();
				break;
			case Button.Music:
				MusicButton();
				break;
			case Button.PlayContours:
				PlayButtonContours();
				break;
			case Button.Settings:
				SettingsButton();
				break;
			case Button.Menu:
				MenuButton();
				break;
			case Button.Pause:
				PauseButton();
				break;
			case Button.Resume:
				ResumeButton();
				break;
			case Button.Restart:
				RestartButton();
				break;
			case Button.Purchase:
				PurchaseButton();
				break;
            case Button.ButtonMoreGames:
                ButtonMoreGames();
                break;
            case Button.ButtonRate:
                ButtonRate();
                break;
            case Button.ButtonHelp:
                HelpButton();
                break;
            case Button.PlayColoring:
             	PlayColoringButton();
				break;
			case Button.PlayColorMixing:
				PlayColorMixingButton();
				break;
            case Button.PlayCarte:
                PlayCarteButton();
                break;
            case Button.PlayMosaic:
                PlayMosaicButton();
                break;
            case Button.PlayClearning:
                PlayClearningButton();
                break;
            case Button.ButtonClear:
                ButtonClear();
                break;
            case Button.ButtonSaveMosaic:
                ButtonSaveMosaic();
                break;
            case Button.ButtonTableYes:
                ButtonTableYes();
                break;
            case Button.ButtonTableNo:
                ButtonTableNo();
                break;
            case Button.ButtonTableMenuYes:
                ButtonTableMenuYes();
                break;
            case Button.ButtonTableMenuNo:
                ButtonTableMenuNo();
                break;
            case Button.ButtonGalery:
                ButtonGalery();
                break;
            case Button.ButtonAddSticker:
                ButtonAddSticker();
                break;
            case Button.PlayAssociation:
                PlayAssociation();
                break;
            case Button.Levels:
                Levels();
                break;
            case Button.LevelcSave:
                LevelsSave();
                break;
            case Button.ColoringNext:
                ColoringNext();
                break;
            case Button.ColoringPrev:
                ColoringPrev();
                break;

        }
	}

	public void ButtonDown()
	{
		if (radio)
		{
			// Radio buttons pick the pressed sprite of the enabled pair (1) or of the disabled
			// pair (3). Other buttons always use 1.
			button_renderer.sprite = is_enabled ? sprites[1] : sprites[3];
		}
		else
		{
			button_renderer.sprite = sprites[1];
		}
	}

	public void ButtonUp()
	{
		if (radio)
		{
			button_renderer.sprite = is_enabled ? sprites[0] : sprites[2];
		}
		else
		{
			button_renderer.sprite = sprites[0];
		}
	}
	
	/// <summary>
	/// The button takes focus so that later move and up events come back to it.
	/// </summary>
	public override bool OnTouchDown(Vector2 point)
	{
		focus = true; // catch focus from input manager
		InputManager.Instance.SetFocus(GetComponent<InputBase>());
		ButtonDown();
        switch (type)
        {
            case Button.PlayColoring:
            case Button.PlayColorMixing:
            case Button.PlayMosaic:
            case Button.PlayCarte:
            case Button.PlayClearning:
            case Button.PlayContours:
            case Button.PlayAssociation:
          
                // Launch buttons remember where they started and mark a possible swipe on
                // LevelsController, because the whole list may be dragged under the finger.
                swipePos = transform.position.x;
                LevelsController.Instance.RadioSwipe = true;
                LevelsController.Instance.GoToBack = false;
                break;
        }

		// Returning true tells the input system the touch was handled.
		return true;
	}

	public override bool OnTouchUp(Vector2 point)
	{
       
        // In the Association scene any button release also releases the card being held, even when
        // this button has no focus.
        if (GameManager.Instance.gSceneName == GameManager.Scenes.Association)
        {

            if (Association.Instance.CurrentCard)
            {    
                Association.Instance.CurrentCard.ClickUp();
            }
        }
		// Without focus (for example after OnTouchExit) the release does nothing to this button.
		if (focus)
			{
			focus = false;
            InputManager.Instance.RemoveFocus(GetComponent<InputBase>());
			ButtonUp();
            if (type == Button.ButtonHelp)
            {
                // Help is held down: ButtonHelpDown runs as the press action and ButtonHelpUp runs
                // here on every focused release.
                Coloring.Instance.ButtonHelpUp();
            }
            switch (type)
            {
                case Button.PlayColoring:
                case Button.PlayColorMixing:
                case Button.PlayMosaic:
                case Button.PlayCarte:
                case Button.PlayClearning:
                case Button.PlayContours:
                case Button.PlayAssociation:

                    // The button moved with the swiped list. For example, swipePos 1.0 and a
                    // current x of 1.35 give 0.35 > 0.2, so the touch counts as a swipe: no press
                    // happens and false is returned.
                    if (Mathf.Abs(swipePos - transform.position.x) > 0.2f )
                    {
                        LevelsController.Instance.RadioSwipe = false;
                        LevelsController.Instance.GoToBack = true;

                        return false;
                    }
                    else
                        if (!is_enabled && type != Button.Music && type != Button.Sounds && !MoneyController.Instance.TableActive)
                        {
                            MoneyController.Instance.UnBlockMininGame(GetComponent<MiniGame>().MiniGameNumber);
                            LevelsController.Instance.RadioSwipe = false;
                            print("sraka");
                            return false;
                        }

                    break;
            }

            // Lifting outside the collider cancels the press.
            if (gameObject.GetComponent<Collider2D>().OverlapPoint(point))
            {
                OnButtonPress();
            }
		}

		return true;
	}

	public override bool OnTouchMove(Vector2 point)
	{
		// Only the focused button reacts: the pressed image shows while the finger is over the
		// collider and the released image shows when it slides off.
		if (focus)
		{
			if (gameObject.GetComponent<Collider2D>().OverlapPoint(point))
			{
				ButtonDown();
				
			}
			else
			{
				ButtonUp();
			}
		}
		
		return true;
	}

	public override bool OnTouchExit(Vector2 point)
	{
		// Clearing focus here means a later OnTouchUp skips the press and the swipe handling.
		focus = false; // release the focus from input manager
		ButtonUp();
		return true;
	}

}
