/*
 * Watches every MayaCircleBehaviour under this object. On the first frame that all of them report
 * solved, it optionally locks them and fires each Triggerable in triggers once. Start gathers the
 * circles and launches a polling coroutine that ends as soon as the solved flag is set.
 */
using System.Collections;
using Scripts.Common.Triggerables;
using UnityEngine;

namespace Scripts.Puzzles.Gate
{
    public class MayaPuzzleBehaviour : MonoBehaviour
    {
        public bool lockCirclesWhenPuzzleIsDone;

        public Triggerable[] triggers; 

        private MayaCircleBehaviour[] mayaCircles;
        private bool isFullPuzzleSolved;
        private Coroutine checkPuzzleSolved;

        private void Start()
        {
            // Start by getting the MayaCircleBehaviour script in child objects
            mayaCircles = GetComponentsInChildren<MayaCircleBehaviour>();
            if (mayaCircles.Length == 0)
            {
                Debug.LogError("No MayaCircleBehaviour components were found in the child objects.");
            }
            if (!isFullPuzzleSolved && checkPuzzleSolved == null)
            {
                checkPuzzleSolved = StartCoroutine(CheckPuzzleCoroutine());
            }
        }

        private void Update()
        {
        }

        private IEnumerator CheckPuzzleCoroutine()
        {
            while (!isFullPuzzleSolved)
            {
                // With no circles found, IsPuzzleSolved returns true, so the triggers fire on the
                // first polled frame.
                if (IsPuzzleSolved())
                {
                    if (lockCirclesWhenPuzzleIsDone)
                    {
                        // Locking comes before the triggers, so the circles are already locked
                        // when the triggered objects react.
                        LockCircles();
                    }
                    ExecuteTriggers();
                    // Setting the flag ends the loop after this frame's yield, so the triggers
                    // cannot fire twice.
                    isFullPuzzleSolved = true;
                }
                yield return null;
            }
        }

        private void ExecuteTriggers()
        {
            foreach (var triggerable in triggers)
            {
                triggerable.Trigger();
            }
        }

        private bool IsPuzzleSolved()
        {
            foreach (var circle in mayaCircles)
            {
                if (!circle.IsSolved())
                {
                    return false;
                }
            }
            return true;
        }

        private void LockCircles()
        {
            foreach (var circle in mayaCircles)
            {
                circle.LockCircle();
            }
        }
    }
}
