// Stand-in for the DOTween tweening library (DG.Tweening, not available here): the standard
// easing curves, each mapping a share of time 0..1 to a share of the way (0 at 0, 1 at 1).

using System;

namespace DG.Tweening
{
    internal static class EaseCurves
    {
        // Overshoot of the Back curves.
        private const double BackOvershoot = 1.70158;

        internal static float Evaluate(Ease ease, float share)
        {
            double t = share;
            if (t <= 0)
            {
                return 0f;
            }
            if (t >= 1)
            {
                return 1f;
            }
            return (float)Curve(ease, t);
        }

        private static double Curve(Ease ease, double t)
        {
            switch (ease)
            {
                case Ease.OutSine:
                    return Math.Sin(t * Math.PI / 2);
                case Ease.InOutQuad:
                    return t < 0.5 ? 2 * t * t : 1 - Math.Pow(-2 * t + 2, 2) / 2;
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                    return 1 - Math.Pow(1 - t, 3);
                case Ease.InOutCubic:
                    return t < 0.5 ? 4 * t * t * t : 1 - Math.Pow(-2 * t + 2, 3) / 2;
                case Ease.OutQuint:
                    return 1 - Math.Pow(1 - t, 5);
                case Ease.InCirc:
                    return 1 - Math.Sqrt(1 - t * t);
                case Ease.OutCirc:
                    return Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InExpo:
                    return Math.Pow(2, 10 * t - 10);
                case Ease.InBack:
                    return (BackOvershoot + 1) * t * t * t - BackOvershoot * t * t;
                case Ease.OutBack:
                    return 1 + (BackOvershoot + 1) * Math.Pow(t - 1, 3) + BackOvershoot * Math.Pow(t - 1, 2);
                case Ease.InBounce:
                    return 1 - OutBounce(1 - t);
                case Ease.OutBounce:
                    return OutBounce(t);
                case Ease.InOutBounce:
                    return t < 0.5 ? (1 - OutBounce(1 - 2 * t)) / 2 : (1 + OutBounce(2 * t - 1)) / 2;
                // Any ease not handled above moves linearly in this stub, whereas DOTween gives
                // each named ease, such as InSine, its own curve.
                default:
                    return t;
            }
        }

        // Four falling arcs, each a parabola, the last touching 1 at t = 1.
        private static double OutBounce(double t)
        {
            const double k = 7.5625;
            const double d = 2.75;
            if (t < 1 / d)
            {
                return k * t * t;
            }
            if (t < 2 / d)
            {
                t -= 1.5 / d;
                return k * t * t + 0.75;
            }
            if (t < 2.5 / d)
            {
                t -= 2.25 / d;
                return k * t * t + 0.9375;
            }
            t -= 2.625 / d;
            return k * t * t + 0.984375;
        }
    }
}
