// Stand-in for the Unity engine: a mesh asset (no geometry is kept).
namespace UnityEngine
{
    public class Mesh : Object
    {
    }
}
