/*
 * Lets a four-key sequence typed in order toggle cheats on or off, checked once per frame in
 * Update. While cheats are on, holding j, k or l moves this object up, forward, or twice as far
 * forward, and pressing p teleports it through the checkpoints found at start.
 */
using UnityEngine;

//read from level builder

public class FlyMode : MonoBehaviour
{
    private GameObject[] checkpoints;

	private string[] cheatCode;
    private int currentCheatCodeIndex;

    private bool cheatsEnabled;

    private int counter;

    void Start()
    {
        cheatCode = new string[4] { "t", "a", "v", "a" };
        currentCheatCodeIndex = 0;
        cheatsEnabled = false;

        // Checkpoints are gathered once at start, so ones created later are not cycled, and in
        // a scene without any the teleport does nothing.
        checkpoints = GameObject.FindGameObjectsWithTag("CheckPoint");
    }

    void Update()
    {
        if(cheatsEnabled)
        {
            if (Input.GetKey("j"))
            {
                // Translate works in local space and moves one full unit every frame the key is
                // held, with no time scaling.
                transform.Translate(Vector3.up);
            }
            if (Input.GetKey("k"))
            {
                transform.Translate(Vector3.forward);
            }
            if (Input.GetKey("l"))
            {
                transform.Translate(Vector3.forward * 2);
            }
            if(Input.GetKeyDown("p") && checkpoints.Length > 0)
            {
                // Lands one unit above the checkpoint's RespawnPoint child; counter then wraps to
                // 0, so repeated presses cycle the checkpoints in array order.
                transform.position = checkpoints[counter].transform.Find("RespawnPoint").position + Vector3.up;
                counter++;
                if (counter > checkpoints.Length - 1)
                {
                    counter = 0;
                }
            }
        }
        
		 if(Input.anyKeyDown)
        {

			// Any wrong key resets progress to the first entry without counting as a new start, so
			// t,a,t,a,v,a fails but t,a,v,a after it succeeds.
			if(Input.GetKeyDown(cheatCode[currentCheatCodeIndex]))
            {
                currentCheatCodeIndex++;
                if (currentCheatCodeIndex == cheatCode.Length)
                {
                    cheatsEnabled = !cheatsEnabled;

                    currentCheatCodeIndex = 0;

                    Debug.Log("Cheats enabled: " + cheatsEnabled);
                }
            }
            else
            {
                currentCheatCodeIndex = 0;
            }
        }
    }
}
