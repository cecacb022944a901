// Stand-in for the Unity engine: a font asset with the material its text draws with.
namespace UnityEngine
{
    public class Font : Object
    {
        public Material material;

        public Font(string name)
        {
            this.name = name;
            material = new Material { name = name };
        }
    }
}
