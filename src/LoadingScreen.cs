/*
 * Persistent loading screen that covers scene changes. It fades a full-screen image to black, then
 * plays a video with a progress bar while SceneLoader loads, then fades back out. Start keeps a
 * single instance and subscribes to SceneLoader's static progress and finished events and to
 * SceneManager.sceneLoaded. Progress fills the bar, and the finished event starts the fade-out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using System.Collections;
using System.Linq;
using Scripts.Common;
using Scripts.Common.Triggers;
using Scripts.UI;
using Scripts.Common.Triggerables.Triggers;
using UnityEngine.SceneManagement;


public class LoadingScreen : MonoBehaviour
{
    private SceneLoader loader;
    public Image loadingBar;
    public Image fadeImage;
    public RawImage videoDisplayer;
    private VideoPlayer videoPlayer;
    public EndCredits credits;
    public GameObject MainMenuUI;

    void Start()
    {
        // DontDestroyOnLoad keeps this object when scenes change, so returning to its scene
        // creates a second copy; that copy finds more than one LoadingScreen and destroys itself
        // before subscribing to anything.
        DontDestroyOnLoad(this);
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
            return;
        }

        MainMenuUI = GameObject.FindGameObjectWithTag("StartScreenUI");
        loader = FindObjectOfType<SceneLoader>();
        videoPlayer = GetComponentInChildren<VideoPlayer>();
        videoDisplayer = GetComponentInChildren<RawImage>();

        // If any required reference is missing, setup stops before subscribing, so this screen
        // never reacts to loads.
        if (loader == null || videoPlayer == null || loadingBar == null)
        {
            Debug.LogError("Setup for loading screen failed.");
            return;
        }

        SceneLoader.OnSceneLoadProgressUpdateHandler += Loader_OnSceneLoadProgressUpdateHandler;
        SceneLoader.OnSceneLoadFinishedHandler += Loader_OnSceneLoadFinishedHandler;
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;

        videoDisplayer.enabled = false;

        loadingBar.fillAmount = 0;
    }

    private void SceneManager_sceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Only a scene whose path contains this text brings the main menu back; its start button
        // then becomes the EventSystem's current selection.
        if (scene.path.Contains("0-0.0LoadinScreen"))
        {
            MainMenuUI.SetActive(true);
            FindObjectOfType<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject(MainMenuUI.GetComponent<SelectStartOnGameLoad>().startbutton);
        }
    }

    public void StartGame()
    {
       // Both coroutines run at once: the fade-in takes at least 2.2 seconds plus video
       // preparation, while LoadGame calls LoadNewGame after 3.2 seconds.
       StartCoroutine(FadeToLoadingScreen());

       StartCoroutine(LoadGame());
    }

    public void Credits()
    {
        credits.gameObject.SetActive(true);
        credits.StartCredits();
    }

    public void Exit()
    {
        Application.Quit();
    }

    public IEnumerator FadeToLoadingScreen()
    {
        StartCoroutine(FadeFromTo(new Color(0, 0, 0, 0), new Color(0, 0, 0, 1), 2));

        yield return new WaitForSeconds(2);

        videoPlayer.Prepare();
        videoDisplayer.enabled = true;

        while (!videoPlayer.isPrepared)
        {
            yield return null;
        }

        videoPlayer.Play();

        yield return new WaitForSeconds(0.2f);

        // Clearing the black overlay at once reveals the video, which is already playing.
        fadeImage.color = new Color(0, 0, 0, 0);
    }

    IEnumerator LoadGame()
    {   yield return new WaitForSeconds(3.2f);
        loader.LoadNewGame();
    }

    IEnumerator FadeFromLoadingScreen()
    {
        loadingBar.fillAmount = 0;
        
        StartCoroutine(FadeFromTo(new Color(0, 0, 0, 0), new Color(0, 0, 0, 1), 2));

        yield return new WaitForSeconds(2);
        videoPlayer.Stop();
        videoDisplayer.enabled = false;
        
        StartCoroutine(FadeFromTo(new Color(0, 0, 0, 1), new Color(0, 0, 0, 0), 2));
    }

    private void Loader_OnSceneLoadProgressUpdateHandler(float progress)
    {
        if (loadingBar != null)
        {
            loadingBar.fillAmount = progress;
        }

        if (FindObjectOfType<OthliStatistics>() != null)
        {
            // The gravity statistic is disabled on each progress update and enabled again when
            // loading finishes.
            FindObjectOfType<OthliStatistics>().gravity.DisableStatistic();
        }
    }

    private void Loader_OnSceneLoadFinishedHandler()
    {
        if (FindObjectOfType<OthliStatistics>() != null)
        {
            FindObjectOfType<OthliStatistics>().gravity.EnableStatistic();
        }
        
        StartCoroutine(FadeFromLoadingScreen());
    }

    IEnumerator FadeFromTo(Color source, Color target, float lerpTime)
    {
        float t = 0.0f;

        while (t < 1.0f)
        {
            // t grows by deltaTime / lerpTime each frame: with lerpTime 2 at 60 fps that is about
            // 0.0083, so about 120 frames; Color.Lerp clamps t, so the last step lands exactly on
            // the target.
            t += Time.deltaTime / lerpTime;
            fadeImage.color = Color.Lerp(source, target, t);
            yield return new WaitForEndOfFrame();
        }
    }
}
