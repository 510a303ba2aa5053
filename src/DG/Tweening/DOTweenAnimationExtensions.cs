using UnityEngine;
using System;

namespace DG.Tweening
{
    #pragma warning disable 1591
    public static class DOTweenAnimationExtensions
    {
        #region Internal extensions

        /// <summary>
        /// Returns TRUE if the given type is the same as tBase (usually an inherited class) or a subclass of it.
        /// </summary>
        public static bool IsSameOrSubclassOf(this Type t, Type tBase)
        {
        // The equality check is needed because IsSubclassOf returns false for the type itself.
        return t.IsSubclassOf(tBase) || t == tBase;
        }

        #endregion
    }
}
