/*
 * When active, a touch starts the game for this category's number through Association and records
 * it as the active category; inactive categories ignore touch-down.
 */
using UnityEngine;

public class Categoriya : InputBase {

	public int number;

	public bool active = true;

	public bool Active 
	{
		get { return active; }
		set { active = value; }
	}
	public override bool OnTouchDown (Vector2 point)
	{
		if (!active)
						return false;
		Association.Instance.StartGame (number);
		Association.Instance.NumberActiveCategorie = number;
		return true;
	}

	public override bool OnTouchUp (Vector2 point)
	{
		return true;
	}

	public override bool OnTouchMove (Vector2 point)
	{
		return true;
	}
}
