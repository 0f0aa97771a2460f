// Stand-in for CnControls' CnInputManager: the registry of virtual axes, read by name.
using System.Collections.Generic;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly List<VirtualAxis> axes = new List<VirtualAxis>();

        // A host reset drops the whole world without disabling it, so the axes go with it.
        static CnInputManager() { UnityEngine.EngineHost.Resetting += () => axes.Clear(); }

        public static void RegisterVirtualAxis(VirtualAxis axis)
        {
            if (!axes.Contains(axis)) axes.Add(axis);
        }

        public static void UnregisterVirtualAxis(VirtualAxis axis)
        {
            axes.Remove(axis);
        }

        // Of the registered axes with this name, the one pushed furthest wins.
        public static float GetAxis(string name)
        {
            float value = 0;
            foreach (VirtualAxis axis in axes)
            {
                if (axis.Name == name && System.Math.Abs(axis.Value) > System.Math.Abs(value)) value = axis.Value;
            }
            return value;
        }
    }
}
