// Stand-in for the DOTween tweening library (DG.Tweening, not available here): the tween base.

using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// A running animation. It waits its delay, then reads its start value and moves towards its
    /// end value over its duration; when finished it sets the exact end value and calls
    /// OnComplete. The frame loop advances it through the hidden "[DOTween]" object.
    /// </summary>
    public abstract class Tween
    {
        internal float delay;
        internal float duration;
        internal Ease ease = Ease.Linear;
        internal TweenCallback onComplete;

        // The object animated (a Transform or a SpriteRenderer); null for a plain timer. When it
        // is destroyed the tween is dropped without completing.
        internal Component target;

        internal bool killed;

        // Float sums of 1/60 drift a little; this keeps a 0.5 s tween to exactly 30 frames.
        private const float Slack = 1e-4f;

        private float waited;
        private float elapsed;
        private bool started;

        internal Tween()
        {
        }

        /// <summary>Reads the start value; called once, when the delay has passed.</summary>
        internal abstract void Begin();

        /// <summary>Sets the value for an eased share of the way (may leave 0..1 for Back curves).</summary>
        internal abstract void Apply(float easedShare);

        /// <summary>Sets the exact end value.</summary>
        internal abstract void End();

        internal bool TargetLost()
        {
            if (ReferenceEquals(target, null))
            {
                return false;
            }
            return !target || !target.gameObject;
        }

        /// <summary>
        /// Advances the tween by dt seconds. Returns when the tween is finished or killed.
        /// </summary>
        internal void Advance(float dt)
        {
            if (killed)
            {
                return;
            }
            if (TargetLost())
            {
                killed = true;
                return;
            }

            if (!started)
            {
                waited += dt;
                if (waited + Slack < delay)
                {
                    return;
                }
                started = true;
                // The time past the delay goes to the tween; a float crumb of it counts as none.
                elapsed = waited - delay > Slack ? waited - delay : 0f;
                Begin();
            }
            else
            {
                elapsed += dt;
            }

            if (elapsed + Slack >= duration)
            {
                End();
                killed = true;
                if (onComplete != null)
                {
                    onComplete();
                }
                return;
            }

            Apply(EaseCurves.Evaluate(ease, elapsed / duration));
        }
    }
}
