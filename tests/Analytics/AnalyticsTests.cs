/*
 * Tests that an Analytics hub passes each event to every registered sender, is silenced by its
 * first constructor argument, and throws when no sender maps an event or the event is null. It
 * also tests the Dravoto sender's JSON posts and the properties provider's reading of remote
 * settings. All HTTP goes through RecordingHandler, so each test can read back the address and
 * body that was posted. The settings tests expect the provider to return the very defaults
 * instance it was given whenever the answer cannot be used.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Analytics;
using Analytics.AnalyticsProperties;
using Analytics.Dravoto;
using Analytics.Events.FVC;
using Analytics.Events.FVD;
using Newtonsoft.Json.Linq;
using Tests.Helpers;
using Xunit;

namespace Tests.Analytics
{
    public class AnalyticsTests
    {
        /// <summary>
        /// Records every event it is offered and reports it as mapped only when Maps is set, so a
        /// test can make any mix of mapping and non-mapping senders.
        /// </summary>
        private class Sender : IAnalyticsSender
        {
            public readonly List<IEvent> Received = new List<IEvent>();
            /// <summary>
            /// False by default, so a new Sender maps nothing unless the test sets this.
            /// </summary>
            public bool Maps;
            public bool Send(IEvent @event)
            {
                Received.Add(@event);
                return Maps;
            }
        }

        [Fact]
        public void EventReachesEverySenderAndOneMappingIsEnough()
        {
            var mapping = new Sender { Maps = true };
            var other = new Sender();
            // The order puts the non-mapping sender first; it must still receive the event, and
            // the later mapping one is enough for HandleEvent not to throw.
            var analytics = new global::Analytics.Analytics(false, new IAnalyticsSender[] { other, mapping });
            var @event = new JoinEvent(true);

            analytics.HandleEvent(@event);

            Assert.Same(@event, Assert.Single(mapping.Received));
            Assert.Same(@event, Assert.Single(other.Received));
        }

        [Fact]
        public void BlockedSendingReachesNoSender()
        {
            var sender = new Sender();
            // The first constructor argument set to true is expected to stop delivery before any
            // sender is asked, even though this sender would not map the event.
            new global::Analytics.Analytics(true, new[] { sender }).HandleEvent(new JoinEvent(true));
            Assert.Empty(sender.Received);
        }

        [Fact]
        public void EventNoSenderMapsOrNoEventThrows()
        {
            var analytics = new global::Analytics.Analytics(false, new[] { new Sender() });
            // The only sender leaves Maps false, so no sender maps the event and an
            // ArgumentException is expected.
            Assert.Throws<ArgumentException>(() => analytics.HandleEvent(new DonateClickedEvent()));
            Assert.Throws<ArgumentNullException>(() => analytics.HandleEvent(null));
        }

        /// <summary>
        /// Wraps RecordingHandler in an HttpClient so every post is recorded; allowed sets
        /// UserBehaviour.AllowedSendToServer, which decides whether mapped events are posted.
        /// </summary>
        private static DravotoAnalyticsSender Dravoto(RecordingHandler handler, bool allowed) =>
            new DravotoAnalyticsSender(new HttpClient(handler), "http://127.0.0.1:8080/events", "user-1",
                new UserBehaviour { AllowedSendToServer = allowed });

        [Fact]
        public void DravotoSenderPostsItsEventsAsJsonWhenAllowed()
        {
            var handler = new RecordingHandler();
            var sender = Dravoto(handler, true);

            // Each Send should return true, meaning the event type is mapped; the requests are
            // read right after, so each post is expected to have been made by the time Send
            // returns.
            Assert.True(sender.Send(new ConvertWithFileEvent(new { Format = "mp4" })));
            Assert.True(sender.Send(new OpenWithFileEvent(new { Format = "avi" })));
            Assert.True(sender.Send(new PasteUrlEvent("http://127.0.0.1/video")));

            // Requests keep the order of the Send calls, so index 0 is the convert event and index
            // 2 is the pasted link.
            Assert.Equal(3, handler.Requests.Count);
            var pasted = JObject.Parse(handler.Requests[2].Body);
            Assert.Equal("http://127.0.0.1:8080/events", handler.Requests[2].Uri.ToString());
            Assert.Equal("user-1", (string)pasted["user_guid"]);
            Assert.Equal("paste_url", (string)pasted["event_type"]);
            Assert.Equal("http://127.0.0.1/video", (string)pasted["event_description"]);
            Assert.Equal("open_with", (string)JObject.Parse(handler.Requests[1].Body)["event_type"]);
            // The anonymous object given to the event is expected as a nested JSON object under
            // event_description, not as a string.
            Assert.Equal("mp4", (string)JObject.Parse(handler.Requests[0].Body)["event_description"]["Format"]);
        }

        [Fact]
        public void DravotoSenderMapsButDoesNotPostWhenNotAllowed()
        {
            var handler = new RecordingHandler();
            var sender = Dravoto(handler, false);

            // Mapping and posting are separate: the pasted link is still mapped and returns true
            // although nothing is posted.
            Assert.True(sender.Send(new PasteUrlEvent("http://127.0.0.1/video")));
            // JoinEvent is not mapped by this sender, so it returns false whatever the permission.
            Assert.False(sender.Send(new JoinEvent(true)));
            Assert.Empty(handler.Requests);
        }

        [Fact]
        public void PropertiesAreReadFromTheSettingsAddress()
        {
            var handler = new RecordingHandler
            {
                Answer = request => new HttpResponseMessage(HttpStatusCode.OK)
                {
                    Content = new StringContent("{\"UserBehaviour\":{\"AllowedSendToServer\":true}}")
                }
            };
            // The provider fetches the given address and reads UserBehaviour out of the JSON
            // answer into the returned properties.
            var properties = new AnalyticsPropertiesProvider(new HttpClient(handler), new Uri("http://127.0.0.1:8080/analytics-settings"))
                .GetAnalyticsProperties(new AnalyticsProperties());

            Assert.True(properties.UserBehaviour.AllowedSendToServer);
            Assert.Equal("/analytics-settings", handler.Requests[0].Uri.AbsolutePath);
        }

        /// <summary>
        /// A failing status, a body that is not JSON, and a JSON null each count as settings that
        /// cannot be read.
        /// </summary>
        [Theory]
        [InlineData(HttpStatusCode.InternalServerError, "{}")]
        [InlineData(HttpStatusCode.OK, "not json")]
        [InlineData(HttpStatusCode.OK, "null")]
        public void DefaultPropertiesAreKeptWhenTheSettingsCannotBeRead(HttpStatusCode status, string answer)
        {
            var handler = new RecordingHandler { Answer = request => new HttpResponseMessage(status) { Content = new StringContent(answer) } };
            var defaults = new AnalyticsProperties();

            var properties = new AnalyticsPropertiesProvider(new HttpClient(handler), new Uri("http://127.0.0.1:8080/analytics-settings"))
                .GetAnalyticsProperties(defaults);

            // Same, not Equal: the provider must hand back the defaults object itself rather than
            // a new or partly filled one.
            Assert.Same(defaults, properties);
        }
    }
}
