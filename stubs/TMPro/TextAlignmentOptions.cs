// Stand-in for TextMesh Pro: how text lines up in its box.
namespace TMPro
{
    public enum TextAlignmentOptions { TopLeft, Center }
}
