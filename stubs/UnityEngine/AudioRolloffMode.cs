// Stand-in for the Unity engine: how a 3D sound fades with distance.
namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear }
}
