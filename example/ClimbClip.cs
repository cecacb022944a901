using System.Collections;
using UnityEngine;

// The motion of the player's climb clips, which the stand-in's Animator does not play: called at a clip's
// end, it puts the pelvis bone where the clip leaves it (risen from where Climbing placed the player to
// the ledge top, and forward onto it); a frame later, as the animator turns back to Idle, it is at rest
// again, and Climbing's LateUpdate brings the body up under it.
public class ClimbClip : MonoBehaviour
{
    void DirectClimbEnd() => StartCoroutine(Rise(1.2f));

    void ClimbToPlatformEnd() => StartCoroutine(Rise(1.3f));

    IEnumerator Rise(float height)
    {
        Transform pelvis = transform.Find("pelvis");
        Vector3 rest = pelvis.localPosition;
        pelvis.localPosition = rest + new Vector3(0, height, 0.6f);
        yield return null;
        pelvis.localPosition = rest;
    }
}
