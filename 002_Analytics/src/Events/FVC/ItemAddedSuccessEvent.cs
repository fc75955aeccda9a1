/*
 * An item was added successfully; it records the item's file id, where the add came from and what
 * kind of item it was.
 */
namespace Analytics.Events.FVC
{
    public class ItemAddedSuccessEvent : IEvent
    {
        public ItemAddedSuccessEvent(string fileId, AddedItemSource source, AddedItemType type)
        {
            Source = source;
            Type = type;
            FileId = fileId;
        }

        public AddedItemSource Source { get; }
        public AddedItemType Type { get; }
        public string FileId { get; }
    }
}
