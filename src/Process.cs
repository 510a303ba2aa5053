using UnityEngine;
using DG.Tweening;

/// <summary>
/// The won round of ColorMixing: effects, finish sound and animation, coins, then the next level
/// once the effects have played.
/// </summary>
public class Process : MonoBehaviour {

	public void Init ()
	{
		ColorMixing game = ColorMixing.Instance;
		game.Efects ();
		AudioController.StopMusic (game.music);
		AudioController.PlaySound (game.finishSound2.clip);
		game.peppaAnimationsObject.GetComponent<Animations> ().PlayAnimationFinish ();
		MoneyController.Instance.AddCash (game.wallet, game.coin);
		game.level++;
		if (game.level > 9) {
			game.level = 0;
		}
		DOVirtual.DelayedCall (3f, () => {
			GameManager.Instance.LayoutTransition (GameManager.Scenes.ColorMixing);
		}, true);
	}
}
