/*
 * Switches the music for stealth-boar chases. On each fixed step it counts the EnemyAI boars in
 * Chase or Attack. When that count rises from zero it fades in the chase theme and plays a sting,
 * and when it falls back to zero it fades to the canyon theme. Boars are found once in Start, so
 * any spawned later are never counted.
 */
using UnityEngine;
using Scripts.Enemies.BoarsStealth;

public class StealthBoarController : MonoBehaviour
{
    EnemyAI[] boars;
    private int boarsInRange = 0;
    private int prevBoarsInRange = 0;
    [Header("Chase Enter")]
    public AudioClip chaseThemeMusic;
    public AudioClip boarStingSound;
    AudioSource boarSting;

    [Header("Chase Exit")]
    public AudioClip canyonTheme;



    StaticAudioManager staticAudioManager;

    #region Temp Variables To Settup Variables.
    public float chaseFadeInTime = 0.5F;
    public float canyonFadeInTime = 2.0F;
    #endregion

    void Start()
    {
        staticAudioManager = GameObject.FindGameObjectWithTag("MusicAudioManager").GetComponent<StaticAudioManager>();
        if (!staticAudioManager)
           Debug.LogError("StealthBoarController: Cant find 'MusicAudioManager' Tag!");
        boarSting = this.GetComponent<AudioSource>();
        boarSting.clip = boarStingSound;
        boars = FindObjectsOfType<EnemyAI>();

    }

    private void FixedUpdate()
    {
        GetBoarStatus();
    }

    void GetBoarStatus()
    {
        int boarInRange = 0;
        foreach(EnemyAI boar in boars)
        {
            // Only Chase and Attack count, so Notice and Search never start the chase music.
            if (boar.CurrentState.ID == FSMStateID.Attack || boar.CurrentState.ID == FSMStateID.Chase)
            {
                boarInRange++;
            }
        }

        this.boarsInRange = boarInRange;
        HandleSound();
    }

    void HandleSound()
    {
       

        // Reacts only to crossing zero: counts of 0, 2, 1, 0 trigger the chase theme and sting
        // once, then the canyon theme once.
        if (this.prevBoarsInRange == 0 && this.boarsInRange > 0)
        {

            staticAudioManager.Trigger(chaseThemeMusic, chaseFadeInTime);
            this.boarSting.Play();
           
        } else if (this.prevBoarsInRange > 0 && this.boarsInRange == 0)
        {
            staticAudioManager.Trigger(canyonTheme, canyonFadeInTime);
        }
        this.prevBoarsInRange = this.boarsInRange;
    }


}
