/*
 * Immutable event holding a single ToEnable flag for join, set at construction.
 */
namespace Analytics.Events.FVC
{
    public class JoinEvent : IEvent
    {
        public bool ToEnable { get; }

        public JoinEvent(bool toEnable)
        {
            ToEnable = toEnable;
        }
    }
}
