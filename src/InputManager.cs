using UnityEngine;
using System.Linq;

/// <summary>
/// Turns the pointer into touches: press is OnTouchDown, a held move OnTouchMove, release OnTouchUp,
/// with the point in world units. The object holding focus gets moves and releases first, wherever
/// the finger is; then the handlers under the finger get the touch, nearest the camera first,
/// until one takes it.
/// </summary>
public class InputManager : MonoBehaviour {

	public static InputManager Instance;

	InputBase focusObject;
	Vector2 touchPosition;
	Vector2 deltaPosition;

	void Awake ()
	{
		Instance = this;
	}

	// Focus taken from another object ends that object's touch with OnTouchExit.
	public void SetFocus (InputBase value)
	{
		if (focusObject && focusObject != value) {
			focusObject.OnTouchExit (touchPosition);
		}
		focusObject = value;
	}

	public void RemoveFocus (InputBase value)
	{
		if (focusObject == value) {
			focusObject = null;
		}
	}

	public Vector2 GetTouchPosition ()
	{
		return touchPosition;
	}

	public Vector2 GetDeltaPosition ()
	{
		return deltaPosition;
	}

	void Update ()
	{
		Vector2 point = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		bool held = Input.GetMouseButton (0) && !Input.GetMouseButtonDown (0);
		deltaPosition = held ? point - touchPosition : Vector2.zero;
		touchPosition = point;
		if (Input.GetMouseButtonDown (0)) {
			Send (0, point);
		} else if (held && deltaPosition != Vector2.zero) {
			Send (1, point);
		}
		if (Input.GetMouseButtonUp (0)) {
			Send (2, point);
		}
	}

	void Send (int touch, Vector2 point)
	{
		InputBase focused = touch == 0 ? null : focusObject;
		if (focused && Touch (focused, touch, point)) {
			return;
		}
		var colliders = Physics2D.OverlapPointAll (point).OrderBy (c => c.transform.position.z).ToArray ();
		for (int i = 0; i < colliders.Length; i++) {
			InputBase handler = colliders [i].GetComponent<InputBase> ();
			if (handler && handler != focused && Touch (handler, touch, point)) {
				return;
			}
		}
	}

	bool Touch (InputBase handler, int touch, Vector2 point)
	{
		if (touch == 0)
			return handler.OnTouchDown (point);
		if (touch == 1)
			return handler.OnTouchMove (point);
		return handler.OnTouchUp (point);
	}
}
