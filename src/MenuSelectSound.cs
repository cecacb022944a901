/*
 * Plays a random sound from the AudioManager3D on the same object whenever PlaySound is called.
 */
using UnityEngine;
using Scripts.Audio;

public class MenuSelectSound : MonoBehaviour
{
    private AudioManager3D audioManager;

    void Start()
    {
        audioManager = GetComponent<AudioManager3D>();
    }

    public void PlaySound()
    {
        audioManager.PlayRandomSound();
    }
}
