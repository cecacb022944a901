/*
 * Keeps an EventSystem selection alive. Each frame it remembers the selected object, and when the
 * selection is lost it selects the remembered one again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FocusCorrectUI : MonoBehaviour
{
    public EventSystem eventSystem;

    GameObject lastselect;

    // Use this for initialization
    void Start()
    {
        // Gives Update a non-null object to restore in case nothing has been selected yet.
        lastselect = new GameObject();
    }

    // Update is called once per frame
    void Update()
    {
        if (eventSystem.currentSelectedGameObject == null)
        {
            eventSystem.SetSelectedGameObject(lastselect);
        }
        else
        {
            lastselect = eventSystem.currentSelectedGameObject;
        }
    }
}
