/*
 * Holds a file id and untyped media info in readonly fields. It exposes them through
 * expression-bodied getters, so both stay fixed after construction.
 */
namespace Analytics.Events
{
    public class MediaInfoEvent : IEvent
    {
        private readonly string _fileId;
        private readonly object _mediaInfo;

        public MediaInfoEvent(string fileId, object mediaInfo)
        {
            _fileId = fileId;
            _mediaInfo = mediaInfo;
        }

        public string FileId => _fileId;

        public object MediaInfo => _mediaInfo;
    }
}
