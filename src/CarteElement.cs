/*
 * A card that flips face up on a tap and reports to Carte for the pair check. A tap first asks
 * Carte.CountActiveCard for one of the two allowed flips. Radio marks the card as in play from the
 * tap until it is face down again. Active is set only when the flip ends, and it is what
 * CheckCarte looks for.
 */
using UnityEngine;
using DG.Tweening;

public class CarteElement : InputBase {

	public GameObject rubashka;
    public SpriteRenderer image;
    /// <summary>
    /// Index of this card in Carte's card array, set when dealt.
    /// </summary>
    int number;
    /// <summary>
    /// Pair index; the two cards of a pair share it.
    /// </summary>
    int indecator;
    public bool active;
    public int numberActive;
    bool radio;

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

    public int NumberActive
    {
        set
        {
            numberActive = value;
        }
        get
        {
            return numberActive;
        }
    }

    public bool Active
    {
        set
        {
            active = value;
        }
        get
        {
            return active;
        }
    }

    public bool Radio
    {
        set
        {
            radio = value;
        }
        get
        {
            return radio;
        }
    }

    public int Indecator
    {
        set
        {
            indecator = value;
        }
        get
        {
            return indecator;
        }
    }

    /// <summary>
    /// Reads and writes the sprite of the image renderer directly.
    /// </summary>
    public Sprite Image
    {
        set
        {
            image.sprite = value;
        }
        get
        {
            return image.sprite;
        }
    }

    public override bool OnTouchDown(Vector2 point)
    {
        // Taps count only after the preview has ended and while no pair check runs; refused taps
        // return false.
        if (Carte.Instance.Start)
        {
            if (!Carte.Instance.ActiveNextProcess)
            {
                if (!radio)
                {
                    if (!active)
                    {
                        AudioController.PlaySound(Carte.Instance.thrw.clip);
                        // The tap sound plays even when the flip is refused.
                        if (Carte.Instance.CountActiveCard())
                        {
                            // Set at once, so a second tap while it turns is not counted again.
                            radio = true;
                            transform.DOLocalRotate(new Vector3(0f, 180f, 0f), 0.5f).SetEase(Ease.InOutCubic).OnComplete(() =>
                            {
                                // Active is set only after the turn, so CheckCarte never sees a
                                // half-turned card.
                                active = true;
                                Carte.Instance.CheckCarte(indecator, number);
                            });
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // Turns an already open card back down; this is reached only while the pair
                    // check is not running. The card leaves the pair check at once and gives its
                    // flip back when it is down.
                    if (active)
                    {
                        active = false;
                        AudioController.PlaySound(Carte.Instance.thrw.clip);
                        transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.InOutCubic).OnComplete(() =>
                        {
                            radio = false;
                            Carte.Instance.countActiveCard--;
                        });
                    }
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
        return true;
    }
}
