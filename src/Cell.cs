/*
 * A mosaic tile that takes Mosaic's selected color and color number when it is touched or dragged
 * over, then asks Mosaic whether the picture is complete and triggers Finish if it is.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Cell : InputBase {
	public int numRw;
	public int NumRw
	{
		get { return numRw; }
		set { numRw = value; }
	}
	public int numCl;
	public int NumCl
	{
		get { return numCl; }
		set { numCl = value; }
	}
	public int numberColor;
	public int NumberColor
	{
		get { return numberColor; }
		set { numberColor = value; }
	}
	public Color32 color32pn;
	public Color32 Color32pn
	{
		get { return color32pn; }
		set { color32pn = value; }
	}
	public override bool OnTouchDown(Vector2 point)
	{
		// After Mosaic reports that it has finished, tiles ignore input and report the touch as
		// unhandled.
		if (Mosaic.Instance.FinishOn) {
			return false;
		}
		// Work is done only when the tile's color differs from the selected one, so painting the
		// same color again kills no tweens and skips the finish check.
		if (GetComponent<SpriteRenderer>().color != Mosaic.Instance.ColorTemp) {
			DOTween.KillAll ();
			numberColor = Mosaic.Instance.ColorNumTemp;
			GetComponent<SpriteRenderer>().color = Mosaic.Instance.ColorTemp;
			if (Mosaic.Instance.CheckFinish ()) {
				Mosaic.Instance.Finish ();
			}

		}
		return true;
	}
	public override bool OnTouchMove(Vector2 point)
	{
		if (Mosaic.Instance.FinishOn) {
			return false;
		}
		if (GetComponent<SpriteRenderer>().color != Mosaic.Instance.ColorTemp) {
			DOTween.KillAll ();
			numberColor = Mosaic.Instance.ColorNumTemp;
			if (Mosaic.Instance.CheckFinish ()) {
				Mosaic.Instance.Finish ();
			}

		}
		GetComponent<SpriteRenderer>().color = Mosaic.Instance.ColorTemp;
		return true;
	}
}
