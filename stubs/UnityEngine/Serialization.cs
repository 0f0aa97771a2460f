// Stand-in for Unity's UnityEngine.Serialization, the namespace IWidget imports; no field uses its rename attribute.
using System;

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : Attribute { }
}
