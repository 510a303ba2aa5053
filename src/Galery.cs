/*
 * Runs a sticker album screen. Init loads how many of each sticker the player owns from
 * PlayerPrefs, places the owned stickers in their album slots, and scatters 20 random stickers on
 * a table to pick from. Process drags the current sticker by input delta while GameProcess is 1;
 * both values are set through the public properties. BuyStickers charges the price, saves the new
 * count, and chains tweens that carry the sticker through two hand objects into its slot, calling
 * AddSticker to slide the scene. Release destroys the spawned stickers and nulls the arrays, so
 * Init must run again before the other methods are used.
 */
using UnityEngine;
using DG.Tweening;
using AdmobAdLib;
using UnityEngine.UI;

public class Galery : BaseController {


	/// <summary>
	/// Assigned in Awake, so it holds the most recently awakened instance.
	/// </summary>
	public static Galery Instance;
	GameObject[] arrayStickers;

	public GameObject scena;
	public GameObject[] arrayPositionsStickers;

	/// <summary>
	/// Indexed by sticker number 0 to 19, so this array and arraySpriteStickersSer need at least 20
	/// entries.
	/// </summary>
	public Sprite[] arraySpriteStickersSov;
	public Sprite[] arraySpriteStickersSer;
	public Text textCoins;

	public GameObject pointTable;
	public GameObject stickerPrefab;
	GameObject curentSticker;
	public GameObject addOb;
	/// <summary>
	/// Is 1 when the scene sits at x=0 and 2 when it sits at x=-14.22.
	/// </summary>
	private int scenaNum=1;
	/// <summary>
	/// Only BuyStickers uses this field; Init and AddSticker compare cash with a literal 25, so
	/// changing the price means changing those checks too.
	/// </summary>
	int costSticker = 25;
	int gameProcess;
	public GameObject ruka;
	public GameObject rukaPepps;
	/// <summary>
	/// Holds the owned count per sticker number, saved under the keys "sticker0" to "sticker19".
	/// </summary>
	int[] arrayCountSticker;
	public CountStickers[] arrayCountIndicator;

	public GameObject[] listTempStickers;
	public ButtonController sounds_btn;
	public ButtonController music_btn;
	public Sprite[] arraySpriteToButton;
	public ButtonController buttonAdd;
	public GameObject buttonMenu;
	public AudioSource music;
	public AudioSource case_m;

	public GameObject notCoins;
	public GameObject add;

	void Awake(){
		Instance = this;
	}
	public GameObject CurentSticker{
		get{ return curentSticker;}
		set{ curentSticker = value;
		}
	}
	public GameObject PointCenter{
		get{ return pointTable;}
		set{ pointTable = value;
		}
	}
	public int GameProcess{
		get{ return gameProcess;}
		set{ gameProcess = value;
		}
	}
	public void SaveStickers(){
		for(int i=0;i<arrayCountSticker.Length;i++){
			PlayerPrefs.SetInt ("sticker"+i,arrayCountSticker[i]);
		}
	}
	public void LoadStickers(){
		for(int i=0;i<arrayCountSticker.Length;i++){
			// A key that was never saved reads as 0, which means the sticker is not owned.
			arrayCountSticker[i] = PlayerPrefs.GetInt ("sticker"+i);
		}
	}
	/// <summary>
	/// For each owned number, spawns an opened sticker in its slot with its collider off so it
	/// cannot be picked. Every owned count is printed, but the indicator is shown only above one: a
	/// count of 3 shows "3", while a count of 1 is printed and left as it is.
	/// </summary>
	void GetPrefsCountStickers(){
		Vector2 tempPosition;
		for(int i=0;i<arrayCountSticker.Length;i++){
			if(arrayCountSticker[i]>0){
				tempPosition = arrayPositionsStickers [i].transform.position;
				listTempStickers[i]= Instantiate (stickerPrefab, tempPosition, Quaternion.identity);
				listTempStickers[i].GetComponent<Sticker> ().OpenSticker ();
				listTempStickers [i].GetComponent<Sticker> ().ChangeSprite2 (arraySpriteStickersSer[i]);
				listTempStickers [i].GetComponent<BoxCollider2D> ().enabled = false;
				arrayCountIndicator[i].PrintCount (arrayCountSticker[i]);
				if(arrayCountSticker[i]>1){
					arrayCountIndicator[i].ShowCountSticker (true);
				}

				listTempStickers [i].transform.parent = arrayPositionsStickers[i].transform;
				listTempStickers[i].transform.localScale = new Vector2 (1, 1);
			}
		}
	}
	public override void Init ()
	{
		
		textCoins.text = " "+MoneyController.Instance.Cash.ToString ()+" ";
		add.SetActive (MoneyController.Instance.Cash >= 25);
		notCoins.SetActive (!add.activeSelf);
		// Both arrays must be allocated before LoadStickers, which writes into arrayCountSticker.
		listTempStickers = new GameObject[20];
		arrayCountSticker = new int[20];
		LoadStickers ();
		GetPrefsCountStickers ();
		ruka.SetActive (false);
		gameProcess = 0;
		// Puts the scene back at its first position if the screen was left on the second.
		if(scenaNum!=1){
			scena.transform.position= Vector3.zero;
			scenaNum = 1;
		}
		CreateSticker ();
		ColliderSetActive (true);
		sounds_btn.Init ();
		music_btn.Init ();
		buttonAdd.gameObject.transform.localScale = Vector2.one;
		buttonAdd.gameObject.SetActive (true);
		AudioController.PlayMusic (music,music.clip,true);
		buttonAdd.ChangSprite (arraySpriteToButton [0], arraySpriteToButton [1]);
	}
	public void CreateSticker(){
		arrayStickers = new GameObject[20];
		Vector2 tempPosition;
		for (int i=0; i<arrayStickers.Length; i++) {
			tempPosition = pointTable.transform.position;
			// Offsets each sticker randomly by up to 2 on x and 1.2 on y from the table point.
			// Depth steps by 0.1 from z=-5, so i=0 gets -5 and i=19 gets -3.1.
			arrayStickers [i] = Instantiate (stickerPrefab, new Vector3(tempPosition.x+Random.Range(-2f,2f),tempPosition.y+Random.Range(-1.2f,1.2f),-5+i*0.1f), Quaternion.identity);
			arrayStickers [i].transform.parent = pointTable.transform;
			// Each number is drawn on its own, so the table can hold duplicates.
			int temp = Random.Range (0, 20);
			Sticker tempSticker = arrayStickers [i].GetComponent<Sticker> ();
			tempSticker.NumberSprite = temp;
			tempSticker.ChangeSprite1 (arraySpriteStickersSov[temp]);
			tempSticker.ChangeSprite2 (arraySpriteStickersSer[temp]);
			arrayStickers [i].transform.Rotate (45.5f, 0, Random.Range (0, 360), Space.World); 
		}
	}
	/// <summary>
	/// Needs arrayStickers filled by CreateSticker, since it touches every element.
	/// </summary>
	public void ColliderSetActive(bool value){
		for (int i = 0; i < arrayStickers.Length; i++) {
			arrayStickers [i].GetComponent <BoxCollider2D> ().enabled = value;
		}
		addOb.GetComponent<BoxCollider2D> ().enabled = value;
	}
	/// <summary>
	/// Needs curentSticker to be set, because it is used without a check. Cash is deducted here
	/// without checking the balance.
	/// </summary>
	public void BuyStickers(){
		AudioController.PlaySound (case_m.clip, default (Vector3));
		buttonAdd.gameObject.SetActive (false);
		MoneyController.Instance.Cash -= costSticker;
		MoneyController.Instance.SaveCash ();
		textCoins.text = " "+MoneyController.Instance.Cash.ToString ()+" ";
		GameObject tempSticker = curentSticker;
		tempSticker.GetComponent<BoxCollider2D> ().enabled = false;
		curentSticker = null;
		ColliderSetActive (false);
		gameProcess = 0;
		Vector2 tempPosition = addOb.transform.position;
		// The count is incremented and saved before any animation runs, so the purchase is stored
		// even if the tween chain never completes.
		arrayCountSticker [tempSticker.GetComponent<Sticker> ().NumberSprite]++;
		SaveStickers ();
		// The sticker first flies to addOb. Then ruka moves in, takes the sticker as its child,
		// and leaves toward x=-11.
		tempSticker.transform.DOMove (tempPosition, 0.3f).SetEase (Ease.OutCirc).OnComplete (()=>
			{
				tempSticker.transform.rotation= Quaternion.Euler(Vector3.zero);
				ruka.SetActive(true);
				ruka.transform.DOMove(new Vector2(-4.6f,0.5f), 0.5f).SetEase(Ease.OutCirc).OnComplete(()=>
					{
						tempSticker.transform.parent = ruka.transform;
							ruka.transform.DOMove(new Vector2(-11,0.5f), 0.2f).SetEase(Ease.InOutQuad).OnComplete(()=>
								{
									// The true argument makes this delay ignore Time.timeScale.
									// After 0.6 s the sticker passes to rukaPepps, opens, and
									// AddSticker slides the scene.
									DOVirtual.DelayedCall (0.6f, () =>
									{
										tempSticker.transform.parent = rukaPepps.transform;
										Vector2 tempposition = rukaPepps.transform.position;
										tempSticker.GetComponent<BoxCollider2D> ().enabled = false;
										tempSticker.transform.position = new Vector2 (tempposition.x - 1, tempposition.y - 1);
										tempSticker.GetComponent<Sticker> ().OpenSticker ();
										AddSticker (buttonAdd);
										ruka.SetActive(false);
										ColliderSetActive (true);
									}, true);

									// Starts alongside the delayed call; its 1.2 s delay lets the
									// handoff at 0.6 s happen before rukaPepps swings.
									rukaPepps.transform.DOLocalRotate(new Vector3(0,0,-45), 0.5f).SetEase(Ease.InBack).SetDelay(1.2f).OnComplete(()=>
											rukaPepps.transform.DOLocalRotate(new Vector3(0,0,63), 0.2f).SetEase(Ease.InExpo).OnComplete(()=>
												{
													// Reparents the sticker to the slot for its number
													// and then tweens it to that slot's position.
													tempSticker.transform.parent= arrayPositionsStickers[tempSticker.GetComponent<Sticker>().NumberSprite].transform;
													tempSticker.transform.localScale = Vector2.one;
													tempSticker.GetComponent<BoxCollider2D>().enabled =false;
													rukaPepps.transform.DOLocalRotate(new Vector3(0,0,63), 0.3f).SetEase (Ease.InBack);
													tempSticker.transform.DOLocalRotate(Vector3.zero, 0.3f).SetEase (Ease.InBack);
													Vector2 tempPosition2 = arrayPositionsStickers[tempSticker.GetComponent<Sticker>().NumberSprite].transform.position;
													tempSticker.transform.DOMove (tempPosition2, 0.3f).SetEase (Ease.OutCirc).OnComplete(()=>
														{
															// Reads the count when the tween finishes, so it
															// reflects every increment made up to that moment.
															int value = arrayCountSticker[tempSticker.GetComponent<Sticker>().NumberSprite];
															arrayCountIndicator[tempSticker.GetComponent<Sticker>().NumberSprite].PrintCount (value);
															buttonAdd.gameObject.transform.localScale = Vector2.zero;

															buttonAdd.gameObject.SetActive (true);
															buttonAdd.gameObject.transform.DOScale (Vector2.one, 0.3f).SetDelay(0.3f).SetEase (Ease.InBounce);
															if(value>1){
															arrayCountIndicator[tempSticker.GetComponent<Sticker>().NumberSprite].ShowCountSticker (false);
														}
													});
												})
								);
						});
				});
		});
	}
	/// <summary>
	/// Slides the scene between its two positions over one second. During the slide the menu
	/// collider and the sticker colliders are off, and the completion callback turns them back on.
	/// </summary>
	public void AddSticker(ButtonController button){
		buttonMenu.GetComponent<BoxCollider2D> ().enabled = false;
		if (MoneyController.Instance.Cash >= 25) {
			add.SetActive (true);
			notCoins.SetActive (false);
		} else {
			add.SetActive (false);
			notCoins.SetActive (true);
		}
		ColliderSetActive (false);
		if (scenaNum == 2) {
			button.transform.localScale = Vector2.zero;
			scena.transform.DOMove (Vector2.zero, 1).SetEase (Ease.OutCirc).OnComplete (() => {
				scenaNum = 1;
				buttonAdd.ChangSprite (arraySpriteToButton [0], arraySpriteToButton [1]);
				buttonMenu.GetComponent<BoxCollider2D> ().enabled = true;
				ColliderSetActive (true);
				button.gameObject.SetActive (true);
				button.transform.localScale = Vector2.zero;
				button.transform.DOScale (Vector2.one, 0.5f).SetDelay (1f).SetEase(Ease.OutBounce);
			});
		}
		// scenaNum changes only in the completion callbacks, so a call that starts at 2 does not
		// also enter this branch.
		if (scenaNum == 1) {
			button.transform.localScale = Vector2.zero;
			scena.transform.DOMove (new Vector2 (-14.22f, 0), 1).SetEase (Ease.OutCirc).OnComplete (() => {
				buttonAdd.ChangSprite (arraySpriteToButton [2], arraySpriteToButton [3]);
				scenaNum = 2;
				button.SetButtonState (true);
				button.transform.DOScale (Vector2.one, 0.5f).SetEase(Ease.OutBounce);
				ColliderSetActive (true);
				button.gameObject.SetActive (true);
				buttonMenu.GetComponent<BoxCollider2D> ().enabled = true;
			});
		}
		button.transform.localScale = Vector2.one;
	}
	/// <summary>
	/// listTempStickers has entries only for owned numbers, so the rest of the array stays null.
	/// </summary>
	public override void Release ()
	{
		for (int i=0; i<arrayStickers.Length; i++) {
			Destroy (arrayStickers [i]);
		}
		for (int i=0; i<listTempStickers.Length; i++) {
			Destroy (listTempStickers [i]);
		}
		listTempStickers = null;
		arrayCountSticker = null;
		arrayStickers = null;
	}
	/// <summary>
	/// Moves the sticker by this frame's input delta and keeps its z, so its depth order stays the
	/// same.
	/// </summary>
	public override void Process ()
	{
		if (gameProcess == 1 && curentSticker) {
			Vector2 tempDeltaPosition = InputManager.Instance.GetDeltaPosition ();
			Vector3 curentPosition = curentSticker.transform.position;
			curentSticker.transform.position = new Vector3 (curentPosition.x + tempDeltaPosition.x, curentSticker.transform.position.y + tempDeltaPosition.y, curentPosition.z);
		}
	}
}
