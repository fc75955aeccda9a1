using System;

namespace Analytics.Events.FVC
{
    /// <summary>
    ///     A click on the FastSpring link that buys a one-year pack in the purchase window
    /// </summary>
    public class MegaPackFastSpringOneYearClickEvent : IEvent, IWizardSessionId
    {
        public MegaPackFastSpringOneYearClickEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
