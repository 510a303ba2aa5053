/*
 * Runs a scratch-off level. Init picks the background for level and readies MaskCamera, and
 * Process forwards each frame to MaskCamera, starting the finish once enough dust is wiped. The
 * finish plays effects and pays coins, and after four seconds it allows NextLevel, which a
 * background tap calls.
 */
using UnityEngine;
using DG.Tweening;

public class Cleaning : BaseController {

	public static Cleaning Instance;
	public Sprite[] levelSprite;
	public int level;
	public SpriteRenderer backgraund;
	public GameObject prefabEfectsFinish;
	public GameObject prefabEfectsFinish2;
	public ButtonController sounds_btn;
	public ButtonController music_btn;

	GameObject obEfects;
	GameObject obEfects2;
	GameObject finishEfects;
	public GameObject process;
	public AudioSource finishSound2;
	public AudioSource music;
	bool finish;
	public GameObject wallet;
	public GameObject coin;
	bool animating;

	void Awake()  {
		Instance = this;
		// Random.Range with ints excludes the top, so the first level is 0 to 19, matching the
		// wrap in NextLevel; levelSprite needs twenty entries.
		level = Random.Range(0, 20);
	}

	public override void Init() {
		ManagerGoogle.Instance.HideSmallBanner ();
		MaskCamera.Instance.Init ();
		backgraund.sprite = levelSprite [level];
		// Replaces MaskCamera's default of 0.9, so revealing 60 percent is enough.
		MaskCamera.Instance.SetPercentToShow (0.6f);
		animating = false;
		AudioController.PlayMusic (music, music.clip, true);
		sounds_btn.Init ();
		music_btn.Init ();
		finish = false;
		wallet.transform.position = new Vector3(-8.87f, -2.27f, 0f);
		coin.transform.position = new Vector3(-2.5f, 0f, 0f);
		coin.transform.localScale = Vector3.zero;
	}

	public override void Release() {
		MaskCamera.Instance.Release ();
		Destroy (obEfects);
		Destroy (obEfects2);
	}

	void Animating()
	{
		animating = true;
		AudioController.StopMusic (music);
		AudioController.PlaySound (finishSound2.clip);
		obEfects = Instantiate (prefabEfectsFinish, new Vector3 (0f, 0f, -9f), Quaternion.identity);
		obEfects.transform.parent = self.transform;
		obEfects2 = Instantiate (prefabEfectsFinish2, new Vector3 (0f, -4f, -9f), Quaternion.identity);
		obEfects2.transform.parent = self.transform;
		MoneyController.Instance.AddCash (wallet, coin);
		// Serves only as a four-second timer before taps may move on.
		process.transform.DOLocalMove (new Vector2 (0f, 0f), 0f).SetDelay(4f).SetEase (Ease.OutCirc).OnComplete (() => {
			finish = true;
		});
	}

    public void NextLevel()
	{
		if(finish)
		{
			level++;
			if(level > 19)
			{
				level = 0;
			}
			GameManager.Instance.LayoutTransition(GameManager.Scenes.Cleaning);
		}
	}

	public override void Process() {
		MaskCamera.Instance.Process ();
		// The animating flag keeps the finish from running again on later frames.
		if (MaskCamera.Instance.IsImageShown && !animating) {
			Animating ();
		}
	}
}
