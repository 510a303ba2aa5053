using UnityEngine;

/// <summary>
/// The game's ads: the small banner and the fullscreen ad through AdmobManager; the fullscreen ad
/// shows no more often than once an interval, timed from ResetTimer.
/// </summary>
public class ManagerGoogle : MonoBehaviour {

	public static ManagerGoogle Instance;
	public float interval = 60f;
	float timeLastShow;

	void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		AdmobManager.Instance.Init (true);
	}

	public void ResetTimer ()
	{
		timeLastShow = Time.time;
	}

	public void ShowSmallBanner ()
	{
		AdmobManager.Instance.ShowBanner ();
	}

	public void HideSmallBanner ()
	{
		AdmobManager.Instance.HideBanner ();
	}

	public void ShowFullscreenBanner ()
	{
		if (Time.time - timeLastShow >= interval) {
			AdmobManager.Instance.ShowInterstitial ();
			ResetTimer ();
		}
	}

	public void LoadInterstitialAd ()
	{
		AdmobManager.Instance.LoadInterstitial ();
	}
}
