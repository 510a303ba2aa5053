/*
 * A press-and-hold help button for the mosaic. Pressing turns off the board's colliders, takes
 * input focus, shows the pressed sprite and calls the help-down handler. Releasing undoes each of
 * these steps.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ButtonHelpMosaic : InputBase
{
	public Sprite[] sprites;
	public bool radio;
	public override bool OnTouchDown(Vector2 point)
	{
		Mosaic.Instance.ColliderOFF ();
		focus = true;
		InputManager.Instance.SetFocus(GetComponent<InputBase>());
		Mosaic.Instance.ButtonHelpDown ();

	
	
		// Index 1 is the pressed look and index 0 the released look, so the array needs at least
		// two sprites.
		GetComponent<SpriteRenderer> ().sprite = sprites[1];
		print ("dwn");
		return true;
	}
	public override bool OnTouchUp(Vector2 point)
	{
		// Colliders are turned back on at every release, even when OnTouchExit has already cleared
		// focus and the help-up handler is skipped.
		Mosaic.Instance.ColliderON ();

		if (focus)
		{
			
		
			focus = false;
			InputManager.Instance.RemoveFocus(GetComponent<InputBase>());
			Mosaic.Instance.ButtonHelpUp ();
			GetComponent<SpriteRenderer> ().sprite = sprites[0];
			print ("up");
			return true;
		}
		return false;
	}

	public override bool OnTouchMove(Vector2 point)
	{
		return true;
	}
	public override bool OnTouchExit(Vector2 point)
	{
		focus = false;
		return true;
	}
}
