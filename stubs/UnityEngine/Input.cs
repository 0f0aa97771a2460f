// Stand-in for Unity's Input (keys pressed by the host) and the KeyCode enum.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        internal static void Press(KeyCode key) { queued.Add(key); }
        // Keys pressed by the host are down during the next frame.
        internal static void BeginFrame()
        {
            down.Clear(); down.UnionWith(queued); queued.Clear();
        }
        internal static void Reset() { queued.Clear(); down.Clear(); }
    }

    public enum KeyCode { Escape = 27 }
}
