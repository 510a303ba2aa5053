/*
 * Main-menu controller. Init shows the saved coin count, starts looping music and initializes the
 * sound and music toggle buttons. Awake publishes the instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using DG.Tweening;

public class MenuController : BaseController
{
	public static MenuController Instance;
	public override void Init ()
	{
		textCoins.text = MoneyController.Instance.Cash.ToString ();
		AudioController.PlayMusic (music, music.clip, true);
		sounds_btn.Init ();
		music_btn.Init ();
	}
	public ButtonController sounds_btn;
	public ButtonController music_btn;
	public Text textCoins;
	public AudioSource music;
	public AudioSource bull;
	void Awake ()
	{
		Instance = this;
	}
}
