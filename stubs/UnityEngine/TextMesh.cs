// Stand-in for the Unity engine: 3D text drawn by the object's MeshRenderer.
namespace UnityEngine
{
    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text;
        public Font font;
        public int fontSize;
        public Color color = Color.white;
        public TextAnchor anchor;
    }
}
