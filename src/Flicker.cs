/*
 * While enabled, gives the attached Light a random intensity between minIntensity and maxIntensity
 * once every flickerRate seconds.
 */
using UnityEngine;

public class Flicker : MonoBehaviour
{
    private Light lightSource;
    public float flickerRate = .1f;
    [Range(0f, 5f)]
    public float minIntensity = 1f;
    [Range(0f, 10f)]
    public float maxIntensity = 3f;
    private float elapsedTime;
    private bool startTimer;

    void OnEnable()
    {
        startTimer = true;
    }

    // Use this for initialization
    void Start()
    {
        lightSource = GetComponent<Light>();
    }

    void Update()
    {
        if (startTimer)
        {
            elapsedTime += Time.deltaTime;
            // With flickerRate 0.1 at 60 fps, a new intensity is picked about every sixth frame;
            // resetting to zero drops any overshoot.
            if (elapsedTime >= flickerRate)
            {
                lightSource.intensity = Random.Range(minIntensity, maxIntensity);
                elapsedTime = 0;
            }
        }
    }

    void OnDisable()
    {
        // Only pauses the timer; elapsedTime is kept, so the first flicker after re-enabling can
        // come early.
        startTimer = false;
    }
}
