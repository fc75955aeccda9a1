/*
 * An event whose settable flag records whether it still needs sending.
 */
namespace Analytics
{
	public interface IDelayedEvent : IEvent
	{
		bool NeedToSend { get; set; }
	}
}
