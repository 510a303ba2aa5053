/*
 * Drives the level-select carousel. Each Process call sets button depths, drags the strip by the
 * input delta while swiping is on, and snaps back once swiping ends or the strip overshoots. The
 * index of the centered button is tracked during the drag and decides both the snap target and
 * whose collider comes back.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelsController : BaseController
{
 
	public static LevelsController Instance;
	public Transform[] arrayButtonGames;

	GameObject currentButton;
	public GameObject CurrentButton
	{
		get { return currentButton; }
		set { currentButton = value; }
	}
	public bool radioSwipe;
	public bool RadioSwipe
	{
		get { return radioSwipe; }
		set { radioSwipe = value; }
	}
	bool goToBack;
	public bool GoToBack
	{
		get { return goToBack; }
		set { goToBack = value; }
	}
	int buttonIndexISActive = 0;
	public Text textCoins;
	public ButtonController sounds_btn;
	public ButtonController music_btn;
	public AudioSource music;
	void Awake ()
	{
		Instance = this;
		ManagerGoogle.Instance.ResetTimer();
	}
	public override void Init ()
	{
		ManagerGoogle.Instance.LoadInterstitialAd ();
			AudioController.PlayMusic (music, music.clip, true);
		MoneyController.Instance.Init ();
		textCoins.text = MoneyController.Instance.Cash.ToString ();
		sounds_btn.Init ();
		music_btn.Init ();
		radioSwipe = false;
		goToBack = false;
	}

	Vector3 vectorTemp = Vector3.zero;
	public Transform swipeOb;


	public void CheckPositionToZero ()
	{
		// The last button within 0.5 units of x = 0 wins. If no button is that close, the previous
		// index is kept.
		for (int i = 0; i < arrayButtonGames.Length; i++) {
			if (Mathf.Abs (arrayButtonGames [i].position.x) <= 0.5f)
			{
				buttonIndexISActive = i;
			}
		}
	}
	public void Swipe ()
	{
		if (radioSwipe == true) {
			if (InputManager.Instance.GetDeltaPosition ().x != 0) {
				Vector3 pointTemp = InputManager.Instance.GetDeltaPosition ();
				swipeOb.position = new Vector3 (swipeOb.position.x+pointTemp.x, swipeOb.position.y, swipeOb.position.z);
				CheckPositionToZero ();
			}

		}
		// Beyond x = 4 or x = -16 the drag is forced to end and a snap-back is requested, whether
		// or not a swipe was active.
		if (swipeOb.position.x >= 4f || swipeOb.position.x <= -16f) {
			radioSwipe = false;
			goToBack = true;
		}
	}

	public void ChangePositions ()
	{
		for (int i = 0; i < arrayButtonGames.Length; i++) {
			if (arrayButtonGames [i].position.x > 0) {
				// Depth is -4 plus the distance from x = 0. A button at x = 2.5 gets z = -1.5 and
				// one at x = -1 gets z = -3, so the centered button has the lowest z.
				arrayButtonGames [i].position = new Vector3 (arrayButtonGames [i].position.x, arrayButtonGames [i].position.y, -4f + arrayButtonGames [i].position.x);
			} else {
				arrayButtonGames [i].position = new Vector3 (arrayButtonGames [i].position.x, arrayButtonGames [i].position.y, -4f - arrayButtonGames [i].position.x);
			}
		}
	}

	public void GoToBackPositions ()
	{
		if (goToBack && !radioSwipe) {
			goToBack = false;
			DOTween.KillAll ();
			for (int i = 0; i < arrayButtonGames.Length; i++) {
				arrayButtonGames [i].GetComponent<BoxCollider2D> ().enabled = false;
			}
			// All colliders stay off during the 0.3 s snap. The strip moves to x = -2 × index, so
			// index 3 gives -6, and only the centered button's collider is re-enabled.
			swipeOb.DOMove (Vector2.right * -2f * buttonIndexISActive, 0.3f).SetEase (Ease.OutCirc).OnComplete (() => 
			{
				arrayButtonGames [buttonIndexISActive].GetComponent<BoxCollider2D> ().enabled = true;
			});
		}
	}

	public override void Release ()
	{
	}

	public override void Process ()
	{
		ChangePositions();
		Swipe();
		GoToBackPositions();
	}
}
