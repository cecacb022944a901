/*
 * After base.Awake has created the sources, makes each of them fully 3D with linear rolloff.
 */
using UnityEngine;

namespace Scripts.Audio
{
    /// <summary>
    /// An AudioManager whose sources play in 3D.
    /// </summary>
    public class AudioManager3D : AudioManager
    {
        protected override void Awake()
        {
            base.Awake();
            foreach (Sound sound in sounds)
            {
                SetDefaultSoundOptions(sound.source);
            }
        }

        /// <summary>
        /// A spatialBlend of 1 is fully 3D. Being public and static, this can be applied to any
        /// AudioSource, not only to this manager's.
        /// </summary>
        public static void SetDefaultSoundOptions(AudioSource source)
        {
            source.spatialBlend = 1f;
            source.rolloffMode = AudioRolloffMode.Linear;
        }
    }
}
