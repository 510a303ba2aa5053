/*
 * Calls the gallery's BuyStickers on each touch move while a current sticker is set, and returns
 * true in every case.
 */
using UnityEngine;

public class Add : InputBase
{
	public override bool OnTouchMove(Vector2 point)
    {
        if (Galery.Instance.CurentSticker)
        {
            Galery.Instance.BuyStickers();
        }
        return true;
	}
}
