/*
 * Carries no data; its type alone marks generation of the default Paddle payment link.
 */
namespace Analytics.Events.FVC
{
    public class DefaultPaddlePaymentLinkGeneratedEvent : IEvent
    {
        public DefaultPaddlePaymentLinkGeneratedEvent()
        {
        }
    }
}
