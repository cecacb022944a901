/*
 * Plays one randomly picked clip from the serialized sounds when MakeStepSound runs, and resets
 * the elapsed-time counter; an empty array plays nothing.
 */
using Scripts.Audio;
using Scripts.Common.Triggerables;
using UnityEngine;

public class BoarStepSounds : MonoBehaviour
{

    private float timeSinceLastSound = 0f;
    [SerializeField] private Sound[] sounds;


    private void MakeStepSound()
    {
        if(sounds.Length > 0)
        {
            timeSinceLastSound = 0f;
            int randomSound = Random.Range(0, sounds.Length);

            sounds[randomSound].Play();
        }
    }
}
