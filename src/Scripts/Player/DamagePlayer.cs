/*
 * Harms the player on touching this trigger and plays a death sound, plus a plunge sound for water
 * hazards.
 */
using Scripts.Audio;
using Scripts.Player.Stats;
using UnityEngine;

namespace Scripts.Player {
public class DamagePlayer : MonoBehaviour {

    public int damage = 75;

    public bool water = false;

    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            // Expects the collider tagged Player to carry PlayerHealth and AudioManager3D on the
            // same object.
            other.gameObject.GetComponent<PlayerHealth>().TakeDamage(damage);
            other.GetComponent<AudioManager3D>().PlayRandomSoundFromGroup("Death");

            if (water) {
                other.GetComponent<AudioManager3D>().PlaySound("Plunge");
            }
        }
    }
}
}
