/*
 * Failure event for adding an item. It holds a file id together with an AddedItemSource and an
 * AddedItemType value, all set once in the constructor.
 */
namespace Analytics.Events.FVC
{
    public class ItemAddedFailedEvent : IEvent
    {
        public ItemAddedFailedEvent(string fileId, AddedItemSource source, AddedItemType type)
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
