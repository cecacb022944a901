/*
 * Runs a third-person orbit camera around a head point found under the object tagged "Player".
 * Update turns mouse axes from the shared input manager into clamped yaw, pitch and zoom values.
 * FixedUpdate turns those values into the main camera's position and look direction. A helper
 * object kept at the unblocked orbit position gives the direction for three side-by-side raycasts,
 * which pull the camera closer when something lies between head and camera. Start must run first,
 * since it looks up the camera, head point, input manager and helper.
 */
using Scripts.InputManager.Abstract;
using System.Collections;
using UnityEngine;

namespace Scripts.Player.CameraSpace
{
    public class CameraBehaviour : MonoBehaviour
    {
        #region Default
        [SerializeField]
        private bool inverted;

        /// <summary>
        /// Pitch limits in degrees for currentY, which is used as the Euler X angle of the orbit
        /// rotation.
        /// </summary>
        [SerializeField]
        private float minimalCameraHeight = -50;

        [SerializeField]
        private float maximalCameraHeight = 50;

        /// <summary>
        /// Bounds for scroll, the camera distance; with these defaults both are 10, so scroll stays
        /// 10 whatever the wheel does.
        /// </summary>
        [SerializeField]
        private float minimalZoom = 10;

        [SerializeField]
        private float maximalZoom = 10;

        [SerializeField]
        private float scrollStrength = 5;
        #endregion

        #region Input
        //Inputs
        private Transform headPointer;
        private Camera targetCamera;
        /// <summary>
        /// Keys passed to I_InputManager.GetAxis each Update.
        /// </summary>
        private InputAction mouseX = InputAction.MouseX;
        private InputAction mouseY = InputAction.MouseY;
        private InputAction mouseScrollWheel = InputAction.MouseScrollWheel;

        [SerializeField]
        private float sensivityX = 5;

        [SerializeField]
        private float sensivityY = 5;
        #endregion

        #region Positioning
        [SerializeField]
        private Vector3 pointerOffset;

        /// <summary>
        /// The two side rays sit ±detectionWidth to the side of the centre ray; an obstacle
        /// shortens the distance only when all three rays hit, so objects narrower than about twice
        /// this value are ignored.
        /// </summary>
        [Header("Object Detection")]
        [SerializeField]
        [Range(0f, 1f)]
        [Tooltip("At which point the camera should ignore something as 'see through' (this number *2)")]
        private float detectionWidth;

        /// <summary>
        /// Unblocked orbit distance, and also the maximum raycast length.
        /// </summary>
        private float scroll = 5;
        /// <summary>
        /// Yaw clamp upper bound; with minCameraX it defaults to 0..360 and changes only through
        /// SetCameraXClamp.
        /// </summary>
        private float maxCameraX = 360;
        #endregion

        /// <summary>
        /// Yaw in degrees; currentY is pitch. Both are written in Update and read in FixedUpdate
        /// and GetBlockingOffset.
        /// </summary>
        private float currentX;
        private float currentY;
        private float minCameraX;
        private CameraBehaviour cbehaviour;
        private GameObject originalCameraPointer;

        //Shaking
        private Vector3 shake = Vector3.zero;

        //Its allways possible, that the player wants to disable some inputs
        public bool disabled;

        private I_InputManager input;



        private void Start()
        {
            targetCamera = Camera.main;
            // Unparented so the player's movement doesn't carry the camera; its world position is
            // set each FixedUpdate.
            targetCamera.gameObject.transform.parent = null;

            GameObject player = GameObject.FindGameObjectWithTag("Player");
            headPointer = player.transform.Find("pelvis/HeadLocation/OffsetPoint");

            // Fetched once, so the shared instance must exist before this Start runs.
            this.input = Abstract_InputManager.instance;

            //For a bette Object detection we need a pointer that saves the original Camerapositions.
            originalCameraPointer = new GameObject("Original Camera Pointer");
            // The pointer is parented like this object and survives scene loads until this behaviour
            // is destroyed. It is only used for its forward direction in GetBlockingOffset.
            originalCameraPointer.transform.parent = this.transform.parent;
            DontDestroyOnLoad(originalCameraPointer);

        }

        private void OnDestroy()
        {
            // The helper survives scene loads, so it has to be destroyed here.
            Destroy(originalCameraPointer);
        }

        private void Update()
        {

            // Yaw, pitch and zoom freeze, but FixedUpdate keeps following the head with the last
            // values.
            if (disabled)
            {
                return;
            }

            //Out of the raw Input position the camera needs to be calculated

            //Setting Camera X
            SetCameraX(currentX + input.GetAxis(mouseX) * sensivityX);

            //Setting Camera Y With calculating based on Inversion
            if (inverted)
                currentY = currentY + input.GetAxis(mouseY) * sensivityY;
            else
                currentY = currentY - input.GetAxis(mouseY) * sensivityY;

            // Example: currentY 48, mouse Y -1, sensitivity 5, not inverted gives 53, which is
            // clamped to 50.
            currentY = Mathf.Clamp(currentY, minimalCameraHeight, maximalCameraHeight);

            //Setting Scroll
            this.scroll = this.scroll - input.GetAxis(mouseScrollWheel) * scrollStrength;
            scroll = Mathf.Clamp(scroll, minimalZoom, maximalZoom);

        }

        private void FixedUpdate()
        {

            //Giving the HeadPointer position
            headPointer.transform.localPosition = pointerOffset;

            //Getting Blocking Offset
            Vector3 rotatedOffset = new Vector3(0, 0, -GetBlockingOffset());

            //Getting Rotation for both points
            Quaternion rotWanted = Quaternion.Euler(currentY, currentX, 0);
            // Head position plus the rotated backward offset of the blocking distance, plus any
            // shake.
            Vector3 needsToBe = (headPointer.position) + rotWanted * rotatedOffset + shake;

            //Setting the original pointer to find the blocking objects
            originalCameraPointer.transform.position = headPointer.position + rotWanted * new Vector3(0, 0, -scroll);
            // Placed at the full scroll distance and facing the head, so its negative forward
            // points from the head out toward the camera.
            originalCameraPointer.transform.LookAt(headPointer.position);

            //Setting the camera position
            targetCamera.transform.position = new Vector3(needsToBe.x, targetCamera.transform.position.y, needsToBe.z);
            // X and Z snap to the target, while Y closes 20% of the remaining gap per step, e.g. a
            // gap of 1 becomes 0.8.
            targetCamera.transform.position = Vector3.Lerp(targetCamera.transform.position, new Vector3(targetCamera.transform.position.x, needsToBe.y, targetCamera.transform.position.z), .2f);

            targetCamera.transform.LookAt(headPointer.position);

        }

        /// <summary>
        /// cheks for object infront of the camera and zooms independly
        /// </summary>
        /// <returns>zoompoint</returns>
        private float GetBlockingOffset()
        {
            float setOffset;
            Quaternion rotWanted = Quaternion.Euler(currentY, currentX, 0);

            // The centre ray starts at the head and reaches at most scroll.
            if (Physics.Raycast(headPointer.position + rotWanted * new Vector3(0, 0, 0), -originalCameraPointer.transform.forward, out RaycastHit hit1, scroll))
            {

                // The side rays are offset along the orbit rotation's local X axis.
                if (Physics.Raycast(headPointer.position + rotWanted * new Vector3(detectionWidth, 0, 0), -originalCameraPointer.transform.forward, scroll)
                   && Physics.Raycast(headPointer.position + rotWanted * new Vector3(-detectionWidth, 0, 0), -originalCameraPointer.transform.forward, scroll))
                {

                    if (hit1.distance < scroll)
                    {
                        // A hit at distance 0 gives an offset of 0, which puts the camera on the
                        // head point.
                        if (hit1.distance <= 0)
                        {
                            setOffset = 0;
                        }
                        else
                        {
                            setOffset = hit1.distance;
                        }

                        return setOffset;
                    }
                }
            }

            // Reached when any of the three rays misses.
            return scroll;
        }

        #region helper methodes
        /// <summary>
        /// secures that x doesnt get out of range
        /// </summary>
        /// <param name="cameraX"></param>
        public void SetCameraX(float cameraX)
        {
            float modX;

            // Wraps a single turn: 365 becomes 5 and -10 becomes 350. The result is then clamped,
            // so with a 90..270 range, 365 becomes 5 and then 90.
            if (cameraX > 360)
            {
                modX = cameraX - 360;
            }
            else if (cameraX < 0)
            {
                modX = cameraX + 360;
            }
            else
            {
                modX = cameraX;
            }

            currentX = Mathf.Clamp(modX, minCameraX, maxCameraX);
        }

        /// <summary>
        /// Change the min and max x
        /// </summary>
        /// <param name="minX"></param>
        /// <param name="maxX"></param>
        public void SetCameraXClamp(float minX, float maxX)
        {
            // Both bounds are forced into 0..360, and an inverted pair leaves the previous clamp
            // unchanged.
            minX = Mathf.Clamp(minX, 0, 360);
            maxX = Mathf.Clamp(maxX, 0, 360);

            if (minX > maxX)
            {
                return;
            }

            minCameraX = minX;

            maxCameraX = maxX;
        }
        #endregion

        #region beta
        public void ShakeCamera(Vector3 shakeAmount, float duration)
        {
            // Each call starts its own coroutine; overlapping shakes both write shake, and
            // whichever ends first resets it to zero.
            StartCoroutine(Shake(shakeAmount, duration));
        }

        private IEnumerator Shake(Vector3 shakeAmount, float duration)
        {
            float curTime = 0f;
            while (curTime < duration)
            {
                // Time.smoothDeltaTime keeps duration roughly in seconds.
                curTime += Time.smoothDeltaTime;

                // A new random offset each frame, scaled per axis by shakeAmount, which
                // FixedUpdate adds to the target position.
                shake = new Vector3(Random.insideUnitSphere.x * shakeAmount.x, Random.insideUnitSphere.y * shakeAmount.y, Random.insideUnitSphere.z * shakeAmount.z);

                yield return null;
            }
            shake = Vector3.zero;
        }
        #endregion
    }
}
