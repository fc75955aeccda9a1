/*
 * Sends one event and reports success or failure as a boolean.
 */
namespace Analytics
{
	public interface IAnalyticsSender
	{
		bool Send(IEvent @event);
	}
}
