/*
 * Hides the wrapper object at start and whenever Escape is pressed; EnableUI shows it again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ToggleControllerScheme : MonoBehaviour
{
    public GameObject wrapper;

    // Use this for initialization
    void Start()
    {
        wrapper.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            wrapper.SetActive(false);
        }
    }

    public void EnableUI()
    {
        wrapper.SetActive(true);
    }
}
