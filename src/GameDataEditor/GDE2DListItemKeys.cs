/*
 * Holds string constants that name two-dimensional list item keys.
 */
using UnityEngine;

namespace GameDataEditor
{
    public class GDE2DListItemKeys
    {
        public static string TwoDList_DevItem = "DevItem";
        public static string TwoDListCustom_custom = "custom";
    }
}
