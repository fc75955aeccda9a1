namespace Analytics
{
	/// <summary>
	/// Marks every analytics event that IAnalytics hands to its senders.
	/// </summary>
	public interface IEvent
	{
	}
}
