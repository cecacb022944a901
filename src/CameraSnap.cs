/*
 * Temporarily swaps the view from the camera tagged MainCamera to a preview camera on this object
 * when triggered, then hands it back. Trigger sets or extends a shared countdown, Snap waits it
 * out, and InterpolateCamera glides the preview camera between the two poses. Start must run
 * first, because it records the preview pose and finds the player camera.
 */
using System.Collections;
using System.Collections.Generic;
using Scripts.Common.Triggerables;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraSnap : Triggerable {
    public float timeToView = 1;
    public float interoplateTime = 0.2f;

    private float timeRemaining;
    private Camera previewCamera;
    private Camera playerCamera;
    private Vector3 previewCameraStartPosition;
    private Quaternion previewCameraStartRotation;
    private Coroutine snapCoroutine;



    void Start() {
        previewCamera = GetComponent<Camera>();
        previewCamera.enabled = false;
        // The pose is stored once, because the interpolations later move this same transform and
        // would otherwise drift the target.
        previewCameraStartPosition = previewCamera.transform.position;
        previewCameraStartRotation = previewCamera.transform.rotation;

        GameObject mainCameraObject = GameObject.FindGameObjectWithTag("MainCamera");
        playerCamera = mainCameraObject != null ? mainCameraObject.GetComponent<Camera>() : null;
        if(playerCamera == null) {
            Debug.LogError("Could not find a gameobject with tag MainCamera that has a Camera component!");
        }
    }

    private IEnumerator Snap() {
        previewCamera.enabled = true;
        playerCamera.enabled = false;

        //Interpolate from the player's point of view to the preview camera
        StartCoroutine(InterpolateCamera(playerCamera.transform.position, playerCamera.transform.rotation,
            previewCameraStartPosition, previewCameraStartRotation));

        //Wait while the view time lasts
        while (timeRemaining > 0) {
            // Waiting for the whole remainder and then subtracting it picks up any extension
            // Trigger added meanwhile; with 1 and 0.2, a second trigger at 0.5s leaves 1.0 after
            // the first 1.2s wait, so the view lasts 2.2s.
            float timeToWait = timeRemaining;
            yield return new WaitForSeconds(timeToWait);
            timeRemaining -= timeToWait;
        }
        //Give the player back their view
        StartCoroutine(InterpolateCamera(previewCameraStartPosition, previewCameraStartRotation,
            playerCamera.transform.position, playerCamera.transform.rotation));
        yield return new WaitForSeconds(interoplateTime);

        playerCamera.enabled = true;
        previewCamera.enabled = false;
        timeRemaining = 0;
    }

    private IEnumerator InterpolateCamera(Vector3 startPosition, Quaternion startRotation, Vector3 endPosition, Quaternion goalRotation) {
        float t = 0;
        while (t < 1) {
            // Lerp clamps t to 1, so an overshooting final step still lands exactly on the end
            // pose.
            t += Time.deltaTime / interoplateTime;
            previewCamera.transform.position = Vector3.Lerp(startPosition, endPosition, t);
            previewCamera.transform.rotation = Quaternion.Lerp(startRotation, goalRotation, t);
            yield return new WaitForFixedUpdate();
        }
    }

    public override void Trigger() {
        // After the wait loop has finished, timeRemaining is already 0, so a trigger during the
        // return glide stops the old snap and starts a fresh one.
        if (timeRemaining <= 0) {
            timeRemaining += timeToView + interoplateTime;
            if(snapCoroutine != null) {
                StopCoroutine(snapCoroutine);
            }
            snapCoroutine = StartCoroutine(Snap());
        } else {
            //Extend the time
            timeRemaining += timeToView;
        }
    }
}
