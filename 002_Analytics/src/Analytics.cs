/*
 * Passes each event to every configured sender unless the user has opted out, and raises an error
 * when no sender accepts the event.
 */
using System;
using System.Collections.Generic;

namespace Analytics
{
    public class Analytics : IAnalytics
    {
        private readonly bool _userHasBlockedSending;
        private readonly IEnumerable<IAnalyticsSender> _senders;

        public Analytics(bool userHasBlockedSending, IEnumerable<IAnalyticsSender> senders)
        {
            _senders = senders;
            _userHasBlockedSending = userHasBlockedSending;
        }

        public void HandleEvent(IEvent @event)
        {
            if (@event == null)
            {
                throw new ArgumentNullException("event");
            }

            if (_userHasBlockedSending)
            {
                return;
            }

            var isEventSent = false;

            foreach (IAnalyticsSender analyticsSender in _senders)
            {
                // The non-short-circuit |= still calls Send on every sender after one returns
                // true; one true result from any sender marks the event as sent.
                isEventSent |= analyticsSender.Send(@event);
            }

            // An empty sender collection always ends up here and throws.
            if (!isEventSent)
            {
                throw new ArgumentException($"Event {@event.GetType().FullName} was not added to one of mappings! Please, consider adding event to mappings.");
            }
        }
    }
}
