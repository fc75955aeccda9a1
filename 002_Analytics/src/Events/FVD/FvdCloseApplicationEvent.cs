/*
 * Carries no data; its type alone marks the application closing.
 */
namespace Analytics.Events.FVD
{
    public class FvdCloseApplicationEvent : IEvent
    {
        public FvdCloseApplicationEvent()
        {
        }
    }
}
