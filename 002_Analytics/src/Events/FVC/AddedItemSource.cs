/*
 * Lists the ways an item can be added, from toolbar through wizard button.
 */
namespace Analytics.Events.FVC
{
	public enum AddedItemSource
	{
		Toolbar,
		MainWindowButtons,
		DragAndDrop,
		Clipboard,
		CommandLine,
		FileAssociation,
		ContextMenu,
		WizardButton
	}
}
