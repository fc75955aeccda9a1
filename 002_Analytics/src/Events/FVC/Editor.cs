/*
 * Groups the editor's events as nested classes under Editor, each implementing IEvent. All of them
 * except OkCommand are data-free markers that are told apart only by their runtime type, and they
 * are referenced as Editor.Play, Editor.Stop and so on.
 */
namespace Analytics.Events.FVC
{
    /// <summary>
    /// Editor itself has no members and is not an IEvent, so it only serves as a naming scope and
    /// is never sent on its own.
    /// </summary>
    public class Editor
    {
        // Open Window
        public class OpenWindow : IEvent
        {
            public OpenWindow()
            {
            }
        }

        // Close Window
        public class CloseWindow : IEvent
        {
            public CloseWindow()
            {
            }
        }


        /// <summary>
        /// The one editor event with data: it stores the action string it is given, unchanged.
        /// </summary>
        public class OkCommand : IEvent
        {
            public OkCommand(string action)
            {
                Action = action;
            }

            public string Action { get; }
        }

        /// <summary>
        /// Unlike OkCommand this carries nothing, so a receiver learns only that cancel occurred.
        /// </summary>
        public class CancelCommand : IEvent
        {
            public CancelCommand()
            {
            }
        }

        public class DeleteIntervalCommand : IEvent
        {
            public DeleteIntervalCommand()
            {
            }
        }

        /// <summary>
        /// EndCutCommand here and StartCutCommand below are separate types rather than one type
        /// with a flag, so a handler must match each of them.
        /// </summary>
        public class EndCutCommand : IEvent
        {
            public EndCutCommand()
            {
            }
        }

        /// <summary>
        /// RotateRightCommand and RotateLeftCommand are likewise split into two types instead of
        /// carrying a direction value.
        /// </summary>
        public class RotateRightCommand : IEvent
        {
            public RotateRightCommand()
            {
            }
        }

        public class RotateLeftCommand : IEvent
        {
            public RotateLeftCommand()
            {
            }
        }

        public class StartCutCommand : IEvent
        {
            public StartCutCommand()
            {
            }
        }

        public class SubtitlesPackComingSoonCommand : IEvent
        {
            public SubtitlesPackComingSoonCommand()
            {
            }
        }

        /// <summary>
        /// ToEndCutCommand and ToStartCutCommand are distinct from EndCutCommand and
        /// StartCutCommand, so matching by type has to list all four.
        /// </summary>
        public class ToEndCutCommand : IEvent
        {
            public ToEndCutCommand()
            {
            }
        }

        public class ToStartCutCommand : IEvent
        {
            public ToStartCutCommand()
            {
            }
        }

        /// <summary>
        /// UndoCommand, RedoCommand further down and UndoSelectCommand are three unrelated types
        /// that share no base beyond IEvent.
        /// </summary>
        public class UndoCommand : IEvent
        {
            public UndoCommand()
            {
            }
        }

        public class UserPerformActionCommand : IEvent
        {
            public UserPerformActionCommand()
            {
            }
        }

        public class RedoCommand : IEvent
        {
            public RedoCommand()
            {
            }
        }

        /// <summary>
        /// FlipHorCommand and FlipVerCommand are two separate data-free types.
        /// </summary>
        public class FlipHorCommand : IEvent
        {
            public FlipHorCommand()
            {
            }
        }

        public class FlipVerCommand : IEvent
        {
            public FlipVerCommand()
            {
            }
        }

        public class UndoSelectCommand : IEvent
        {
            public UndoSelectCommand()
            {
            }
        }


        // Player Play
        public class Play : IEvent
        {
            public Play()
            {
            }
        }

        // Player Pause
        public class Pause : IEvent
        {
            public Pause()
            {
            }
        }

        // Player Step Begin
        public class StepBegin : IEvent
        {
            public StepBegin()
            {
            }
        }

        // Player Step End
        public class StepEnd : IEvent
        {
            public StepEnd()
            {
            }
        }

        // Auto Cut Select Start
        public class SceneSearchStart : IEvent
        {
            public SceneSearchStart()
            {
            }
        }

        // Auto Cut Select Stop
        public class SceneSearchStop : IEvent
        {
            public SceneSearchStop()
            {
            }
        }

        // Mute
        public class Mute : IEvent
        {
            public Mute()
            {
            }
        }

        /// <summary>
        /// Stop sits outside the commented player group above but, like those events, carries no
        /// data.
        /// </summary>
        public class Stop : IEvent
        {
            public Stop()
            {
            }
        }
    }
}
