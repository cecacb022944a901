using UnityEngine;
using UnityEngine.EventSystems;
using Scripts.Player;

/// <summary>
/// Set a button in the scene to be the default selected button, and sets it when needed.
/// </summary>
public class SetButtonAsFirstSelected : MonoBehaviour
{
    GameObject button;
    PlayerDeathManager playerDeathManager;

    void Awake()
    {
        if (!playerDeathManager)
        {
            playerDeathManager = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerDeathManager>();
        }

        if(!button)
        {
            // Defaults to the object this script is on.
            button = this.gameObject;
        }

        // Static event: each time the player dies, this object becomes the selected UI element.
        PlayerDeathManager.OnDeath += SetButton;
    }

    void OnDestroy()
    {
        PlayerDeathManager.OnDeath -= SetButton;
    }

    public void SetButton()
    {
        if(button != null)
        {
            EventSystem.current.SetSelectedGameObject(button);
        }
    }
}
