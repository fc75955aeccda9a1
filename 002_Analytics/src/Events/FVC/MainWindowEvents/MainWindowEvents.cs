/*
 * Names each main-window click by its own nested class, and most of these carry no data. Menus,
 * top buttons and the bottom buttons bar are grouped by nesting. The menu classes are events
 * themselves, while TopButtons and BottomButtonsBar are static holders, and only their nested
 * classes are events. Every class here except those two holders derives from BaseEvent. The few
 * events that do carry data keep it in read-only properties set once.
 */
namespace Analytics.Events.FVC.MainWindowEvents
{
    /// <summary>
    /// Clicks in the main window. A menu is an event of its own and holds its items' events; an item
    /// is a BaseEvent, not an event of its menu.
    /// </summary>
    public static class MainWindowEvents
    {
        /// <summary>
        /// This abstract base adds nothing to IEvent, but it lets every main-window click be taken
        /// as one type.
        /// </summary>
        public abstract class BaseEvent : IEvent
        {
        }

        public class MenuFile : BaseEvent
        {
            public class AddVideo : BaseEvent { }
            public class AddAudio : BaseEvent { }
            public class AddDvd : BaseEvent { }
            public class AddPhoto : BaseEvent { }
            public class SaveProject : BaseEvent { }
            public class LoadProject : BaseEvent { }
            public class Options : BaseEvent { }
            public class Exit : BaseEvent { }
        }

        public class MenuEdit : BaseEvent
        {
            public class Edit : BaseEvent { }
            public class Paste : BaseEvent { }
            public class Remove : BaseEvent { }
            public class RemoveAll : BaseEvent { }
        }

        /// <summary>
        /// Convert, ActivateKey and Donate have no nested items, so each is a single click event.
        /// </summary>
        public class MenuConvert : BaseEvent { }

        public class MenuActivateKey : BaseEvent { }

        public class MenuHelp : BaseEvent
        {
            public class IntroVideo : BaseEvent { }
            public class SupportedFormats : BaseEvent { }
            public class SupportedSites : BaseEvent { }
            public class VersionHistory : BaseEvent { }
            public class RemoveBranding : BaseEvent { }
            public class GetMegaPack : BaseEvent { }
            public class About : BaseEvent { }
            public class PaymentSettings : BaseEvent { }
        }

        public class MenuDonate : BaseEvent { }

        /// <summary>
        /// The promotion click records which promotion was clicked, as a PromotionType fixed in the
        /// constructor.
        /// </summary>
        public class Promotion : BaseEvent
        {
            public Promotion(PromotionType type)
            {
                Type = type;
            }

            public PromotionType Type { get; }
        }

        /// <summary>
        /// This static holder is not an event itself. Its nested names repeat MenuFile items, but
        /// they are distinct types, so a toolbar click and a menu click stay apart.
        /// </summary>
        public static class TopButtons
        {
            public class AddVideo : BaseEvent { }
            public class AddAudio : BaseEvent { }
            public class AddDvd : BaseEvent { }
            public class AddPhoto : BaseEvent { }
            public class PasteUrl : BaseEvent { }
            public class DravotoCom : BaseEvent { }
        }

        public static class BottomButtonsBar
        {
            /// <summary>
            /// The format is a free string. FormatClick and AddToFavorites have the same shape but
            /// stay separate types.
            /// </summary>
            public class FormatClick : BaseEvent
            {
                public FormatClick(string format)
                {
                    Format = format;
                }

                public string Format { get; }
            }

            public class AddToFavorites : BaseEvent
            {
                public AddToFavorites(string format)
                {
                    Format = format;
                }

                public string Format { get; }
            }

            /// <summary>
            /// The scroll buttons carry a fixed Direction, "Left" or "Right", set by the class
            /// rather than by a constructor argument.
            /// </summary>
            public class LeftScrollButton : BaseEvent
            {
                public string Direction => "Left";
            }

            public class RightScrollButton : BaseEvent
            {
                public string Direction => "Right";
            }
        }
    }
}
