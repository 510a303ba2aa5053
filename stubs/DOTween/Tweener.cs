// Stand-in for the DOTween tweening library (DG.Tweening, not available here): a value tween.

using System;

namespace DG.Tweening
{
    /// <summary>
    /// A tween of one value, built by the shortcut extensions (DOMove, DOScale, DOColor, ...) and
    /// by DOVirtual.DelayedCall (a timer with nothing to set).
    /// </summary>
    public class Tweener : Tween
    {
        private readonly Action begin;
        private readonly Action<float> apply;
        private readonly Action end;

        internal Tweener(Action begin, Action<float> apply, Action end)
        {
            this.begin = begin;
            this.apply = apply;
            this.end = end;
        }

        internal override void Begin()
        {
            if (begin != null)
            {
                begin();
            }
        }

        internal override void Apply(float easedShare)
        {
            if (apply != null)
            {
                apply(easedShare);
            }
        }

        internal override void End()
        {
            if (end != null)
            {
                end();
            }
        }
    }
}
