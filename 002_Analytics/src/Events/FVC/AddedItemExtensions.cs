/*
 * Turns an added item's type and its source into the fixed lowercase strings reported with
 * analytics events, one string per enum value that has a case.
 */
namespace Analytics.Events.FVC
{
	/// <summary>
	/// These strings are analytics values, so renaming one changes what gets reported.
	/// </summary>
	public static class AddedItemExtensions
	{
		public static string ToAnalyticsString(this AddedItemType type)
		{
			switch (type)
			{
				case AddedItemType.Video:
					return "video";
				case AddedItemType.Audio:
					return "audio";
				case AddedItemType.Photo:
					return "photo";
				case AddedItemType.Dvd:
					return "dvd";
				case AddedItemType.Url:
					return "url";
				// A type value with no case here is reported as "unknown" rather than left out.
				default:
					return "unknown";
			}
		}

		public static string ToAnalyticsString(this AddedItemSource source)
		{
			switch (source)
			{
				case AddedItemSource.Toolbar:
					return "toolbar";
				case AddedItemSource.MainWindowButtons:
					return "main_window_buttons";
				case AddedItemSource.DragAndDrop:
					return "drag_and_drop";
				case AddedItemSource.Clipboard:
					return "clipboard";
				case AddedItemSource.CommandLine:
					return "command_line";
				case AddedItemSource.FileAssociation:
					return "file_association";
				case AddedItemSource.ContextMenu:
					return "context_menu";
				case AddedItemSource.WizardButton:
					return "wizard_button";
				// An unmatched source yields an empty string, not "unknown", so the two extensions
				// treat unmatched values differently.
				default:
					return string.Empty;
			}
		}
	}
}
