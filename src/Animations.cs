/*
 * Plays clips on this object's Animation component by clip name; the "No" and finish variants
 * first stop the main clip, then start their own clip.
 */
using UnityEngine;

public class Animations : MonoBehaviour {

	public AnimationClip animationPeppa;
	public AnimationClip animationPeppaNo;
	public AnimationClip animationPeppa2;

	public void PlayAnimation()
	{
		GetComponent<Animation>().Play(animationPeppa.name);
	}

	public void PlayAnimationNo()
	{
		GetComponent<Animation>().Stop(animationPeppa.name);
		GetComponent<Animation>().Play(animationPeppaNo.name);
	}

	public void PlayAnimationFinish()
	{
		GetComponent<Animation>().Stop(animationPeppa.name);
		GetComponent<Animation>().Play(animationPeppa2.name);
	}
}
