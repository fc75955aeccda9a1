/*
 * An application-opened event that holds a label and an untyped parameters object with its version
 * number, all fixed when the event is built.
 */
namespace Analytics.Events.Common
{
    public class ApplicationOpenedEvent : IEvent
    {
        public ApplicationOpenedEvent(string label, object parameters, int parametersVersion)
        {
            Label = label;
            Parameters = parameters;
            ParametersVersion = parametersVersion;
        }

        public string Label { get; }
        public object Parameters { get; }
        public int ParametersVersion { get; }
    }
}
