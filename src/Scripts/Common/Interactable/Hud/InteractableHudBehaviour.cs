/*
 * Shows a floating TextMeshPro prompt while the player is within range, using settings and fade
 * coroutines from an InteractableHudData asset. Start spawns the text as a child at alpha 0. Each
 * Update fades it in and orients it while the player is near and Trigger has not been called, and
 * fades it out otherwise.
 */
using Scripts.Common.Triggerables;
using TMPro;
using UnityEngine;

namespace Scripts.Common.Interactable.Hud
{
    public class InteractableHudBehaviour : Triggerable
    {
        [SerializeField] 
        private InteractableHudData hudData;

        [SerializeField]
        [Tooltip("When enabled, values from hudData will be refreshed")]
        private bool debugMode;

        private TextMeshPro textMesh;
        private Transform cameraTransform;
        private Transform playerTransform;
        
        private Coroutine fadeInCoroutine;
        private Coroutine fadeOutCoroutine;

        private bool hasBeenInteractedWith;

        private void Start()
        {
            playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
            cameraTransform = Camera.main.transform;
            
            // The text is parented to this object at the configured offset with no rotation, so
            // later local rotations are relative to this object.
            textMesh = Instantiate(hudData.textMeshProPrefab, this.transform.position + hudData.positionOffset,
                Quaternion.Euler(Vector3.zero), this.transform);
            textMesh.SetText(hudData.text);
            textMesh.alpha = 0;

            hasBeenInteractedWith = false;
            
            ChangeTextMeshValues();
        }

        private void Update()
        {
            // Activate and Deactivate are called every frame, but each starts a coroutine only on
            // a change of state, because a handle stays set until the opposite call clears it.
            if (IsPlayerInRange() && !hasBeenInteractedWith)
            {
                Activate();
                RotateText();
            }
            else
            {
                Deactivate();
            }

            if (debugMode)
            {
                // In debug mode the asset's values are reapplied every frame, so edits show while
                // playing.
                ChangeTextMeshValues();
            }
        }

        private void Activate()
        {
            if (fadeInCoroutine == null)
            {
                if (fadeOutCoroutine != null)
                {
                    StopCoroutine(fadeOutCoroutine);
                }

                fadeOutCoroutine = null;
                fadeInCoroutine = StartCoroutine(hudData.Activate(textMesh));
            }
        }

        private void Deactivate()
        {
            if (fadeOutCoroutine == null)
            {
                if (fadeInCoroutine != null)
                {
                    StopCoroutine(fadeInCoroutine);
                }

                fadeInCoroutine = null;
                fadeOutCoroutine = StartCoroutine(hudData.Deactivate(textMesh));
            }
        }

        private void RotateText()
        {
            if (hudData.alwaysRotateTowardsCamera)
            {
                RotateTowardsCamera();
            }
            else
            {
                Vector3 vecToCamera = (cameraTransform.position - this.transform.position).normalized;
                // A positive dot product means the camera is in front of this object; from behind,
                // the text is turned a further 180 degrees about Y.
                if (Vector3.Dot(vecToCamera, this.transform.forward) > 0)
                {
                    textMesh.transform.localEulerAngles = hudData.rotationOffset;
                }
                else
                {
                    textMesh.transform.localEulerAngles = hudData.rotationOffset + new Vector3(0,180,0);
                }
            }
        }

        private void ChangeTextMeshValues()
        {
            textMesh.transform.position = this.transform.position + hudData.positionOffset;

            textMesh.fontSize = hudData.fontSize;
            textMesh.SetText(hudData.text);
            textMesh.enableAutoSizing = hudData.autoSizeFont;

            // The size is applied only when both width and height are above 0; otherwise the
            // prefab's size stays.
            if (hudData.textWindowWidth > 0 && hudData.textWindowHeight > 0)
            {
                textMesh.GetComponent<RectTransform>().sizeDelta =
                    new Vector2(hudData.textWindowWidth, hudData.textWindowHeight);
            }

            textMesh.autoSizeTextContainer = hudData.autoSizeTextWindow;
        }

        private bool IsPlayerInRange()
        {
            // The range is inclusive: with minDistanceFromPlayer 3, a player exactly 3 units away
            // counts as in range.
            return Vector3.Distance(this.transform.position, playerTransform.position) <=
                   hudData.minDistanceFromPlayer;
        }

        private void RotateTowardsCamera()
        {
            Vector3 cameraPos = cameraTransform.position;
            Vector3 toCamera = cameraPos - textMesh.transform.position;
            // Flattening the vector keeps the text upright, turning it only about the vertical
            // axis.
            toCamera.y = 0;
            Quaternion targetRotation = Quaternion.LookRotation(-toCamera, Vector3.up);

            textMesh.transform.rotation = targetRotation;
        }

        public override void Trigger()
        {
            // Once this is set, Update always takes the Deactivate branch, so the prompt fades out
            // and never returns.
            hasBeenInteractedWith = true;
        }
    }
}
