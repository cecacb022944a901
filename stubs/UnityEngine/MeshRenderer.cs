// Stand-in for the Unity engine: draws an object's mesh.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
