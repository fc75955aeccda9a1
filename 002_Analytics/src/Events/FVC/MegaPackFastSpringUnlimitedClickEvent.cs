using System;

namespace Analytics.Events.FVC
{
    /// <summary>
    ///     A click on the FastSpring link that buys an unlimited pack in the purchase window
    /// </summary>
    public class MegaPackFastSpringUnlimitedClickEvent : IEvent, IWizardSessionId
    {
        public MegaPackFastSpringUnlimitedClickEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
