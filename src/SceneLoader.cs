using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the level or the main menu asynchronously and reports the load through static events.
/// It is kept across scene loads, so the load it runs survives the unloading of its scene.
/// </summary>
public class SceneLoader : MonoBehaviour
{
    public static event Action OnSceneLoadStartedHandler;
    public static event Action<float> OnSceneLoadProgressUpdateHandler;
    public static event Action OnSceneLoadFinishedHandler;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void LoadNewGame()
    {
        StartCoroutine(LoadScene(1));
    }

    public void LoadMainMenu()
    {
        StartCoroutine(LoadScene(0));
    }

    IEnumerator LoadScene(int buildIndex)
    {
        if (OnSceneLoadStartedHandler != null)
        {
            OnSceneLoadStartedHandler();
        }

        AsyncOperation operation = SceneManager.LoadSceneAsync(buildIndex);

        while (!operation.isDone)
        {
            if (OnSceneLoadProgressUpdateHandler != null)
            {
                OnSceneLoadProgressUpdateHandler(operation.progress);
            }
            yield return null;
        }

        if (OnSceneLoadFinishedHandler != null)
        {
            OnSceneLoadFinishedHandler();
        }
    }
}
