/*
 * A level button that holds its number, lock state, unlock price and coin payout. Block and
 * UnBlock switch it between a greyed, disabled look showing its price and a normal, clickable one.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MiniGame : InputBase {
	public int miniGameNumber;
	public int MiniGameNumber
	{
		get { return miniGameNumber; }
		set {
			miniGameNumber = value;
		}
	}

	public bool isEnabled;
	public bool IsEnabled
	{
		get { return isEnabled; }
		set {
			isEnabled = value;
		}
	}

	public int price;
	public int Price
	{
		get { return price; }
		set {
			price = value;
		}
	}
	public int payment;
	public int Payment
	{
		get { return payment; }
		set {
			payment = value;
		}
	}
	public GameObject block;
	public Text textCoins;

	public void Block()
	{
	// Only Block writes the price text. UnBlock hides the block object and leaves the text
	// unchanged.
	textCoins.text = " "+ price;
		block.SetActive (true);
		GetComponent<SpriteRenderer> ().color = new Color32 (100, 100, 100, 255);
		GetComponent<ButtonController> ().SetButtonState (false);
		isEnabled = false;

	}
	public void UnBlock()
	{
		block.SetActive (false);
		GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
		GetComponent<ButtonController> ().SetButtonState (true);
		isEnabled = true;

	}
}
