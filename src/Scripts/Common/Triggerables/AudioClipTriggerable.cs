/*
 * A base for components that are set off with an audio clip, with or without a fade time.
 */
using UnityEngine;

namespace Scripts.Common.Triggerables
{
    public abstract class AudioClipTriggerable : MonoBehaviour
    {
        public abstract void Trigger(AudioClip clip);

        public abstract void Trigger(AudioClip clip, float fadeTime);
    }
}
