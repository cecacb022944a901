/*
 * Every frame while the player's death manager reports respawning, fades this object's Text to
 * fully transparent over one second.
 */
using UnityEngine;
using UnityEngine.UI;
using Scripts.Player;

public class FadeOut : MonoBehaviour
{
    private PlayerDeathManager playerDeath;

    // Use this for initialization
    void Start ()
    {
        // Looked up once, so an object tagged Player carrying a PlayerDeathManager must exist when
        // this starts.
        playerDeath = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerDeathManager>();
    }

    void Update()
    {
        if (playerDeath.respawning)
        {
            GetComponent<Text>().CrossFadeAlpha(0, 1f, false);
        }
    }
}
