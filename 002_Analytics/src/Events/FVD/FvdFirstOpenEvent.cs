/*
 * First-open event holding a SplitTestGroup value that is fixed at construction.
 */
using SplitTesting;

namespace Analytics.Events.FVD
{
    public class FvdFirstOpenEvent : IEvent
    {
        public SplitTestGroup Group { get; }

        public FvdFirstOpenEvent(SplitTestGroup group)
        {
            Group = group;
        }
    }
}
