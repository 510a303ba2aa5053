// Stand-in for the DOTween tweening library (DG.Tweening, not available here): tween settings.

namespace DG.Tweening
{
    /// <summary>
    /// Chainable settings; each returns the same tween, so they can come in any order.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>
        /// Waits delay seconds before starting; the start value is read when the wait is over.
        /// </summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>
        /// Called once the tween has set its exact end value. A killed tween never calls it.
        /// </summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
