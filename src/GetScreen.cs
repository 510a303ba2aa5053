using UnityEngine;

/// <summary>
/// Size of the screen in world units, as the main camera sees it.
/// </summary>
public static class GetScreen {

	public static float height
	{
		get { return Camera.main.orthographicSize * 2f; }
	}

	public static float width
	{
		get { return height * Screen.width / Screen.height; }
	}
}
