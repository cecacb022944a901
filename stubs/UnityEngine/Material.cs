// Stand-in for the Unity engine: a material asset (no shader state is kept).
namespace UnityEngine
{
    public class Material : Object
    {
        internal Material() { }
    }
}
