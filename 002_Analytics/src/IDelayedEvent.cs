using Analytics.Events.KingLevel;

namespace Analytics
{
	public interface IDelayedEvent : IEvent
	{
		bool NeedToSend { get; set; }
	}
}
