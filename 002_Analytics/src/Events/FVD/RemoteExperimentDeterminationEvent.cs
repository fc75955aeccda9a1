/*
 * Records the outcome of an experiment determination as a status string, together with the elapsed
 * time kept as a TimeSpan.
 */
using System;

namespace Analytics.Events.FVD
{
    public class RemoteExperimentDeterminationEvent : IEvent
    {
        public RemoteExperimentDeterminationEvent(
            string determinationStatus,
            TimeSpan timerElapsed)
        {
            DeterminationStatus = determinationStatus;
            TimerElapsed = timerElapsed;
        }

        public string DeterminationStatus { get; }

        public TimeSpan TimerElapsed { get; }
    }
}
