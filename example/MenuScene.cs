/*
 * Builds the main menu: a scene loader, menu music with separate intro and loop sources, and a
 * LOADING root. That root's children are the loading bar, a fade image, a loading video, the
 * EventSystem, the menu and the credits. The menu components are handed that child EventSystem
 * directly, and the credits object is built with its fade, then deactivated.
 */
using Scripts.Audio;
using Scripts.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

// Scene 0, Assets/Scenes/0-0.0LoadinScreen.unity: the main menu. The loading screen keeps itself and its
// children across scene loads: the menu UI and its EventSystem (shown and selected again when this scene
// loads back) and the credits (also run at the level's end). A copy made by a later load destroys itself.
public static class MenuScene
{
    public static void Build()
    {
        Assets.Make("SceneLoader").AddComponent<SceneLoader>();

        GameObject music = Assets.Make("MainMenuSound");
        MainMenuSound mainMenuSound = music.AddComponent<MainMenuSound>();
        // Two sources sit on one object: the 4-second intro does not loop and the 20-second loop
        // does. Neither plays on awake, and MainMenuSound receives both.
        mainMenuSound.startSound = Source(music, Assets.Clip("MenuIntro", 4), false);
        mainMenuSound.loopSound = Source(music, Assets.Clip("MenuLoop", 20), true);

        LoadingScreen loading = Assets.Make("LOADING").AddComponent<LoadingScreen>();
        loading.loadingBar = Assets.Make("LoadingBar", loading.transform).AddComponent<Image>();
        loading.fadeImage = Assets.Make("Fade", loading.transform).AddComponent<Image>();
        // The fade image starts as fully transparent black.
        loading.fadeImage.color = new Color(0, 0, 0, 0);
        GameObject video = Assets.Make("LoadingVideo", loading.transform);
        video.AddComponent<RawImage>();
        VideoPlayer videoPlayer = video.AddComponent<VideoPlayer>();
        // The loading video does not play on awake; it stays stopped until something plays it.
        videoPlayer.playOnAwake = false;
        videoPlayer.clip = Assets.Video("LoadingVideo", 10);
        EventSystem eventSystem = Assets.Make("EventSystem", loading.transform).AddComponent<EventSystem>();

        // The third argument of Assets.Make is the tag, so MENU is tagged StartScreenUI.
        GameObject menu = Assets.Make("MENU", loading.transform, "StartScreenUI");
        SelectStartOnGameLoad select = menu.AddComponent<SelectStartOnGameLoad>();
        select.eventSystem = eventSystem;
        // The start button is a plain child object with no components of its own, handed only to
        // the selector.
        select.startbutton = Assets.Make("StartButton", menu.transform);
        select.switchButtonSound = Assets.Clip("SwitchButton", 0.3f);
        menu.AddComponent<FocusCorrectUI>().eventSystem = eventSystem;
        // The three select sounds have no group name.
        menu.AddComponent<AudioManager3D>().sounds = new[] { Assets.Sound("Select1", 0.4f), Assets.Sound("Select2", 0.4f), Assets.Sound("Select3", 0.4f) };
        menu.AddComponent<MenuSelectSound>();
        GameObject controls = Assets.Make("ControllerScheme", menu.transform);
        controls.AddComponent<Image>();
        menu.AddComponent<ToggleControllerScheme>().wrapper = controls;

        GameObject credits = Assets.Make("Credits", loading.transform);
        loading.credits = credits.AddComponent<EndCredits>();
        FadeOutCredits fade = Assets.Make("CreditsFade", credits.transform).AddComponent<FadeOutCredits>();
        fade.fadeOutTime = 2;
        fade.fadeInTime = 2;
        // The credits are built active, given EndCredits and a fade that takes 2 seconds each way,
        // and only then deactivated.
        credits.SetActive(false);
    }

    static AudioSource Source(GameObject gameObject, AudioClip clip, bool loop)
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.playOnAwake = false;
        source.clip = clip;
        source.loop = loop;
        return source;
    }
}
