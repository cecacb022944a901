/*
 * Retry control of the game-over screen. When the BG child of the "GameOverUI" object reports its
 * retry button enabled, holding Jump or calling PlayerDeathManager_SpawnPlayer respawns the player
 * through the Player object's PlayerDeathManager.
 */
using UnityEngine;
using Scripts.Player;
using Scripts.Common.UI;

//script on the button to continue in the gameover screen
public class SetReference : MonoBehaviour
{

    public FadeInAndOutDeathScreen fade;
    PlayerDeathManager playerDeathManager;


    // Use this for initialization
    void Start () {
        fade = GameObject.FindGameObjectWithTag("GameOverUI").transform.Find("BG").GetComponent<FadeInAndOutDeathScreen>();
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        playerDeathManager = player.GetComponent<PlayerDeathManager>();
    }
	
	// Update is called once per frame
	void Update () {
		if (fade == null)
        { 
          fade = GameObject.FindGameObjectWithTag("GameOverUI").transform.Find("BG").GetComponent<FadeInAndOutDeathScreen>();
        }
        // GetButton is true on every frame the button is held, so SpawnPlayer is called on each
        // such frame while retry stays enabled.
        if (Input.GetButton("Jump") && fade.isRetryButtonEnabled())
        {
            playerDeathManager.SpawnPlayer();
        }
	}
    public void PlayerDeathManager_SpawnPlayer()
    {
        if (fade.isRetryButtonEnabled())
        {
            playerDeathManager.SpawnPlayer();
        }

    }
}
