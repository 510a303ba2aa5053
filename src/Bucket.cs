/*
 * A tappable paint bucket that holds a color and a number, and hands both to
 * ColorMixing.ClickToBucket along with its position when tapped.
 */
using UnityEngine;

public class Bucket : InputBase {

	int number;
	Color32 color;

	public Color32 Color
	{
		set
		{
			color = value;
		}
		get
		{
			return color;
		}
	}

	public int Number
	{
		set
		{
			number = value;
		}
		get
		{
			return number;
		}
	}

	public override bool OnTouchDown (Vector2 point)
	{
		// Acts only while all three ColorMixing flags are clear; setting two of them first blocks
		// further bucket taps while they stay set, and refused taps return false.
		if (!ColorMixing.Instance.RadioBuckets && !ColorMixing.Instance.RadioProcess && !ColorMixing.Instance.RadioAnimations) 
		{
			ColorMixing.Instance.RadioBuckets = true;
			ColorMixing.Instance.RadioAnimations = true;
			ColorMixing.Instance.ClickToBucket(color, number, transform.position);
        }
        else
        {
            return false;
        }

        return true;
	}
}
