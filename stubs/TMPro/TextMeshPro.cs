// Stand-in for TextMesh Pro: a 3D text in a resizable box.
using UnityEngine;

namespace TMPro
{
    [RequireComponent(typeof(RectTransform))]
    public class TextMeshPro : MonoBehaviour
    {
        public string text;
        public float fontSize = 36f;
        public Color color = Color.white;
        public TextAlignmentOptions alignment;
        public bool enableAutoSizing;
        public bool autoSizeTextContainer;

        public float alpha { get => color.a; set => color.a = value; }

        public void SetText(string text) => this.text = text;
    }
}
