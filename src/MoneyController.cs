/*
 * Stores the coin balance and each level's lock state in PlayerPrefs, applies them to the level
 * buttons, and runs the purchase dialog and the payout animation. Init must run first, since it
 * loads both values. A purchase starts with UnBlockMininGame, then either TableButtonYes or
 * HideTable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class MoneyController : MonoBehaviour  {
	public static MoneyController Instance;
	void Awake ()
	{
		Instance = this;
	}
	public MiniGame [] arrayMiniGames;
	public int cash;
	public int Cash
	{
		get { return cash; }
		set { cash = value; }
	}
	/// <summary>
	/// Per-level state, indexed like arrayMiniGames: 1 means locked, 2 means unlocked, and 0 is
	/// only logged.
	/// </summary>
	public int[] arrayActiveButton;
	public Text textCoins;
	public Text MenuTextCoins;
	public GameObject table;
	public AudioSource case_m;
	public AudioSource coins_au;
	MiniGame curentMiniGame;
	MiniGame activeMiniGame;
	public MiniGame MiniGameNumber
	{
		get{ return curentMiniGame;}
		set{ curentMiniGame = value;}
	}
	public MiniGame ActiveMiniGame
	{
		get{ return activeMiniGame;}
		set{ activeMiniGame = value;}
	}

	public GameObject[] arrayButtonMenu;

	public void SaveCash()
	{
		PlayerPrefs.SetInt ("cash", cash);
	}
	public void LoadCash()
	{
		// The inspector value of cash is the default when nothing has been saved yet.
		cash = PlayerPrefs.GetInt ("cash" , cash);
	}

	public void SaveMiniGame()
	{
		for (int i = 0; i < arrayActiveButton.Length; i++) {
			PlayerPrefs.SetInt ("miniGame" + i.ToString (), arrayActiveButton[i]);	
		}
	}
	public void LoadMiniGame()
	{
		for (int i = 0; i < arrayActiveButton.Length; i++) {
			// A stored 0 reads the same as a missing key, so those entries keep their inspector
			// values.
			if (PlayerPrefs.GetInt ("miniGame" + i.ToString ()) != 0) {
				arrayActiveButton [i] = PlayerPrefs.GetInt ("miniGame" + i.ToString ());
			}
		}
	}
	public Text textTable;
	public Text textPrice;
	public GameObject tableCoins;
	public GameObject buttonTableOk;
	public void ColliderOff()
	{
		for (int i = 0; i < arrayButtonMenu.Length; i++) {
			arrayButtonMenu[i].GetComponent<BoxCollider2D>().enabled = false;
		}
	}
	public void ColliderOn()
	{
		for (int i = 0; i < arrayButtonMenu.Length; i++) {
			arrayButtonMenu[i].GetComponent<BoxCollider2D>().enabled = true;
		}
	}

	public void UnBlockMininGame(int num)
	{
		curentMiniGame = arrayMiniGames [num];
		ShowTable (curentMiniGame);
	}
	public void Init()
	{
		LoadMiniGame ();
		LoadCash ();
		curentMiniGame = null;
		table.transform.localScale = Vector2.zero;
		activeMiniGame = null;
		for (int i = 0; i < arrayActiveButton.Length; i++) 
		{
			if (arrayActiveButton [i] == 1) 
			{
				arrayMiniGames [i].Block ();
			}
			if (arrayActiveButton [i] == 2) 
			{
				arrayMiniGames [i].UnBlock ();
			}
			if (arrayActiveButton [i] == 0) 
			{
				print (" error" + i);
			}
		}
		textCoins.text = cash.ToString ();
	}
	public void AddCash(GameObject wallet, GameObject coin)
	{
		// ActiveMiniGame must be set beforehand. Its Payment is added and saved before the
		// animation starts.
		cash += activeMiniGame.Payment;
		SaveCash ();
		coin.transform.localScale = new Vector3 (0, 0, 0);
		// The wallet slides to (-2.5, -2.5), the hidden coin pops to full size and flies into the
		// wallet with a sound, then the wallet slides back to (-8.87, -2.27).
		wallet.transform.DOMove (new Vector2 (-2.5f, -2.5f), 0.7f).SetEase (Ease.InOutQuad).OnComplete (() => 
		    {
			     coin.transform.DOScale(new Vector3 (1, 1, 1), 0.5f).SetEase (Ease.OutBounce).OnComplete(()=>
			   {
				coin.transform.DOMove (wallet.transform.position, 0.2f).SetEase (Ease.OutCirc).OnComplete(()=>
				{
					   AudioController.PlaySound(coins_au.clip); 
				     coin.transform.localScale = new Vector3 (0, 0, 0);
				     wallet.transform.DOMove (new Vector2 (-8.87f, -2.27f), 0.5f).SetEase (Ease.InOutQuad).OnComplete (() => 
				     {
					 });	 
				  });
			 });
		});
	}
	public AudioSource url_audio;
	public bool tableActive;
	public bool TableActive
	{
		get { return tableActive; }
		set { tableActive = value; }
	}
	public void ShowTable(MiniGame minigame)
	{
		// With price 50 and 80 coins the confirm button and coin icon are shown. With price 100
		// only the message appears and the OK button is hidden.
		if (minigame.price <= cash) 
		{
		textTable.text = "Do you really want to buy it?";
		textPrice.text = "Price: "+ minigame.price;
		tableCoins.SetActive (true);
		buttonTableOk.SetActive (true);
		} 
		else 
		{
			textTable.text = "You don`t have enough coins!";
			textPrice.text = "";
			tableCoins.SetActive (false);
			buttonTableOk.SetActive (false);
		}
		ColliderOff ();
		// The table grows out of curentMiniGame's position, not the argument's, so curentMiniGame
		// must be set first, as UnBlockMininGame does.
		table.transform.position = curentMiniGame.transform.position;
		table.transform.DOMove (Vector3.zero, 0.5f).SetEase (Ease.InOutQuad);
		table.transform.DOScale (Vector3.one, 0.5f).SetEase (Ease.InOutQuad);
	}
	public Text textCashLevels;
	public void HideTable(CircleCollider2D coll = null)
	{
		if (curentMiniGame) 
		{
		table.transform.DOMove (curentMiniGame.transform.position, 0.5f).SetEase (Ease.InOutQuad);
		}
		table.transform.DOScale ( Vector3.zero, 0.5f).SetEase (Ease.InOutQuad).OnComplete (() => 
		{
			ColliderOn ();
			// Only a passed collider is re-enabled, and tableActive is cleared, after the shrink
			// completes.
			if(coll)
			{
				coll.enabled = true;
				tableActive = false;
			}
		});

	}

	public void TableButtonYes()
	{
		AudioController.PlaySound(case_m.clip); 
		// The balance is not checked here; this step relies on ShowTable showing OK only when the
		// price fits.
		arrayActiveButton [curentMiniGame.MiniGameNumber] = 2;
		cash -= curentMiniGame.Price;
		textCashLevels.text = cash.ToString ();
		SaveMiniGame ();
		SaveCash ();
		curentMiniGame.UnBlock ();

		textCoins.text = " " +cash + " ";
		// A pulse to 1.2 scale and back, 0.5 s each way.
		curentMiniGame.transform.DOScale(new Vector2 (1.2f,1.2f), 0.5f).SetEase (Ease.InCubic).OnComplete(() => 
		{
			curentMiniGame.transform.DOScale (Vector3.one, 0.5f).SetEase (Ease.OutCubic).OnComplete (() => 
			{
			});
		});
	}
	public void Purchase()
	{
	}
	void Update ()
	{
		
	}
}
