// Stand-in for the Unity engine: the base of the UI elements that draw with a colour.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        private float fadeFrom, fadeTo, fadeDuration, fadeTime = -1f;
        private bool fadeUnscaled;

        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>();

        // Fades the canvas renderer's alpha (not `color`) to `alpha` over `duration` seconds.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = canvasRenderer.GetAlpha();
            fadeTo = alpha;
            fadeDuration = duration;
            fadeUnscaled = ignoreTimeScale;
            fadeTime = 0f;
        }

        internal override void EngineUpdate()
        {
            if (fadeTime < 0f) return;
            fadeTime += fadeUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = fadeDuration > 0f ? Mathf.Clamp01(fadeTime / fadeDuration) : 1f;
            canvasRenderer.SetAlpha(Mathf.Lerp(fadeFrom, fadeTo, t));
            if (t >= 1f) fadeTime = -1f;
        }
    }
}
