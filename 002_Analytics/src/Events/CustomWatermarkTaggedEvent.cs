/*
 * Abstract base for events that record whether a custom watermark was used, as a flag fixed at
 * construction.
 */
namespace Analytics.Events
{
    public abstract class CustomWatermarkTaggedEvent : IEvent
    {
        public bool IsCustomWatermark { get; }

        protected CustomWatermarkTaggedEvent(bool isCustomWatermark)
        {
            IsCustomWatermark = isCustomWatermark;
        }
    }
}
