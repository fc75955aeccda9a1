/*
 * Tests how FunnelEventSender turns events into JSON records and hands them to an
 * AccumulativeHttpSender, which posts them to the collector as JSON arrays once a batch is full.
 * Each record carries name, label, parameters and their version, user, session, application and
 * elapsed time, the last taken from a timer that always answers 1500 ms. Some events change the
 * batching: a close-application event flushes the waiting records and waits for the post, an
 * application-opened event is posted at once without waiting, and a refused batch is kept and sent
 * again with the next one. The rest check the labels and parameters of single events, sent one per
 * request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using Analytics;
using Analytics.Events.FVC;
using Analytics.Events.FVD;
using Analytics.Funnels;
using Analytics.UserBehaviour;
using Newtonsoft.Json.Linq;
using Tests.Helpers;
using Xunit;
using static Analytics.Events.FVC.MainWindowEvents.MainWindowEvents;

namespace Tests.Analytics
{
    public class FunnelEventSenderTests
    {
        /// <summary>
        /// Fixed at 1500 ms so ElapsedTime in the records can be checked exactly.
        /// </summary>
        private class Timer : IElapsedTimer
        {
            public long GetElapsedMillis() => 1500;
        }

        /// <summary>
        /// xUnit creates a new test class instance per test, so each test starts with an empty
        /// collector.
        /// </summary>
        private readonly RecordingHandler _collector = new RecordingHandler();

        /// <summary>
        /// batchSize is how many records the AccumulativeHttpSender collects before posting them as
        /// one array.
        /// </summary>
        private FunnelEventSender Sender(int batchSize) =>
            new FunnelEventSender(new AccumulativeHttpSender(new HttpClient(_collector), new Uri("http://127.0.0.1:8080/collect"), batchSize),
                "user-1", "session-1", "FVC", new Timer());

        /// <summary>
        /// Each request body is one JSON array holding a whole batch.
        /// </summary>
        private JArray Batch(int index) => JArray.Parse(_collector.Requests[index].Body);

        /// <summary>Sends each event as a batch of its own and returns what reached the collector.</summary>
        private List<JObject> Sent(params IEvent[] events)
        {
            var sender = Sender(1);
            foreach (var @event in events)
            {
                Assert.True(sender.Send(@event));
            }

            // With a batch size of 1 each request holds exactly one record, so Single fails if a
            // batch ever carries more.
            return _collector.Requests.Select(request => (JObject)JArray.Parse(request.Body).Single()).ToList();
        }

        [Fact]
        public void MappedEventsReachTheCollectorInBatches()
        {
            var sender = Sender(2);

            // One record with a batch size of 2 is not enough to post, so the collector stays
            // empty.
            Assert.True(sender.Send(new ClickConvertToButtonEvent("mp4", "menu")));
            Assert.Empty(_collector.Requests);
            Assert.True(sender.Send(new ShowMainWindowFirstTimeEvent()));

            var request = Assert.Single(_collector.Requests);
            Assert.Equal("http://127.0.0.1:8080/collect", request.Uri.ToString());
            var batch = Batch(0);
            Assert.Equal(2, batch.Count);
            Assert.Equal("Click", (string)batch[0]["Name"]);
            Assert.Equal("Convert to", (string)batch[0]["Label"]);
            Assert.Equal("mp4", (string)batch[0]["Parameters"]["Format"]);
            // ParametersVersion is 2 for this event; other events carry other versions chosen from
            // their data.
            Assert.Equal(2, (int)batch[0]["ParametersVersion"]);
            Assert.Equal("user-1", (string)batch[0]["UserId"]);
            Assert.Equal("session-1", (string)batch[0]["SessionId"]);
            Assert.Equal("FVC", (string)batch[0]["Application"]);
            // 1500 is the value of the Timer above, not a measured time.
            Assert.Equal(1500, (long)batch[0]["ElapsedTime"]);
            Assert.Equal("MainWindowFirstTimePerSession", (string)batch[1]["Label"]);
        }

        [Fact]
        public void CloseApplicationPostsTheWaitingEventsAtOnceAndWaitsForThePost()
        {
            var answered = false;
            // The 300 ms delay lets the test tell whether Send waited: answered is only true if
            // Send returned after the handler answered.
            _collector.Answer = request =>
            {
                Thread.Sleep(300);
                answered = true;
                return new HttpResponseMessage(HttpStatusCode.OK);
            };
            var sender = Sender(10);

            sender.Send(new JoinEvent(true));
            // A batch size of 10 is not reached, yet the close event is expected to post the join
            // event and itself at once in one array, join first.
            sender.Send(new CloseApplicationEvent());

            Assert.True(answered);
            var batch = Batch(0);
            Assert.Equal("Join ToEnable", (string)batch[0]["Label"]);
            Assert.Equal("Close Application", (string)batch[1]["Name"]);
        }

        [Fact]
        public void ApplicationOpenedIsPostedAtOnceWithoutWaiting()
        {
            var release = new ManualResetEventSlim();
            // The answer blocks until release is set, so Send can only return while the post is
            // still unanswered.
            _collector.Answer = request =>
            {
                release.Wait();
                return new HttpResponseMessage(HttpStatusCode.OK);
            };

            Sender(10).Send(new global::Analytics.Events.Common.ApplicationOpenedEvent("first", new { Version = "5.1" }, 4));

            // RecordingHandler records the request before answering, so the post is already
            // visible while its answer is held back.
            var posted = Assert.Single(_collector.Requests);
            // Released only after checking the request, so the blocked handler thread does not
            // outlive the test.
            release.Set();
            var opened = (JObject)JArray.Parse(posted.Body).Single();
            Assert.Equal("Open Application", (string)opened["Name"]);
            Assert.Equal("first", (string)opened["Label"]);
            // The 4 given to the event's constructor becomes ParametersVersion.
            Assert.Equal(4, (int)opened["ParametersVersion"]);
        }

        [Fact]
        public void BatchTheCollectorRefusedIsPostedAgainWithTheNext()
        {
            // The first batch is refused with 503, and the test expects it to be kept instead of
            // dropped.
            _collector.Answer = request => new HttpResponseMessage(HttpStatusCode.ServiceUnavailable);
            var sender = Sender(1);
            sender.Send(new CloseApplicationEvent());

            _collector.Answer = request => new HttpResponseMessage(HttpStatusCode.OK);
            sender.Send(new FvdCloseApplicationEvent());

            Assert.Equal(2, _collector.Requests.Count);
            // With a batch size of 1 the second request carries 2 records: the refused close event
            // again plus the new one.
            Assert.Equal(2, Batch(1).Count);
        }

        [Fact]
        public void AddedItemsAreLabelledBySourceAndVersionedByFileId()
        {
            // The events differ in file id (null, a value, empty), source and type, to show which
            // of them shape the label, version and parameters.
            var sent = Sent(new ItemAddedSuccessEvent(null, AddedItemSource.DragAndDrop, AddedItemType.Video),
                new ItemAddedSuccessEvent("file-7", AddedItemSource.CommandLine, AddedItemType.Dvd),
                new ItemAddedFailedEvent("", AddedItemSource.Toolbar, AddedItemType.Url));

            Assert.Equal("Add item", (string)sent[0]["Name"]);
            Assert.Equal("drag_and_drop", (string)sent[0]["Label"]);
            // A null file id gives ParametersVersion 2 and no FileId; a file id, as in the next
            // record, gives version 3.
            Assert.Equal(2, (int)sent[0]["ParametersVersion"]);
            Assert.Equal("video", (string)sent[0]["Parameters"]["Type"]);
            Assert.Null(sent[0]["Parameters"]["FileId"]);
            Assert.Equal(3, (int)sent[1]["ParametersVersion"]);
            Assert.Equal("file-7", (string)sent[1]["Parameters"]["FileId"]);
            // A failed add is labelled by the failure, not by its source as the successful ones
            // are.
            Assert.Equal("AddFileErrorNotification", (string)sent[2]["Label"]);
            Assert.Equal("url", (string)sent[2]["Parameters"]["Type"]);
        }

        [Fact]
        public void MenuItemsAreNotTheirMenu()
        {
            var sent = Sent(new MenuFile(), new MenuFile.AddVideo(), new MenuHelp.PaymentSettings(),
                new BottomButtonsBar.RightScrollButton(), new Promotion(global::Analytics.Events.FVC.MainWindowEvents.PromotionType.AudioConverter));

            // A nested menu item has its own label, distinct from its enclosing menu, and some
            // items take a label that differs from their class name.
            Assert.Equal(new[] { "MenuFile", "MenuFileAddVideo", "MenuPaymentSettings", "MainWindowScroll", "MainWindowPromotion" },
                sent.Select(e => (string)e["Label"]));
            Assert.Equal("Right", (string)sent[3]["Parameters"]["Direction"]);
            Assert.Equal("FAC", (string)sent[4]["Parameters"]["PromotionName"]);
            // The plain menu event has no parameters and serialises them as a JSON null.
            Assert.Equal(JTokenType.Null, sent[0]["Parameters"].Type);
        }

        [Fact]
        public void OffersAndPaymentClicksCarryTheirLocationOnlyWhenGiven()
        {
            var session = Guid.NewGuid();
            var sent = Sent(new ShowPackOfferEvent("Mega Pack", true, "menu"),
                new ShowPackOfferEvent("Mega Pack", false),
                new ClickPaymentButtonEvent("Mega Pack", "PP", "Unlimited", session, "exit"),
                new ClickPaymentButtonEvent("Mega Pack", "FS", "Unlimited"));

            // The true flag appends Forced to the offer label after the pack name.
            Assert.Equal("Offer::Mega PackForced", (string)sent[0]["Parameters"]["Label"]);
            Assert.Equal("menu", (string)sent[0]["Parameters"]["Location"]);
            // Without a location the Location value is null rather than an empty string.
            Assert.Null(sent[1]["Parameters"]["Location"]);
            Assert.Equal("Execute command", (string)sent[2]["Name"]);
            Assert.Equal("Click button::Mega Pack", (string)sent[2]["Parameters"]["Label"]);
            Assert.Equal(session.ToString(), (string)sent[2]["Parameters"]["PaymentSessionId"]);
            Assert.Equal("exit", (string)sent[2]["Parameters"]["Location"]);
            // Without a payment session id the field is null; with one it is the Guid's standard
            // string form.
            Assert.Null(sent[3]["Parameters"]["PaymentSessionId"]);
        }

        [Fact]
        public void EditorEventsAreNamedAfterTheirClass()
        {
            var sent = Sent(new global::Analytics.Events.FVC.Editor.Play(), new global::Analytics.Events.FVC.Editor.OkCommand("cut"));

            // Editor events take their class name after an Editor prefix as the event name, and
            // their argument as the label.
            Assert.Equal("EditorPlay", (string)sent[0]["Name"]);
            Assert.Equal("EditorOkCommand", (string)sent[1]["Name"]);
            Assert.Equal("cut", (string)sent[1]["Label"]);
        }

        [Fact]
        public void LinkWithoutValidityIsMappedButNotSent()
        {
            var sender = Sender(1);

            // A link without validity is reported as mapped but is not queued either, since even a
            // batch size of 1 posts nothing.
            Assert.True(sender.Send(new AddUrlToDownloadEvent("http://127.0.0.1/v")));
            Assert.Empty(_collector.Requests);
            Assert.True(sender.Send(new AddUrlToDownloadEvent("http://127.0.0.1/v", false, 3)));
            // The validity false is sent as the number 0.
            Assert.Equal(0, (int)Batch(0)[0]["Parameters"]["Valid"]);
        }

        [Fact]
        public void UnmappedEventIsNotSent()
        {
            // An event the sender does not map returns false, which is what lets Analytics tell
            // whether any sender took it.
            Assert.False(Sender(1).Send(new DonateClickedEvent()));
            Assert.Empty(_collector.Requests);
        }

        [Fact]
        public void SessionStartIsDatedBackToItsCreation()
        {
            var start = new FvcStartSessionEvent(new Dictionary<string, string> { { "Offerwall", "Enabled" } });
            // Time passes between creating the start event and sending it, which the record must
            // reflect.
            Thread.Sleep(50);

            var sent = Sent(start).Single();

            // The elapsed time is dated back by the time since creation: 1500 from the timer minus
            // at least the 50 ms slept gives at most 1450, and 1000 leaves room for a slow run.
            Assert.InRange((long)sent["ElapsedTime"], 1000, 1450);
            Assert.Equal("Enabled", (string)sent["Parameters"]["SettedVariants"][0]["VariantName"]);
        }
    }
}
