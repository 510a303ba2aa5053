/*
 * A press-and-release button: touch down records the whole-second time in Coloring, takes input
 * focus and shows sprites[1]; touch up while focused releases focus, tells Coloring and shows
 * sprites[0], so sprites needs at least two entries.
 */
using UnityEngine;


public class ButtonHelp : InputBase
{
    public Sprite[] sprites;
    public bool radio = false;

    public override bool OnTouchDown(Vector2 point)
    {
        Coloring.Instance.TimeActive = Mathf.FloorToInt(Time.time);
        focus = true;
        InputManager.Instance.SetFocus(GetComponent<InputBase>());
        Coloring.Instance.ButtonHelpDown();

        GetComponent<SpriteRenderer>().sprite = sprites[1];
        print(focus);

        return true;
    }

    public override bool OnTouchUp(Vector2 point)
    {
        if (focus)
        {
            focus = false;
            InputManager.Instance.RemoveFocus(GetComponent<InputBase>());
            Coloring.Instance.ButtonHelpUp();

            GetComponent<SpriteRenderer>().sprite = sprites[0];
            print(focus);
            return true;
        }

        return false;
    }

    public override bool OnTouchMove(Vector2 point)
    {
        return true;
    }

    public override bool OnTouchExit(Vector2 point)
    {
        // Clears only the flag, so a later touch up returns false and leaves sprites[1] showing.
        focus = false;
        print(focus);
        return true;
    }
}
