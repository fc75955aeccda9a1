/*
 * Turns three kinds of application event into DravotoAnalyticsEvent records, each tagged with the
 * user id fixed at construction, and posts their JSON to the backend URL through the shared
 * HttpClient. Send only matches event types by pattern. The private helper decides whether
 * anything is posted, using a permission flag read once from the user-behaviour properties.
 * Posting is started but never awaited, so Send returns before the request completes.
 */
using System.Net.Http;

namespace Analytics.Dravoto
{
    public class DravotoAnalyticsSender : IAnalyticsSender
    {
        private readonly HttpClient _httpClient;
        private readonly string _backendUrl;
        private readonly string _userId;
        private readonly bool _isAllowedSendToServer;

        public DravotoAnalyticsSender(
            HttpClient httpClient,
            string backendUrl,
            string userId,
            global::Analytics.AnalyticsProperties.UserBehaviour analyticProperties)
        {
            _httpClient = httpClient;
            _backendUrl = backendUrl;
            _userId = userId;
            _isAllowedSendToServer = analyticProperties.AllowedSendToServer;
        }

        /// <summary>
        /// Returns true for the three matched types even when sending is switched off, because the
        /// flag is checked only inside SendDravotoAnalyticsEvent. False means the event type is not
        /// handled here.
        /// </summary>
        public bool Send(IEvent @event)
        {
            switch (@event)
            {
                case Events.FVC.ConvertWithFileEvent convertWithFileEvent:
                {
                    SendDravotoAnalyticsEvent(new DravotoAnalyticsEvent(
                        userId: _userId, eventType: "convert_with", description: convertWithFileEvent.MediaDescription));
                    break;
                }
                case Events.FVC.OpenWithFileEvent openWithFileEvent:
                {
                    SendDravotoAnalyticsEvent(new DravotoAnalyticsEvent(
                        userId: _userId, eventType: "open_with", description: openWithFileEvent.MediaDescription));
                    break;
                }
                case Events.FVD.PasteUrlEvent pasteUrlEvent:
                {
                    SendDravotoAnalyticsEvent(new DravotoAnalyticsEvent(
                        userId: _userId, eventType: "paste_url", description: pasteUrlEvent.Url));
                    break;
                }
                default:
                    // There are no relevant events.
                    return false;
            }

            return true;
        }

        private void SendDravotoAnalyticsEvent(DravotoAnalyticsEvent @event)
        {
            if (_isAllowedSendToServer)
            {
                var content = new StringContent(@event.ToJson());
                // Fire and forget: the continuation always disposes the request content, and
                // disposes the response only when the post ran to completion. Faults and
                // cancellations stop there without being rethrown.
                _httpClient
                    .PostAsync(_backendUrl, content)
                    .ContinueWith(task =>
                    {
                        content.Dispose();
                        if (task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
                        {
                            task.Result.Dispose();
                        }
                        /* IGNORE VIOLATION */
                    });
            }
        }
    }
}
