/*
 * Tests small analytics tools: the cohort week and day derived from a startup time, the
 * application stamped on exit-offer events by their factory, and ElapsedTimer measuring from
 * creation or from its last StartNew.
 */
using System;
using System.Threading;
using Analytics;
using Analytics.Amplitude.Tools;
using Analytics.Events.KingLevel;
using Analytics.UserBehaviour;
using Xunit;

namespace Tests.Analytics
{
    public class ToolsTests
    {
        [Theory]
        [InlineData(2026, 12, 13, "07.12.2026-13.12.2026")]
        [InlineData(2026, 12, 31, "28.12.2026-03.01.2027")]
        public void CohortWeekRunsFromMondayToSunday(int year, int month, int day, string week)
        {
            // The late evening time must still count as that day; a Sunday ends its own
            // Monday-to-Sunday week, and a week started in late December runs into the next year.
            var cohort = new CohortProvider(new DateTime(year, month, day, 23, 10, 0));
            Assert.Equal(week, cohort.GetCohortWeek());
        }

        [Fact]
        public void CohortDayIsTheStartupDate()
        {
            // The day is formatted as day.month.year with two-digit day and month.
            Assert.Equal("05.01.2027", new CohortProvider(new DateTime(2027, 1, 5, 8, 0, 0)).GetCohortDay());
        }

        [Fact]
        public void ExitOfferEventsCarryTheFactorysApplication()
        {
            var factory = new ExitOfferEventsFactory(App.Fvd);

            Assert.Equal(App.Fvd, factory.CreateKingLevelOpenedEvent().Application);
            Assert.Equal(App.Fvd, factory.CreateKingLevelClosedEvent().Application);
            Assert.Equal(App.Fvd, factory.CreateKingLevelFastSpringUnlimitedClickEvent().Application);
            Assert.Equal(App.Fvd, factory.CreateKingLevelPayPalUnlimitedClickEvent().Application);
            Assert.Equal(App.Fvd, factory.CreateKingLevelPaddleUnlimitedClickEvent().Application);
        }

        [Fact]
        public void ElapsedTimerCountsFromItsLastStart()
        {
            var timer = new ElapsedTimer();
            Thread.Sleep(120);
            // Sleeping 120 ms and checking for 100 leaves room for timer resolution.
            Assert.True(timer.GetElapsedMillis() >= 100);

            // StartNew restarts the count, so the elapsed time drops back near zero.
            timer.StartNew();
            Assert.True(timer.GetElapsedMillis() < 100);
        }
    }
}
