// Stand-in for the Unity engine: draws a UI element; keeps the alpha that CrossFadeAlpha fades.
namespace UnityEngine
{
    public class CanvasRenderer : Component
    {
        private float alpha = 1f;

        public float GetAlpha() => alpha;

        public void SetAlpha(float alpha) => this.alpha = alpha;
    }
}
