using UnityEngine;
using DG.Tweening;

/// <summary>
/// A Galery sticker: face down on the table until bought, then its face. A touch picks it up for
/// Galery to drag and takes the input focus, so the release is its own wherever the finger is;
/// dropped off the table, it goes back.
/// </summary>
public class Sticker : InputBase {

	public int numberSprite;
	public int NumberSprite
	{
		get { return numberSprite; }
		set { numberSprite = value; }
	}
	Sprite sprite1;
	Sprite sprite2;
	bool open;

	public void ChangeSprite1 (Sprite value)
	{
		sprite1 = value;
		if (!open)
			GetComponent<SpriteRenderer> ().sprite = value;
	}

	public void ChangeSprite2 (Sprite value)
	{
		sprite2 = value;
		if (open)
			GetComponent<SpriteRenderer> ().sprite = value;
	}

	public void OpenSticker ()
	{
		open = true;
		GetComponent<SpriteRenderer> ().sprite = sprite2;
	}

	// An opened sticker lies in its album slot and stays there.
	public override bool OnTouchDown (Vector2 point)
	{
		if (open)
			return false;
		Galery.Instance.CurentSticker = gameObject;
		Galery.Instance.GameProcess = 1;
		InputManager.Instance.SetFocus (this);
		return true;
	}

	// A sticker bought on the way (Add) is no longer the current one and stays with the hand.
	public override bool OnTouchUp (Vector2 point)
	{
		InputManager.Instance.RemoveFocus (this);
		if (Galery.Instance.CurentSticker == gameObject)
			CheckPositions ();
		return true;
	}

	// Off the table means outside the 7 x 4.4 table around its centre.
	public void CheckPositions ()
	{
		Vector3 center = Galery.Instance.PointCenter.transform.position;
		if (Mathf.Abs (transform.position.x - center.x) > 3.5f || Mathf.Abs (transform.position.y - center.y) > 2.2f) {
			transform.DOMove (new Vector3 (center.x, center.y, transform.position.z), 0.3f).SetEase (Ease.OutCirc);
		}
		Galery.Instance.CurentSticker = null;
		Galery.Instance.GameProcess = 0;
	}
}
