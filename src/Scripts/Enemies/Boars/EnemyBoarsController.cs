/*
 * Coordinates a group of child stampede boars as a toggle trigger. Start finds the player and
 * camera by tag and subscribes to the player's static death and respawn events. It then collects
 * every EnemyBoarBehaviour child and gives each the shared data, the mid-path point and the player
 * as target. StartChasing swaps the music for the chase theme while remembering the previous clip,
 * starts the looping stampede sound and starts every boar. Update keeps that sound on the first
 * boar and kills the player once the nearest boar is in attack range. StopChasing, also reached
 * through death, respawn and StopTrigger, fades the stampede sound and halts the boars.
 */
using Scripts.Common.Triggerables;
using Scripts.Player;
using Scripts.Player.CameraSpace;
using Scripts.Player.Movement;
using System.Collections;
using UnityEngine;

namespace Scripts.Enemies.Boars
{
    public class EnemyBoarsController : ToggleTriggerable
    {
        /// <summary>
        /// Filled in Start from the children; Update reads boars[0], so at least one child boar is
        /// needed.
        /// </summary>
        private EnemyBoarBehaviour[] boars;

        public AudioClip chaseThemeMusic;
        public AudioClip chaseStartString;
        [SerializeField] private EnemyBoarBehaviourData behaviourData;

        [SerializeField] private AudioClip boarStampedeSound;

        private PlayerDeathManager playerDeathManager;

        private MovementBehaviour playerMovementBehaviour;
        private CameraBehaviour cameraBehaviour;

        AudioSource stampedeAudioSource;

        private Vector3 initPos;
        void Start()
        {
            SetInitPos();
            passedMidPathPoint = false;
            // The player object is looked up twice by tag, and both the movement and death
            // components are taken from it.
            playerMovementBehaviour = GameObject.FindGameObjectWithTag("Player").GetComponent<MovementBehaviour>();
            playerDeathManager = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerDeathManager>();
            cameraBehaviour = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraBehaviour>();

            // Static events; OnDestroy unsubscribes from them.
            PlayerDeathManager.OnDeath += StopChasing;
            PlayerDeathManager.OnRespawn += ResetBoarPosition;

            // The array is collected before the setters below, which loop over it.
            boars = GetComponentsInChildren<EnemyBoarBehaviour>();
            isChasing = false;
            // midPathPoint is a Vector3 copied into each boar here, so changing the field later
            // does not affect boars already set up.
            SetBoarBehaviourData();
            SetBoarTarget(playerMovementBehaviour.transform);
            InstantiateStampedeSound();
        }

        private void OnDestroy()
        {
            PlayerDeathManager.OnDeath -= StopChasing;
            PlayerDeathManager.OnRespawn -= ResetBoarPosition;
        }

        private void InstantiateStampedeSound()
        {
            // Needs a child named BoarStampedeSound with an AudioSource, which is then set up as a
            // 3D, linearly fading, looping source holding the stampede clip.
            stampedeAudioSource = transform.Find("BoarStampedeSound").GetComponent<AudioSource>();

            if (stampedeAudioSource == null)
            {
                Debug.Log("EnemyBoarController does not have empty 'BoarStampedeSound' GameObject with an AudioSource in: " + transform.name);
                return;
            }

            stampedeAudioSource.spatialBlend = 1f;
            stampedeAudioSource.rolloffMode = AudioRolloffMode.Linear;
            stampedeAudioSource.loop = true;
            stampedeAudioSource.clip = boarStampedeSound;
        }

        

        void Update()
        {
            // The stampede sound follows the first boar, not the group's centre.
            stampedeAudioSource.transform.position = boars[0].transform.position;

            // Only a chasing stampede kills; the death stops the chase, so it kills once.
            if (isChasing && IsInAttackRange())
            {
                // The sound stops at once here, unlike the fade used by StopChasing.
                stampedeAudioSource.Stop();
                // Restores the music captured in StartChasing.
                GameObject.FindGameObjectWithTag("MusicAudioManager").GetComponent<StaticAudioManager>().Trigger(this.previousAudioClip);
                playerDeathManager.PlayerDies();
            }
        }

        public void StartRoars()
        {
            foreach (EnemyBoarBehaviour boar in boars)
            {
                boar.StartRoar();
            }
        }

        public void StopRoars()
        {
            foreach (EnemyBoarBehaviour boar in boars)
            {
                boar.StopRoar();
            }
        }

        private bool IsInAttackRange()
        {
            // Death is decided by the nearest boar alone, measured against the shared asset's
            // attackRange.
            return GetClosestBoarDistance() <= behaviourData.attackRange;
        }

        private Vector3 GetCenterOfBoars()
        {
            // Averages the boar positions; for example, boars at x = 0 and x = 4 give x = 2.
            Vector3 center = Vector3.zero;
            foreach (EnemyBoarBehaviour boar in boars)
            {
                center += boar.transform.position;
            }
            return (center / boars.Length);
        }

        private float GetClosestBoarDistance()
        {
            // Starting at positive infinity means an empty array returns infinity, which is never
            // within attack range; boars 6 and 3 units away give 3.
            float closestBoarDistance = float.PositiveInfinity;
           
            foreach (EnemyBoarBehaviour boar in boars)
            {
                if (closestBoarDistance > Vector3.Distance(boar.transform.position, playerMovementBehaviour.transform.position))
                {
                    closestBoarDistance = Vector3.Distance(boar.transform.position, playerMovementBehaviour.transform.position);
                }
            }

            return closestBoarDistance;
        }

        private void SetInitPos()
        {
            initPos = this.transform.position;
        }


        public void ResetBoarPosition()
        {
            // StopChasing acts only while a chase runs, so a respawn outside a chase just resets
            // positions.
            StopChasing();
            foreach (EnemyBoarBehaviour boar in boars)
            {
                boar.ResetPosition();
            }
        }

        #region Behaviour Methods
        private void SetBoarBehaviourData()
        {
            foreach (EnemyBoarBehaviour boar in boars)
            {
                // Every boar gets the same asset reference.
                boar.SetBehaviourData(behaviourData);
                boar.SetMidPathCheckpoint(midPathPoint);
            }
        }

        private void SetBoarSpeed()
        {
            foreach (EnemyBoarBehaviour boar in boars)
            {
                boar.SetSpeed(behaviourData.speed);
            }
        }

        private void SetBoarTarget(Transform target)
        {
            foreach (EnemyBoarBehaviour boar in boars)
            {
                boar.SetTarget(target);
            }
        }
        #endregion

        public Vector3 midPathPoint;

        AudioClip previousAudioClip;
        public void StartChasing()
        {

            // The controller's own AudioSource plays whatever clip it holds.
            this.GetComponent<AudioSource>().Play();
            StaticAudioManager staticAudioManager = GameObject.FindGameObjectWithTag("MusicAudioManager").GetComponent<StaticAudioManager>();

            // The current music clip is captured before Trigger replaces it, so Update can restore
            // it when the player is caught.
            previousAudioClip = staticAudioManager.GetPlayingAudioSource().clip;
            staticAudioManager.Trigger(this.chaseThemeMusic);
            stampedeAudioSource.Play();
            foreach (EnemyBoarBehaviour boar in boars)
            {
                boar.StartChasing();
            }

            // isChasing is set last, so Update starts testing attack range only after every boar
            // has started.
            isChasing = true;
           
        }

        Coroutine fadeOutStampedeCoroutine;
        /// <summary>
        /// Guarded by isChasing, which is cleared here, so later calls do nothing until the next
        /// chase.
        /// </summary>
        public void StopChasing()
        {
            if (isChasing)
            {
                // A fade still running from an earlier stop is cancelled, so two coroutines never
                // lower the volume together.
                if (fadeOutStampedeCoroutine != null)
                {
                    StopCoroutine(fadeOutStampedeCoroutine);
                    fadeOutStampedeCoroutine = null;
                }
                fadeOutStampedeCoroutine = StartCoroutine(FadeOutStampedeSound(2f));
                
                foreach (EnemyBoarBehaviour boar in boars)
                {
                    boar.StopChasing();
                }
                isChasing = false;
            }
        }

        /// <summary>
        /// Lowers the volume by startVolume × deltaTime / fadeTime each frame: with volume 1 and
        /// fadeTime 2 at 0.02 s frames, that is 0.01 per frame, silent after about 100 frames. The
        /// OR keeps looping for the whole fadeTime even if the volume, which AudioSource clamps at
        /// 0, hits zero earlier.
        /// </summary>
        public IEnumerator FadeOutStampedeSound(float fadeTime)
        {
            float startVolume = stampedeAudioSource.volume;
            float startTime = Time.time;
            while (stampedeAudioSource.volume > 0f || Time.time - startTime < fadeTime)
            {
                stampedeAudioSource.volume -= startVolume * Time.deltaTime / fadeTime;
                yield return null;
            }
            stampedeAudioSource.Stop();
            // Restoring the start volume lets the next StartChasing play the stampede at its
            // original level.
            stampedeAudioSource.volume = startVolume;
        }

        private bool isChasing;

        
        private bool passedMidPathPoint;

        void TriggerRoars()
        {
            foreach (EnemyBoarBehaviour boar in boars)
            {
                boar.TriggerRoar();
            }
        }

        #region Trigger Methods
        /// <summary>
        /// Entering the trigger does nothing; a chase starts only through StartChasing.
        /// </summary>
        public override void StartTrigger() { return; }

        public override void StopTrigger() { StopChasing(); return; }
        #endregion
    }
}
