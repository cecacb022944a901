// Stand-in for the Unity engine: the size of a UI or text box, kept beside the object's Transform.
namespace UnityEngine
{
    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }
}
