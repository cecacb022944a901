/*
 * Something that can be set off, and can tell whether it is still usable.
 */
namespace Scripts.Common.Triggerables
{
    public interface ITriggerable
    {
        void Trigger();

        bool IsValid();
    }
}
