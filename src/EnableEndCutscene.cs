/*
 * When an object tagged Player enters this trigger, finds the CutsceneEnd child under the
 * UI-tagged object and switches it on.
 */
using UnityEngine;

public class EnableEndCutscene : MonoBehaviour
{
    private GameObject endCutscene;
    
	void Start ()
    {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            endCutscene = GameObject.FindGameObjectWithTag("UI").transform.Find("CutsceneEnd").gameObject;
            endCutscene.SetActive(true);
        }

    }
}
