/*
 * Lists the kinds of added item, with Unknown as the zero default.
 */
namespace Analytics.Events.FVC
{
	public enum AddedItemType
	{
		Unknown,
		Video,
		Audio,
		Photo,
		Dvd,
		Url
	}
}
