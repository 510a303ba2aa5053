// Stand-in for the DOTween tweening library (DG.Tweening, not available here): the callback type.

namespace DG.Tweening
{
    /// <summary>
    /// A callback without arguments, as OnComplete and DOVirtual.DelayedCall take.
    /// </summary>
    public delegate void TweenCallback();
}
