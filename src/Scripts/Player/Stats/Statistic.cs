/*
 * Multiplies baseValue by every entry in multipliers afresh on each GetValue call; the disabled
 * flag forces 0 without clearing either.
 */
using System.Collections.Generic;

namespace Scripts.Player.Stats
{
    /// <summary>
    /// A base value times all its multipliers; it reads 0 while disabled.
    /// </summary>
    [System.Serializable]
    public class Statistic
    {
        public float baseValue;
        public List<float> multipliers = new List<float>();
        private bool disabled;

        public float GetValue()
        {
            if (disabled)
            {
                return 0f;
            }

            // With baseValue 10 and multipliers 1.5 and 0.5 this gives 10 × 1.5 × 0.5 = 7.5; an
            // empty list returns baseValue unchanged.
            float value = baseValue;
            foreach (float multiplier in multipliers)
            {
                value *= multiplier;
            }
            return value;
        }

        public void DisableStatistic()
        {
            disabled = true;
        }

        public void EnableStatistic()
        {
            disabled = false;
        }

        public bool IsDisabled()
        {
            return disabled;
        }
    }
}
