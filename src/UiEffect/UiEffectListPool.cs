/*
 * Keeps one List<T> pool per element type, since each closed generic type has its own static
 * field; the pool receives an action that empties a list.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace UiEffect
{
    /// <summary>
    /// Reusable effect list pool
    /// </summary>
    public static class UiEffectListPool<T>
    {
        private static readonly UiEffectObjectPool<List<T>> s_ListPool = new UiEffectObjectPool<List<T>>(null, l => { l.Clear(); });

        public static List<T> Get()
        {
            return s_ListPool.Get();
        }

        public static void Release(List<T> toRelease)
        {
            s_ListPool.Release(toRelease);
        }
    }
}
