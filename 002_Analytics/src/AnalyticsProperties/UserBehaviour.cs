namespace Analytics.AnalyticsProperties
{
	public class UserBehaviour
	{
		/// <summary>
		/// Whether the vendor's backend may receive the user's behaviour events.
		/// </summary>
		public bool AllowedSendToServer { get; set; }
	}
}
