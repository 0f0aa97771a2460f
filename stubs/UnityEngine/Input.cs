// Stand-in for Unity's Input (keys pressed by the host) and the KeyCode enum.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        internal static void Press(KeyCode key) { queued.Add(key); }
        // Keys pressed by the host are down during the next frame and up in the frame after.
        internal static void BeginFrame()
        {
            up.Clear(); up.UnionWith(down);
            down.Clear(); down.UnionWith(queued); queued.Clear();
        }
        internal static void Reset() { queued.Clear(); down.Clear(); up.Clear(); }
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }
}
