/*
 * Plays and stops one named clip on the attached Animation component, and lets other code request
 * a stop by setting a flag that is checked every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AnimationsPeppaMosaic : MonoBehaviour {
	public AnimationClip animationPeppa;
	public bool radioAnimation;
	public bool RadioAnimation
	{
		get { return radioAnimation; }
		set { radioAnimation = value; }
	}
	public void PlayAnimation()
	{
		GetComponent<Animation> ().Play (animationPeppa.name);
	}
	public void StopAnimations()
	{
		GetComponent<Animation> ().Stop (animationPeppa.name);
	}
	void Update ()
	{
		// The flag is a one-shot stop request: it is cleared right after the stop, so each time it
		// is set causes exactly one stop.
		if (radioAnimation) {


			GetComponent<Animation> ().Stop (animationPeppa.name);
			print ("pok");
			radioAnimation = !radioAnimation;
		}
	}
}
