// Stand-in for the DOTween tweening library (DG.Tweening, not available here): the tween list
// and KillAll.

using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Keeps the running tweens and the hidden "[DOTween]" object whose component advances them.
    /// </summary>
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static GameObject runnerObject;
        private static DOTweenComponent runner;

        /// <summary>
        /// Stops every tween where it is, without setting end values or calling OnComplete
        /// (complete is accepted and ignored). Returns how many tweens were stopped.
        /// </summary>
        public static int KillAll(bool complete = false)
        {
            int count = 0;
            foreach (Tween tween in tweens)
            {
                if (!tween.killed)
                {
                    tween.killed = true;
                    count++;
                }
            }
            tweens.Clear();
            return count;
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            EnsureRunner();
            tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// Makes the hidden runner object if there is none yet or the last one was destroyed (as
        /// a reset of the scene does); the tweens of a destroyed runner go with it.
        /// </summary>
        private static void EnsureRunner()
        {
            if (runnerObject && runner)
            {
                return;
            }
            if (!ReferenceEquals(runnerObject, null))
            {
                KillAll();
            }
            runnerObject = new GameObject("[DOTween]");
            Object.DontDestroyOnLoad(runnerObject);
            runner = runnerObject.AddComponent<DOTweenComponent>();
        }

        /// <summary>
        /// One frame: advances a snapshot of the tweens, so callbacks may start or kill tweens;
        /// a tween started meanwhile first moves on the next frame.
        /// </summary>
        internal static void AdvanceAll(float dt)
        {
            Tween[] snapshot = tweens.ToArray();
            try
            {
                foreach (Tween tween in snapshot)
                {
                    tween.Advance(dt);
                }
            }
            finally
            {
                tweens.RemoveAll(t => t.killed);
            }
        }
    }
}
