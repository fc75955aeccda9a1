using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Tests.Helpers
{
    /// <summary>
    /// Takes the place of the network under an HttpClient: records each request at once and answers
    /// with Answer on another thread, as a server would.
    /// </summary>
    public class RecordingHandler : HttpMessageHandler
    {
        public readonly List<(HttpMethod Method, Uri Uri, string Body)> Requests = new List<(HttpMethod, Uri, string)>();
        public Func<HttpRequestMessage, HttpResponseMessage> Answer = request => new HttpResponseMessage(HttpStatusCode.OK);

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var body = request.Content == null ? null : await request.Content.ReadAsStringAsync();
            lock (Requests)
            {
                Requests.Add((request.Method, request.RequestUri, body));
            }

            await Task.Yield();
            return Answer(request);
        }
    }
}
