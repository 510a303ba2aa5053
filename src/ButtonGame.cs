/*
 * Holds the shared RadioSwipe flag on LevelsController true while a touch is down, clearing it on
 * release.
 */
using UnityEngine;

public class ButtonGame : InputBase {

	public int number;
	
	public override bool OnTouchDown (Vector2 point)
	{
		LevelsController.Instance.RadioSwipe = true;
		return true;
	}
	
	public override bool OnTouchUp (Vector2 point)
	{
		LevelsController.Instance.RadioSwipe = false;
		return true;
	}
}
