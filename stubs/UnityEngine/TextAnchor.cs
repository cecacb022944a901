// Stand-in for the Unity engine: where text sits against its position.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, MiddleCenter }
}
