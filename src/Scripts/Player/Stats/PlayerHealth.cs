using UnityEngine;

namespace Scripts.Player.Stats
{
    /// <summary>
    /// The player's health; at 0 or less the PlayerDeathManager on the same object kills it.
    /// </summary>
    public class PlayerHealth : MonoBehaviour
    {
        [SerializeField]
        private int maxHealth = 100;

        private int health;

        private void Awake()
        {
            ResetHealth();
        }

        public void TakeDamage(int damage)
        {
            health -= damage;
            if (health <= 0)
            {
                GetComponent<PlayerDeathManager>().PlayerDies();
            }
        }

        public void ResetHealth()
        {
            health = maxHealth;
        }
    }
}
