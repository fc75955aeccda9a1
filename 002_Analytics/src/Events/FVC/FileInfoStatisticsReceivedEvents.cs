/*
 * Groups the two outcomes of receiving file-info statistics: a success that carries no data, and a
 * failure that carries free text.
 */
namespace Analytics.Events.FVC
{
    public static class FileInfoStatisticsReceivedEvents
    {
        public class ReceivedSuccessfullyEvent : IEvent
        {
        }

        public class ReceivedWithFailEvent : IEvent
        {
            public ReceivedWithFailEvent(string additionalInfo)
            {
                AdditionalInfo = additionalInfo;
            }

            public string AdditionalInfo { get; }
        }
    }
}
