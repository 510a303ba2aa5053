// Stand-in for the DOTween tweening library (DG.Tweening, not available here): the hidden
// component that drives every tween from the frame loop.

using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Sits on the hidden "[DOTween]" GameObject; each frame it advances every tween by
    /// Time.deltaTime.
    /// </summary>
    internal class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.AdvanceAll(Time.deltaTime);
        }
    }
}
