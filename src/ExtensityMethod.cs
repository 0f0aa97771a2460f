using System.Collections.Generic;
using UnityEngine;

namespace ExtensityMethodLibrary
{
    /// <summary>
    /// Small helpers shared by the tools and scripts.
    /// </summary>
    public static class ExtensityMethod
    {
        /// <summary>
        /// Removes the null and destroyed items; Unity's == makes a destroyed object equal null.
        /// </summary>
        public static void ClearNullItem<T>(ref List<T> list) where T : Object
        {
            list.RemoveAll(item => item == null);
        }

        public static void DestroyObject(this GameObject go)
        {
            Object.Destroy(go);
        }

        public static bool IsInLayerMask(this GameObject go, LayerMask mask)
        {
            return (mask.value & (1 << go.layer)) != 0;
        }
    }
}
