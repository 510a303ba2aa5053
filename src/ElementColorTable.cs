/*
 * A swatch in the color panel: a tap makes its color and number the active ones, tints the pen and
 * resets the idle timer; CreateColorPanel fills in its color and number each round.
 */
using UnityEngine;

public class ElementColorTable : InputBase {

	public int numberColor;
	public Color32 color32pn;

	public Color32 Color32pn
	{
		get
		{
			return color32pn;
		}
		set
		{
			color32pn = value;
		}
	}

	public int NumberColor
	{
		get
		{
			return numberColor;
		}
		set
		{
			numberColor = value;
		}
	}

	public override bool OnTouchDown (Vector2 point)
	{
		 
	    Coloring.Instance.TimeActive = Mathf.FloorToInt(Time.time);
        AudioController.PlaySound(Coloring.Instance.click1.clip, Vector3.zero);
		Coloring.Instance.ColorActive = color32pn;
		Coloring.Instance.NumberAciveColor = numberColor;
		Coloring.Instance.ChangeColorPen(color32pn);
		return true;
	}

	public override bool OnTouchUp (Vector2 point)
	{
		return true;
	}
}
