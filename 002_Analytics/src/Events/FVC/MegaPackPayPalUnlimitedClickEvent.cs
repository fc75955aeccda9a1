using System;

namespace Analytics.Events.FVC
{
    /// <summary>
    ///     A click on the PayPal link that buys an unlimited pack in the purchase window
    /// </summary>
    public class MegaPackPayPalUnlimitedClickEvent : IEvent, IWizardSessionId
    {
        public MegaPackPayPalUnlimitedClickEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
