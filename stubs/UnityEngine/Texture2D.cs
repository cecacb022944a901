// Stand-in for the Unity engine: a texture whose pixels are kept in memory.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        private readonly Color[] pixels;

        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color GetPixel(int x, int y) => pixels[y * width + x];

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

        // Nothing is uploaded anywhere, so the pixels set are already in use.
        public void Apply() { }
    }
}
