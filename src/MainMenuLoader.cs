/*
 * Returns to the main menu by running the LoadingScreen's fade-in on this object and, 3.2 seconds
 * later, asking SceneLoader to load the menu; nothing happens unless both objects exist.
 */
using UnityEngine;
using System.Collections;

public class MainMenuLoader : MonoBehaviour
{
    void Start()
    {

    }

    public void LoadMainMenu()
    {
        if (FindObjectOfType<SceneLoader>())
        {
            if (FindObjectOfType<LoadingScreen>())
            {
                StartCoroutine(FindObjectOfType<LoadingScreen>().FadeToLoadingScreen());
                StartCoroutine(LoadMenu());
            }
        }
    }

    IEnumerator LoadMenu()
    {
        yield return new WaitForSeconds(3.2f);
        FindObjectOfType<SceneLoader>().LoadMainMenu();
        
    }
}
