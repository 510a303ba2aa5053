/*
 * Shows a sticker count in a UI text and can pop the counter in.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CountStickers : MonoBehaviour
{
    //Public объявление
    public Text textCount;

    //Private объявление
    private int count;

    //------------------------------------------------------------------------------------------------------------------------
    //Измение колличества наклеек
    public void PrintCount(int value)
    {
        // Keeps the value in count as well as showing it.
        textCount.text = value.ToString();
        count = value;
    }

    //------------------------------------------------------------------------------------------------------------------------
    //Показ колличества наклеек
    public void ShowCountSticker(bool first)
    {
        // Activates the counter; only when first is false does it grow from zero to full size over
        // 0.5 s with a bounce.
        gameObject.SetActive(true);
        if (!first)
        {
            gameObject.transform.localScale = Vector2.zero;
            gameObject.transform.DOScale(Vector2.one, 0.5f).SetEase(Ease.InBounce);
        }

    }

}
