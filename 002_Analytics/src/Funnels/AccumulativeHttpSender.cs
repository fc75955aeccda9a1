using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Analytics.Funnels
{
    /// <summary>
    /// Gathers funnel events and posts them to the collector as one JSON array once batchSize of them
    /// wait. A batch the collector does not take goes back in front of the waiting events and is posted
    /// again with the next batch.
    /// </summary>
    public class AccumulativeHttpSender
    {
        private readonly HttpClient _httpClient;
        private readonly Uri _collectorUri;
        private readonly int _batchSize;
        private readonly List<FunnelEvent> _waiting = new List<FunnelEvent>();
        private readonly object _sync = new object();

        public AccumulativeHttpSender(HttpClient httpClient, Uri collectorUri, int batchSize)
        {
            _httpClient = httpClient;
            _collectorUri = collectorUri;
            _batchSize = batchSize;
        }

        /// <summary>
        /// sendRightNow posts the waiting events with this one at once; sendSynchronously then returns
        /// only after the post ended, as the application's close and crash events need.
        /// </summary>
        public void Send(FunnelEvent funnelEvent, bool sendRightNow, bool sendSynchronously)
        {
            FunnelEvent[] batch;
            lock (_sync)
            {
                _waiting.Add(funnelEvent);
                if (!sendRightNow && _waiting.Count < _batchSize)
                {
                    return;
                }

                batch = _waiting.ToArray();
                _waiting.Clear();
            }

            var posting = Post(batch);
            if (sendSynchronously)
            {
                posting.Wait();
            }
        }

        private Task Post(FunnelEvent[] batch)
        {
            var content = new StringContent(JsonConvert.SerializeObject(batch), Encoding.UTF8, "application/json");
            return _httpClient.PostAsync(_collectorUri, content).ContinueWith(posted =>
            {
                if (posted.Status != TaskStatus.RanToCompletion || !posted.Result.IsSuccessStatusCode)
                {
                    lock (_sync)
                    {
                        _waiting.InsertRange(0, batch);
                    }
                }

                content.Dispose();
                if (posted.Status == TaskStatus.RanToCompletion)
                {
                    posted.Result.Dispose();
                }
            });
        }
    }
}
