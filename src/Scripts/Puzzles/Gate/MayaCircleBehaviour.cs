/*
 * One ring of a combination puzzle that steps through circlePositions slots each time it is
 * triggered, easing toward the slot's angle and playing a move sound. Start records the resting
 * rotation, picks a random slot other than correctPosition and eases there. Every later angle is
 * computed from that recorded rotation rather than accumulated. IsSolved reports whether the
 * current slot is the correct one, and LockCircle and UnlockCircle set a flag that Trigger checks
 * before moving.
 */
using System.Collections;
using Scripts.Common.Triggerables;
using UnityEngine;

namespace Scripts.Puzzles.Gate
{
    [RequireComponent(typeof(AudioSource))]
    public class MayaCircleBehaviour : Triggerable
    {
        /*
         * Position indication
         */
        [Range(2, 16)] [SerializeField] private int circlePositions = 8;
        [SerializeField] private int correctPosition;
        
        /*
         * Lock logic
         */
        [SerializeField] private bool lockPositionWhenCorrect;
        
        [SerializeField] private AudioClip moveSound;
        
        /*
         * Rotation and movement logic
         */
        [SerializeField] private Axis rotationAxis;
        [Range(0.01f, 2f)] [SerializeField] private float movementTime;
        [SerializeField] private int position;
        private Quaternion startRotation;

        private bool circleIsLocked;
        
        private AudioSource audioSource;
        
        private void Start()
        {
            moveSound.LoadAudioData();
            audioSource = GetComponent<AudioSource>();
            
            // Rotate circle so it resembles a number between 0-15
            // With 0 strarting right on top. Rotating clockwise.
            startRotation = transform.localRotation;

            // Valid slots are 0 to circlePositions - 1; an out-of-range value is reset to 0, and
            // the serialized position is then kept instead of randomized.
            if (correctPosition < 0 || correctPosition > circlePositions - 1)
            {
                Debug.LogError("Correct position is not in the range of circle positions." +
                               "It should be a number between 0 and " + (circlePositions - 1) +
                               ". Value is now set to 0 (top of circle)");
                correctPosition = 0;
            }
            else
            {
                // Randomize the current position
                position = GetRandomStartPosition();
            }
            
            StartCoroutine(MoveTowardsPosition());
        }

        private int GetRandomStartPosition()
        {
            int returnValue = correctPosition;
            // Random.Range with int arguments excludes the upper bound, so values span every slot;
            // with at least two slots a differing value exists.
            while (returnValue == correctPosition)
            {
                returnValue = Random.Range(0, circlePositions);
            }

            return returnValue;
        }

        private void Update()
        {
        }

        public bool IsSolved()
        {
            return position == correctPosition;
        }

        public void LockCircle()
        {
            circleIsLocked = true;
        }

        public void UnlockCircle()
        {
            circleIsLocked = false;
        }

        /// <summary>
        /// Builds the absolute target from the rotation captured in Start plus position times the
        /// per-slot angle around the chosen axis; Z is also the fallback for any other value.
        /// </summary>
        private Quaternion CalculateStepRotation()
        {
            switch (rotationAxis)
            {
                case Axis.X:
                    // 8 positions give 45 degrees per step, so position 3 is 135.
                    return startRotation * Quaternion.Euler(360f / circlePositions * position, 0, 0);
                case Axis.Y:
                    return startRotation * Quaternion.Euler(0, 360f / circlePositions * position, 0);
                case Axis.Z:
                default:
                    return startRotation * Quaternion.Euler(0, 0, 360f / circlePositions * position);
            }
        }

        private IEnumerator MoveTowardsPosition()
        {
            var start = transform.localRotation;
            var end = CalculateStepRotation();
            
            // Each fixed step advances by fixedDeltaTime / movementTime, e.g. 0.02 / 0.5 = 0.04,
            // about 26 steps; the loop can stop just below 1, so the final line snaps to end.
            for (float i = 0; i <= 1f; i += Time.fixedDeltaTime / movementTime)
            {
                transform.localRotation = Quaternion.Slerp(start, end, i);
                yield return new WaitForFixedUpdate();
            }
            transform.localRotation = end;
        }

        public override void Trigger()
        {
            // Circle can be toggled if it is locked when the puzzle is solved. 
            if (circleIsLocked && (!IsSolved() || !lockPositionWhenCorrect))
            {
                return;
            }
            
            // Reached only when unlocked, or when locked at the correct slot with
            // lockPositionWhenCorrect set; such a move leaves the correct slot, so IsSolved turns
            // false and later triggers are ignored until UnlockCircle.
            audioSource.PlayOneShot(moveSound);
            // Wraps after the last slot: with 8 slots, position 7 advances to 0.
            position = position + 1 > circlePositions - 1 ? 0 : position + 1;
            StartCoroutine(MoveTowardsPosition());
        }

        public enum Axis
        {
            X,
            Y,
            Z
        }
    }
}
