namespace Scripts.Common.Triggerables
{
    /// <summary>
    /// Each Trigger alternates between StartTrigger and StopTrigger, starting with StartTrigger.
    /// </summary>
    public abstract class ToggleTriggerable : Triggerable
    {
        private bool started;

        public abstract void StartTrigger();

        public abstract void StopTrigger();

        public override void Trigger()
        {
            started = !started;
            if (started)
            {
                StartTrigger();
            }
            else
            {
                StopTrigger();
            }
        }
    }
}
