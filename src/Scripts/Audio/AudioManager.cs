/*
 * Keeps a list of named, grouped sounds and, in Awake, gives each one its own AudioSource on this
 * object, so several sounds can play at once. Playing by name goes through FindSound, and random
 * choice goes through PlayRandom. Both log an error naming the object and play nothing when there
 * is no match. A subclass extending Awake has to call base.Awake first, because that call creates
 * the sources.
 */
using UnityEngine;

namespace Scripts.Audio
{
    /// <summary>
    /// Plays its sounds by name or at random, each on an AudioSource of its own on this object.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        public Sound[] sounds;

        protected virtual void Awake()
        {
            foreach (Sound sound in sounds)
            {
                sound.SetSource(gameObject.AddComponent<AudioSource>());
            }
        }

        public void PlaySound(string soundName)
        {
            Sound sound = FindSound(soundName);
            if (sound != null)
            {
                sound.Play();
            }
        }

        public void StopSound(string soundName)
        {
            Sound sound = FindSound(soundName);
            if (sound != null)
            {
                sound.Stop();
            }
        }

        public void PlayRandomSound()
        {
            PlayRandom(sounds, "any group");
        }

        public void PlayRandomSoundFromGroup(string group)
        {
            PlayRandom(System.Array.FindAll(sounds, sound => sound.group == group), "group " + group);
        }

        private Sound FindSound(string soundName)
        {
            // With duplicate names, the first sound in the array is the one found.
            Sound found = System.Array.Find(sounds, sound => sound.name == soundName);
            if (found == null)
            {
                Debug.LogError("AudioManager on " + gameObject.name + ": no sound named " + soundName);
            }
            return found;
        }

        private void PlayRandom(Sound[] choices, string groupName)
        {
            if (choices.Length == 0)
            {
                Debug.LogError("AudioManager on " + gameObject.name + ": no sound in " + groupName);
                return;
            }
            // Random.Range with int bounds excludes the maximum, so the index runs from 0 to
            // Length − 1.
            choices[Random.Range(0, choices.Length)].Play();
        }
    }
}
