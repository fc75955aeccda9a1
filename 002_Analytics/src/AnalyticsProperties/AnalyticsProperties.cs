namespace Analytics.AnalyticsProperties
{
	/// <summary>
	/// Analytics settings read as JSON from the settings address, for example
	/// {"UserBehaviour":{"AllowedSendToServer":true}}.
	/// </summary>
	public class AnalyticsProperties
	{
		public UserBehaviour UserBehaviour { get; set; } = new UserBehaviour();
	}
}
