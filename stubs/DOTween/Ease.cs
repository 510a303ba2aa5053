// Stand-in for the DOTween tweening library (DG.Tweening, not available here): easing types.

namespace DG.Tweening
{
    /// <summary>
    /// The easing curves the game names, plus Linear (the default here).
    /// </summary>
    public enum Ease
    {
        Linear,
        OutSine,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        OutQuint,
        InCirc,
        OutCirc,
        InExpo,
        InBack,
        OutBack,
        InBounce,
        OutBounce,
        InOutBounce
    }
}
