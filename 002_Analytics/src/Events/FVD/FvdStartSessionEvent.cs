/*
 * Start-session event that copies each key/value pair of the given dictionary into a SettedVariant
 * list and exposes that list wrapped in an anonymous object.
 */
using System.Collections.Generic;
using Analytics.Events.Common.RollExperimentEvent;

namespace Analytics.Events.FVD
{
    public class FvdStartSessionEvent : IEvent
    {
        private readonly List<SettedVariant> _list = new List<SettedVariant>();

        public FvdStartSessionEvent(Dictionary<string, string> settedVariants)
        {
            _list.Clear();
            foreach (var pair in settedVariants)
            {
                _list.Add(new SettedVariant(pair.Key, pair.Value));
            }
        }

        /// <summary>
        /// Each read builds a new anonymous object, but every one of them wraps the same list.
        /// </summary>
        public object Parameters => new
        {
            SettedVariants = _list
        };
    }
}
