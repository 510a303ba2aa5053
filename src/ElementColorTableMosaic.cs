using UnityEngine;

/// <summary>
/// Mosaic palette button: picking it sets the brush colour and its number.
/// </summary>
public class ElementColorTableMosaic : InputBase {

	public int numberColor;
	public Color32 color32pn;

	public Color32 Color32pn
	{
		get { return color32pn; }
		set { color32pn = value; }
	}

	public int NumberColor
	{
		get { return numberColor; }
		set { numberColor = value; }
	}

	public override bool OnTouchDown (Vector2 point)
	{
		Mosaic.Instance.ColorTemp = color32pn;
		Mosaic.Instance.ColorNumTemp = numberColor;
		return true;
	}

	public override bool OnTouchUp (Vector2 point)
	{
		return true;
	}
}
