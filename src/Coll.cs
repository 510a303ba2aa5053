/*
 * On touch release, has Galery's current sticker, if any, check its position.
 */
using UnityEngine;

public class Coll : InputBase {

	public override bool OnTouchUp (Vector2 point)
	{
		if (Galery.Instance.CurentSticker)
		{
			Galery.Instance.CurentSticker.GetComponent<Sticker>().CheckPositions ();
		}
		return true;
	}
}
