// Stand-in for the Unity engine: hides a field in the inspector (nothing here to hide).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspectorAttribute : Attribute
    {
    }
}
