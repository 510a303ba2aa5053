using UnityEngine;

/// <summary>
/// Base of every touch handler. InputManager sends the touches; a handler returns true when it
/// took the touch, false lets it go on to the handlers below.
/// </summary>
public class InputBase : MonoBehaviour {

	public bool focus;

	public virtual bool OnTouchDown (Vector2 point)
	{
		return false;
	}

	public virtual bool OnTouchUp (Vector2 point)
	{
		return false;
	}

	public virtual bool OnTouchMove (Vector2 point)
	{
		return false;
	}

	public virtual bool OnTouchExit (Vector2 point)
	{
		return false;
	}
}
