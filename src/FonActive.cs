using UnityEngine;
/// <summary>
/// Подбивка в активное состоянии фона, для невозможности разьединение линии при касании.
/// </summary>
public class FonActive : InputBase
{
    public override bool OnTouchUp(Vector2 point)
    {
        Contours.Instance.ActiveTouch = false;
        return true;
    }

    public override bool OnTouchDown(Vector2 point)
    {
        Contours.Instance.ActiveTouch = true;
        return true;
    }
}
