/*
 * Selects startbutton in the given EventSystem when the scene starts, so that menu navigation
 * begins on it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelectStartOnGameLoad : MonoBehaviour
{
    public EventSystem eventSystem;
    public GameObject startbutton;
    public AudioClip switchButtonSound;
    private AudioSource audioPlayer;
    GameObject lastselect;

    void Start()
    {
        eventSystem.SetSelectedGameObject(startbutton);
    }
}
