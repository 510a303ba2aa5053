/*
 * Handles touches on one numbered dot of the Contours level, checking each drag against the shared
 * state in Contours.Instance. A touch down picks the starting dot if none is active yet. A drag
 * onto a dot closes the shape when it returns to the first dot from the last one, or advances the
 * trace when the dot is the next number, wrapping from the last number to 0. It can also reverse
 * the direction through Takeover when the first move goes to the previous dot. Every dot the trace
 * reaches gets its order label.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// Скрипт точки.
/// </summary>
public class Point : InputBase
{
    /// <summary>
    /// Index in Contours.points; Takeover renumbers it when the direction flips.
    /// </summary>
    private int number;
    private GameObject textNumber;

    //-------------------------------------------------------------------------------------
    //Получить set объявление
    public int Number
    {
        get { return number; }
        set { number = value; }
    }
    public void SetTextNumber(GameObject ob)
    {
        textNumber = ob;
        textNumber.GetComponent<TextMesh>().text = "0";
        textNumber.SetActive(false);
    }
    //Активация номера
    private void ActiveNumberText()
    {
        // Shows the shared counter and advances it, so labels read 1, 2, 3 in the order the dots
        // were reached.
        textNumber.GetComponent<TextMesh>().text = Contours.Instance.NumberText.ToString();
        Contours.Instance.NumberText++;
        textNumber.SetActive(true);
    }
    //-------------------------------------------------------------------------------------
    ///Клик на точку
    public override bool OnTouchDown(Vector2 point)
    {
        Contours.Instance.Start = true;
        Contours.Instance.ActiveTouch = true;
        // Only a touch made while no point is active picks the start; last is the point before it,
        // wrapping, so with 5 points and a start at 0, last is 4.
        if (Contours.Instance.ActiveNumber == -1)
        {
            Contours.Instance.FirstPointNumber = number;

            Contours.Instance.LastPointNumber = number - 1;
            if (Contours.Instance.LastPointNumber == -1)
            {
                Contours.Instance.LastPointNumber = Contours.Instance.CountPoint - 1;
            }
            Contours.Instance.ActiveNumber = number;
            ActiveNumberText();
        }
        return true;
    }

    ///Отклик с точки
    public override bool OnTouchUp(Vector2 point)
    {
        Contours.Instance.ActiveTouch = false;
        return true;
    }

    ///При движении
    public override bool OnTouchMove(Vector2 point)
    {
        // Ignores drags until some point has been touched down.
        if (!Contours.Instance.Start)
        {
            return false;
        }
        Contours.Instance.ActiveTouch = true;
        // Closing is checked first: with 5 points and a start at 2, the trace 2, 3, 4, 0, 1 ends
        // by dragging back onto 2.
        if(number == Contours.Instance.FirstPointNumber && Contours.Instance.ActiveNumber == Contours.Instance.LastPointNumber)
        {
            Contours.Instance.Finish = true;
            Contours.Instance.CentrPositionsLine(number);
            return true;
        }
        else if(Contours.Instance.ActiveNumber == Contours.Instance.CountPoint-1 && number==0)
        {
            Contours.Instance.CentrPositionsLine(0);
            Contours.Instance.ActiveNumber = 0;
            ActiveNumberText();
            return true;
        }
        else if (Contours.Instance.ActiveNumber == number - 1)
        {
            Contours.Instance.CentrPositionsLine(number);
            Contours.Instance.ActiveNumber = number;
            ActiveNumberText();
            return true;
        }
        else if(Contours.Instance.ActiveNumber == Contours.Instance.FirstPointNumber)
        {
            // Reversal is allowed only while the first point is still the active one; Takeover
            // renumbers this point, so number below already holds its new value.
            if (Contours.Instance.FirstPointNumber - 1 == number && Contours.Instance.FirstPointNumber != 0)
            {
                Contours.Instance.Direction = true;
                Contours.Instance.Takeover();
                Contours.Instance.ActiveNumber = number;
                ActiveNumberText();
                Contours.Instance.CentrPositionsLine(number);
                return true;
            }
            else if(Contours.Instance.FirstPointNumber == 0 && number == Contours.Instance.CountPoint-1)
            {
                Contours.Instance.Direction = true;
                Contours.Instance.Takeover();
                Contours.Instance.ActiveNumber = 0;
                ActiveNumberText();
                Contours.Instance.CentrPositionsLine(number);
                return true;
            }
        }
        return false;
    }

}
