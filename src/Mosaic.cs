/*
 * Builds a grid of countRw by countCl cells for the current level, gives the palette buttons the
 * level's colours and starts with the first colour chosen. Each cell holds a palette number, -1
 * while unpainted. CheckFinish compares these with the pattern, and Finish plays sound and
 * effects, pays coins, advances the level and reloads the Mosaic layout three seconds later. Init
 * must run before anything that touches cells, and Release destroys what Init and Finish created.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Mosaic game controller: a grid of cells to paint after the level's pattern with the colours of
/// its palette; the finished pattern gives effects, coins and the next level.
/// </summary>
public class Mosaic : BaseController
{
	public static Mosaic Instance;

	[System.Serializable]
	public struct MosaicLevel
	{
		// One colour for each palette button.
		public Color32[] palette;
		// One palette number for each cell, row after row.
		public int[] pattern;
	}

	/// <summary>
	/// Each pattern needs countRw * countCl entries, each of which must index its palette. Each
	/// palette needs at least as many colours as there are buttons.
	/// </summary>
	public MosaicLevel[] arrayLevels;
	/// <summary>
	/// Finish wraps this back to 0 after the last level.
	/// </summary>
	public int level;
	public int countRw;
	public int countCl;
	public Vector2 startPosition;
	public float step = 1f;
	public GameObject prefabCell;
	public GameObject listCells;
	public ElementColorTableMosaic[] arrayButtonColor;
	public GameObject tableClear;
	public GameObject buttonHelp;
	public AnimationsPeppaMosaic peppa;
	public GameObject efectsFinish;
	public GameObject process;
	public GameObject wallet;
	public GameObject coin;
	public ButtonController sounds_btn;
	public ButtonController music_btn;
	public AudioSource music;
	public AudioSource finishSound;

	/// <summary>
	/// Cells are stored row after row, so row r, column c sits at r * countCl + c, the same order
	/// as pattern.
	/// </summary>
	Cell[] cells;
	Color32[] tempColor;
	GameObject[] efects;
	bool finishOn;
	public bool FinishOn
	{
		get { return finishOn; }
		set { finishOn = value; }
	}
	public Color32 colorTemp;
	public Color32 ColorTemp
	{
		get { return colorTemp; }
		set { colorTemp = value; }
	}
	public int colorNumTemp;
	public int ColorNumTemp
	{
		get { return colorNumTemp; }
		set { colorNumTemp = value; }
	}

	void Awake ()
	{
		Instance = this;
	}

	public override void Init ()
	{
		AudioController.PlayMusic (music, music.clip, true);
		sounds_btn.Init ();
		music_btn.Init ();
		finishOn = false;
		efects = new GameObject[4];
		tableClear.SetActive (false);
		peppa.StopAnimations ();
		buttonHelp.GetComponent<BoxCollider2D> ().enabled = true;
		for (int i = 0; i < arrayButtonColor.Length; i++) {
			arrayButtonColor [i].NumberColor = i;
			arrayButtonColor [i].Color32pn = arrayLevels [level].palette [i];
			arrayButtonColor [i].GetComponent<SpriteRenderer> ().color = arrayLevels [level].palette [i];
		}
		colorNumTemp = 0;
		colorTemp = arrayLevels [level].palette [0];
		CreateCells ();
		wallet.transform.position = new Vector3 (-8.87f, -2.27f, 0f);
		coin.transform.position = new Vector3 (-2.5f, 0f, 0f);
		coin.transform.localScale = Vector3.zero;
	}

	void CreateCells ()
	{
		cells = new Cell[countRw * countCl];
		for (int r = 0; r < countRw; r++) {
			for (int c = 0; c < countCl; c++) {
				// Columns run right and rows run down from startPosition, step apart, at z = -2.
				GameObject ob = Instantiate (prefabCell, new Vector3 (startPosition.x + c * step, startPosition.y - r * step, -2f), Quaternion.identity);
				ob.transform.parent = listCells.transform;
				Cell cell = ob.GetComponent<Cell> ();
				cell.NumRw = r;
				cell.NumCl = c;
				cells [r * countCl + c] = cell;
			}
		}
		// Every cell starts at -1 and white. Since pattern entries index the palette, no unpainted
		// cell matches, so a fresh grid never counts as finished.
		ClearCells ();
	}

	void ClearCells ()
	{
		for (int i = 0; i < cells.Length; i++) {
			cells [i].NumberColor = -1;
			cells [i].GetComponent<SpriteRenderer> ().color = Color.white;
		}
	}

	public bool CheckFinish ()
	{
		for (int i = 0; i < cells.Length; i++) {
			// The pattern slot comes from the cell's row and column, which by CreateCells' order
			// equals i. The first mismatch ends the check.
			if (cells [i].NumberColor != arrayLevels [level].pattern [cells [i].NumRw * countCl + cells [i].NumCl]) {
				return false;
			}
		}
		return true;
	}

	public void Finish ()
	{
		finishOn = true;
		// Cell colliders and the help button are turned off first, so nothing can be painted or
		// shown while the finish plays out.
		ColliderOFF ();
		buttonHelp.GetComponent<BoxCollider2D> ().enabled = false;
		AudioController.PlaySound (finishSound.clip);
		AudioController.StopMusic (music);
		Efects ();
		peppa.PlayAnimation ();
		MoneyController.Instance.AddCash (wallet, coin);
		// The level advances before the delayed reload, so the next Init reads the new level; with
		// three levels, 2 goes to 0.
		level++;
		if (level >= arrayLevels.Length) {
			level = 0;
		}
		// The true argument makes DOTween's delay ignore Time.timeScale.
		DOVirtual.DelayedCall (3f, () => {
			GameManager.Instance.LayoutTransition (GameManager.Scenes.Mosaic);
		}, true);
	}

	void Efects ()
	{
		// Four tweens of process start 0.2, 0.7, 1.2 and 1.7 seconds from now. Each completion
		// spawns an effect at a random spot over the upper screen and stores it in its slot, and
		// the copy i keeps each closure on its own slot.
		for (int j = 0; j < efects.Length; j++) {
			int i = j;
			process.transform.DOMove (Vector3.zero, 0.3f).SetEase (Ease.OutCirc).SetDelay (0.2f + 0.5f * j).OnComplete (() => {
				efects [i] = Instantiate (efectsFinish, new Vector3 (Random.Range (-6f, 6f), Random.Range (0f, 3.6f), -3f), Quaternion.identity);
				efects [i].transform.parent = self.transform;
			});
		}
	}

	// Shows the pattern while the help button is held; ButtonHelpUp restores the player's colours.
	public void ButtonHelpDown ()
	{
		// ButtonHelpUp restores whatever the latest ButtonHelpDown saved here, and pattern slot i
		// is cell i.
		tempColor = new Color32[cells.Length];
		for (int i = 0; i < cells.Length; i++) {
			tempColor [i] = cells [i].GetComponent<SpriteRenderer> ().color;
			cells [i].GetComponent<SpriteRenderer> ().color = arrayLevels [level].palette [arrayLevels [level].pattern [i]];
		}
	}

	public void ButtonHelpUp ()
	{
		for (int i = 0; i < cells.Length; i++) {
			cells [i].GetComponent<SpriteRenderer> ().color = tempColor [i];
		}
	}

	public void ColliderOFF ()
	{
		for (int i = 0; i < cells.Length; i++) {
			cells [i].GetComponent<BoxCollider2D> ().enabled = false;
		}
	}

	public void ColliderON ()
	{
		for (int i = 0; i < cells.Length; i++) {
			cells [i].GetComponent<BoxCollider2D> ().enabled = true;
		}
	}

	public void ShowTableClarAll ()
	{
		tableClear.SetActive (true);
	}

	public void ButtonTableClearYes ()
	{
		ClearCells ();
		ButtonTableClearNo ();
	}

	public void ButtonTableClearNo ()
	{
		tableClear.SetActive (false);
		ColliderON ();
	}

	/// <summary>
	/// Destroys the cells and any spawned effects and drops both arrays; Init builds them again.
	/// </summary>
	public override void Release ()
	{
		for (int i = 0; i < cells.Length; i++) {
			Destroy (cells [i].gameObject);
		}
		for (int i = 0; i < efects.Length; i++) {
			Destroy (efects [i]);
		}
		cells = null;
		efects = null;
	}
}
