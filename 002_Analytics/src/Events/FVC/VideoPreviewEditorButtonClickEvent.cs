/*
 * Carries no data; its type alone marks a click on the video preview editor button.
 */
namespace Analytics.Events.FVC
{
    public class VideoPreviewEditorButtonClickEvent : IEvent
    {
        public VideoPreviewEditorButtonClickEvent()
        {
        }
    }
}
