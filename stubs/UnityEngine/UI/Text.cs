// Stand-in for the Unity engine: a UI text.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text;
    }
}
