/*
 * Collects a funnel event's fields step by step. User, session and application are fixed at
 * creation, and the rest are set by chainable With calls that each return the same builder.
 * Nothing is checked: fields never set convert as null, or as zero for the elapsed time.
 */
namespace Analytics.Funnels
{
    /// <summary>
    /// Builds a <see cref="FunnelEvent" />; the builder converts implicitly, so it can be handed on where a
    /// FunnelEvent is expected. Parameters are version 1 unless a version is given.
    /// </summary>
    public class FunnelEventBuilder
    {
        private readonly string _userId;
        private readonly string _sessionId;
        private readonly string _application;
        private string _name;
        private string _label;
        private object _parameters;
        private int _parametersVersion = 1;
        private long _elapsedTime;

        /// <summary>
        /// The constructor is private, so Create is the only way to get a builder.
        /// </summary>
        private FunnelEventBuilder(string userId, string sessionId, string application)
        {
            _userId = userId;
            _sessionId = sessionId;
            _application = application;
        }

        public static FunnelEventBuilder Create(string userId, string sessionId, string application)
        {
            return new FunnelEventBuilder(userId, sessionId, application);
        }

        public FunnelEventBuilder WithName(string name)
        {
            _name = name;
            return this;
        }

        public FunnelEventBuilder WithLabel(string label)
        {
            _label = label;
            return this;
        }

        /// <summary>
        /// A second call replaces both the parameters and the version. The version falls back to 1
        /// when it is omitted, even if an earlier call set another.
        /// </summary>
        public FunnelEventBuilder WithParameters(object parameters, int version = 1)
        {
            _parameters = parameters;
            _parametersVersion = version;
            return this;
        }

        public FunnelEventBuilder WithElapsedTime(long elapsedTime)
        {
            _elapsedTime = elapsedTime;
            return this;
        }

        /// <summary>
        /// Each conversion reads the builder's current fields into a new FunnelEvent. Converting
        /// twice gives two events, and later With calls affect only later conversions.
        /// </summary>
        public static implicit operator FunnelEvent(FunnelEventBuilder builder)
        {
            return new FunnelEvent(builder._userId, builder._sessionId, builder._application, builder._name,
                builder._label, builder._elapsedTime, builder._parametersVersion, builder._parameters);
        }
    }
}
