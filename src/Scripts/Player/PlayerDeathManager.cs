/*
 * Moves the player between dying and respawning, guarded by its dead and respawning flags.
 * PlayerDies, which PlayerHealth calls at zero health, turns off movement, tells Climbing, shows
 * the death screen and raises OnDeath; a second call before the respawn does nothing. SpawnPlayer
 * starts Respawn only while the player is dead and not already respawning. Respawn fades the
 * screen out, waits spawnDelay seconds, places the player, refills health, restores movement and
 * raises OnRespawn. Touching a CheckPoint trigger records its RespawnPoint child as the next place
 * to appear.
 */
using System;
using System.Collections;
using Scripts.Common.UI;
using Scripts.Player.Movement;
using Scripts.Player.Stats;
using UnityEngine;

namespace Scripts.Player {
    /// <summary>
    /// Kills the player once per life, showing the GameOverUI's BG screen, and respawns it after
    /// spawnDelay at the RespawnPoint of the last CheckPoint it touched, or where it started.
    /// </summary>
    public class PlayerDeathManager : MonoBehaviour {
        public static event Action OnDeath;
        public static event Action OnRespawn;

        public float spawnDelay = 2f;

        [HideInInspector] public bool respawning;

        private bool dead;
        private Vector3 startPosition;
        private Transform respawnPoint;
        private GameObject deathScreen;
        private MovementBehaviour movement;

        private void Start() {
            // The position at Start is where the player respawns if no checkpoint point is stored.
            startPosition = transform.position;
            deathScreen = GameObject.FindGameObjectWithTag("GameOverUI").transform.Find("BG").gameObject;
            movement = GetComponent<MovementBehaviour>();
        }

        private void OnTriggerEnter(Collider other) {
            if (other.CompareTag("CheckPoint")) {
                // Transform.Find returns null when the CheckPoint has no child named RespawnPoint,
                // which clears any earlier point and sends the respawn back to the start position.
                respawnPoint = other.transform.Find("RespawnPoint");
            }
        }

        public void PlayerDies() {
            if (dead) {
                return;
            }

            dead = true;
            movement.enabled = false;
            GetComponent<Climbing.Climbing>().OnDeath();
            // Activating the screen starts its fade-in.
            deathScreen.SetActive(true);
            if (OnDeath != null) {
                OnDeath();
            }
        }

        public void SpawnPlayer() {
            if (dead && !respawning) {
                StartCoroutine(Respawn());
            }
        }

        private IEnumerator Respawn() {
            respawning = true;
            deathScreen.GetComponent<FadeInAndOutDeathScreen>().FadeOut();
            yield return new WaitForSeconds(spawnDelay);

            transform.position = respawnPoint != null ? respawnPoint.position : startPosition;
            GetComponent<PlayerHealth>().ResetHealth();
            movement.enabled = true;
            deathScreen.SetActive(false);
            // dead is cleared only after the player has been moved and healed, so a PlayerDies
            // call during the wait is still ignored.
            dead = false;
            if (OnRespawn != null) {
                OnRespawn();
            }
            // respawning is cleared last, so a SpawnPlayer call made from an OnRespawn handler
            // cannot start a second coroutine.
            respawning = false;
        }
    }
}
