using UnityEngine;

/// <summary>
/// The start of the game: one controller a layout; LayoutTransition leaves the current layout and
/// opens another, and every frame the current controller's Process runs.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager Instance;

	public enum Scenes
	{
		Menu,
		Levels,
		Coloring,
		ColorMixing,
		Mosaic,
		Carte,
		Cleaning,
		Contours,
		Association,
		Galery,
	}

	// One controller for each scene, in the order of Scenes.
	public BaseController[] controllers;
	public Scenes gSceneName;
	public bool radioShowBanner = true;
	public bool RadioShowBanner
	{
		get { return radioShowBanner; }
		set { radioShowBanner = value; }
	}

	void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		MoneyController.Instance.LoadCash ();
		for (int i = 0; i < controllers.Length; i++) {
			controllers [i].self.SetActive (false);
		}
		gSceneName = Scenes.Menu;
		controllers [(int)gSceneName].self.SetActive (true);
		controllers [(int)gSceneName].Init ();
	}

	// The same scene again releases and re-inits it, which is how a game opens its next level.
	public void LayoutTransition (Scenes scene)
	{
		controllers [(int)gSceneName].Release ();
		controllers [(int)gSceneName].self.SetActive (false);
		gSceneName = scene;
		controllers [(int)gSceneName].self.SetActive (true);
		controllers [(int)gSceneName].Init ();
	}

	void Update ()
	{
		controllers [(int)gSceneName].Process ();
	}
}
