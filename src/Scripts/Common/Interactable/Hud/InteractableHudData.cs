/*
 * Asset holding a prompt's text, layout and timing, plus the fade coroutines that
 * InteractableHudBehaviour runs on its text. Activate fades alpha up and may schedule an automatic
 * fade-out; Deactivate waits until fading out is allowed, then fades down. The appearance state
 * lives on the asset, so every object using the same asset shares it, including onlyAppearOnce's
 * hasAppeared.
 */
using System.Collections;
using Scripts.Common.Triggerables;
using TMPro;
using UnityEngine;

namespace Scripts.Common.Interactable.Hud
{
    [CreateAssetMenu(menuName = "HUD/Interactable")]
    public class InteractableHudData : ScriptableObject, ITriggerable
    {
        [TextArea(3, 10)]
        public string text;
        
        public TextMeshPro textMeshProPrefab;

        public Vector3 positionOffset;

        public Vector3 rotationOffset;
        public bool alwaysRotateTowardsCamera;

        public bool autoSizeTextWindow;

        [Range(0,100)]
        public float textWindowWidth;

        [Range(0,100)]
        public float textWindowHeight;

        [Range(0,30)] 
        public float minDistanceFromPlayer;

        [Range(0, 10)]
        public float textFadeTime;
        
        [Range(0, 30)]
        public float autoFadeOutAfterSeconds;

        [Range(1,32)]
        public float fontSize;
        public bool autoSizeFont;

        public bool onlyAppearOnce;
        public bool hasAppeared;
        private float activatedAtTime;

        private TextMeshPro singleTextMesh;
        
        private void Awake()
        {
            hasAppeared = false;
            activatedAtTime = 0;
            singleTextMesh = null;
        }

        private void SetSingleTextMesh(TextMeshPro textMesh)
        {
            singleTextMesh = textMesh;
        }


        public IEnumerator Activate(TextMeshPro textMesh)
        {
            if (!CanAppear())
            {
                yield break;
            }
            
            hasAppeared = true;
            textMesh.enabled = true;
            activatedAtTime = Time.time;
            
            while(textMesh.alpha < 1)
            {
                // Lerp from 0 to 1 returns its clamped third argument, so each frame adds
                // deltaTime / textFadeTime: a fade time of 2 takes about 2 seconds, and a fade
                // time of 0 gives an infinite step clamped to 1, finishing in one frame.
                textMesh.alpha += Mathf.Lerp(0,1, (1/textFadeTime) * Time.deltaTime);
                yield return null;
            }

            if (autoFadeOutAfterSeconds > 0)
            {
                yield return new WaitForSeconds(autoFadeOutAfterSeconds);
                // The fade-out runs on the text's own component and is awaited here.
                yield return textMesh.StartCoroutine(Deactivate(textMesh));
            }
        }

        public IEnumerator Deactivate(TextMeshPro textMesh)
        {
            // With onlyAppearOnce, the fade-out waits until autoFadeOutAfterSeconds have passed
            // since activation: activated at 10 s with 5, it starts at 15 s.
            while (!CanDisappear())
            {
                yield return null;
            }
            
            while(textMesh.alpha > 0)
            {
                textMesh.alpha -= Mathf.Lerp(0,1, (1/textFadeTime) * Time.deltaTime);
                yield return null;
            }
        }

        private bool CanAppear()
        {
            return !onlyAppearOnce || (onlyAppearOnce && !hasAppeared);
        }

        private bool CanDisappear()
        {
            return !onlyAppearOnce || (onlyAppearOnce && (activatedAtTime + autoFadeOutAfterSeconds) <= Time.time);
        }

        public void Trigger()
        {
            // Nothing happens until a single text mesh has been set; IsValid reports the same
            // check.
            if (singleTextMesh != null)
            {
                if (autoFadeOutAfterSeconds == 0)
                {
                    Debug.Log("It is recommended to set a autoFadeOutAfterSeconds value when triggering a single TextMeshPro object: " + singleTextMesh.transform.parent.name);
                }
                singleTextMesh.StartCoroutine(Activate(singleTextMesh));
            }
        }

        public bool IsValid()
        {
            return singleTextMesh != null;
        }
    }
}
