using System;
using System.Collections.Generic;
using System.Linq;
using Analytics.Events.Common.RollExperimentEvent;

namespace Analytics.Events.FVC
{
    /// <summary>
    /// Created when the session starts and maybe sent later: the funnel sender dates the event back to
    /// CreationDateTime.
    /// </summary>
    public class FvcStartSessionEvent : IEvent, IEventWithCreationDateTime
    {
        private readonly List<SettedVariant> _list;

        public FvcStartSessionEvent(Dictionary<string, string> settedVariants)
        {
            CreationDateTime = DateTime.Now;
            _list = settedVariants.Select(pair => new SettedVariant(pair.Key, pair.Value)).ToList();
        }

        public DateTime CreationDateTime { get; }

        public object Parameters => new
        {
            SettedVariants = _list
        };
    }
}
