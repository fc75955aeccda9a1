/*
 * Tells the two apps apart: Fvc is zero and Fvd is one.
 */
namespace Analytics.Events.KingLevel
{
	public enum App
	{
		Fvc,
		Fvd
	}
}
