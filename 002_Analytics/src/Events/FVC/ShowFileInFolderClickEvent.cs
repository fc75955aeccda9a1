/*
 * Immutable event for the show-file-in-folder click, holding the format string.
 */
namespace Analytics.Events.FVC
{
    public class ShowFileInFolderClickEvent : IEvent
    {
        public ShowFileInFolderClickEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
