// Stand-in for the DOTween tweening library (DG.Tweening, not available here): timers.

namespace DG.Tweening
{
    public static class DOVirtual
    {
        /// <summary>
        /// Calls callback once, after delay seconds of frames. There is no time scale here, so
        /// ignoreTimeScale changes nothing.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Tweener timer = new Tweener(null, null, null);
            timer.delay = delay;
            timer.duration = 0f;
            timer.onComplete = callback;
            return DOTween.Add(timer);
        }
    }
}
