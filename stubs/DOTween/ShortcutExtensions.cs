// Stand-in for the DOTween tweening library (DG.Tweening, not available here): the tween
// shortcuts on Transform and SpriteRenderer.

using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Moves the world position to end. With snapping the values are rounded to whole units.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 end, float duration, bool snapping = false)
        {
            Vector3 from = new Vector3(0f, 0f, 0f);
            Vector3 to = snapping ? Snap(end) : end;
            return Make(target, duration,
                () => from = target.position,
                share => target.position = Step(from, to, share, snapping),
                () => target.position = to);
        }

        /// <summary>
        /// Moves the local position (relative to the parent) to end.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 end, float duration, bool snapping = false)
        {
            Vector3 from = new Vector3(0f, 0f, 0f);
            Vector3 to = snapping ? Snap(end) : end;
            return Make(target, duration,
                () => from = target.localPosition,
                share => target.localPosition = Step(from, to, share, snapping),
                () => target.localPosition = to);
        }

        /// <summary>
        /// Scales the local scale to end.
        /// </summary>
        public static Tweener DOScale(this Transform target, Vector3 end, float duration)
        {
            Vector3 from = new Vector3(0f, 0f, 0f);
            return Make(target, duration,
                () => from = target.localScale,
                share => target.localScale = Step(from, end, share, false),
                () => target.localScale = end);
        }

        /// <summary>
        /// Turns the local Euler angles to end. Fast takes the shortest way on each axis;
        /// FastBeyond360 turns by the full difference end - start. The end angles are set as
        /// given.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = new Vector3(0f, 0f, 0f);
            Vector3 turn = new Vector3(0f, 0f, 0f);
            return Make(target, duration,
                () =>
                {
                    from = target.localEulerAngles;
                    if (mode == RotateMode.Fast)
                    {
                        turn = new Vector3(Shortest(from.x, end.x), Shortest(from.y, end.y), Shortest(from.z, end.z));
                    }
                    else
                    {
                        turn = new Vector3(end.x - from.x, end.y - from.y, end.z - from.z);
                    }
                },
                share => target.localEulerAngles = new Vector3(
                    from.x + turn.x * share, from.y + turn.y * share, from.z + turn.z * share),
                () => target.localEulerAngles = end);
        }

        /// <summary>
        /// Fades the sprite's colour (all four channels) to end.
        /// </summary>
        public static Tweener DOColor(this SpriteRenderer target, Color end, float duration)
        {
            Color from = end;
            return Make(target, duration,
                () => from = target.color,
                share => target.color = new Color(
                    from.r + (end.r - from.r) * share,
                    from.g + (end.g - from.g) * share,
                    from.b + (end.b - from.b) * share,
                    from.a + (end.a - from.a) * share),
                () => target.color = end);
        }

        private static Tweener Make(Component target, float duration, Action begin, Action<float> apply, Action end)
        {
            Tweener tween = new Tweener(begin, apply, end);
            tween.target = target;
            tween.duration = duration;
            return DOTween.Add(tween);
        }

        private static Vector3 Step(Vector3 from, Vector3 to, float share, bool snapping)
        {
            Vector3 v = new Vector3(
                from.x + (to.x - from.x) * share,
                from.y + (to.y - from.y) * share,
                from.z + (to.z - from.z) * share);
            return snapping ? Snap(v) : v;
        }

        private static Vector3 Snap(Vector3 v)
        {
            return new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
        }

        // The signed turn from 'from' to 'to' of at most 180 degrees either way.
        private static float Shortest(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d <= -180f)
            {
                d += 360f;
            }
            return d;
        }
    }
}
