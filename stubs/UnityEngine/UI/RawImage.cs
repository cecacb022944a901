// Stand-in for the Unity engine: a UI element that shows a texture.
namespace UnityEngine.UI
{
    public class RawImage : Graphic
    {
    }
}
