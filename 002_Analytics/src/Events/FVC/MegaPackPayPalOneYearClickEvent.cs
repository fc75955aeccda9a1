using System;

namespace Analytics.Events.FVC
{
    /// <summary>
    ///     A click on the PayPal link that buys a one-year pack in the purchase window
    /// </summary>
    public class MegaPackPayPalOneYearClickEvent : IEvent, IWizardSessionId
    {
        public MegaPackPayPalOneYearClickEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
