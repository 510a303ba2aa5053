// Stand-in for the DOTween tweening library (DG.Tweening, not available here): rotation modes.

namespace DG.Tweening
{
    /// <summary>
    /// How DOLocalRotate goes from the start angles to the end angles.
    /// </summary>
    public enum RotateMode
    {
        /// <summary>The shortest way on each axis (never more than 180 degrees).</summary>
        Fast,
        /// <summary>The full difference end - start on each axis, even beyond 360 degrees.</summary>
        FastBeyond360
    }
}
