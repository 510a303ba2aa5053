/*
 * Background taps ask Cleaning for the next level, granted only after finish.
 */
using UnityEngine;

public class FonClearning : InputBase {

	public override bool OnTouchDown (Vector2 point)
	{
		Cleaning.Instance.NextLevel ();
		return true;
	}
}
