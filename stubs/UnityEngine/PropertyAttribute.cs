// Stand-in for the Unity engine: the base of the inspector's field attributes.
using System;

namespace UnityEngine
{
    public class PropertyAttribute : Attribute
    {
    }
}
