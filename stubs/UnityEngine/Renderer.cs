// Stand-in for the Unity engine: the base of the components that draw an object.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material sharedMaterial;
    }
}
