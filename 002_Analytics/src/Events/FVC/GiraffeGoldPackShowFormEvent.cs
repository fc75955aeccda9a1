using System;

namespace Analytics.Events.FVC
{
    /// <summary>
    ///     The discount offer form was shown
    /// </summary>
    public class GiraffeGoldPackShowFormEvent : IEvent, IWizardSessionId
    {
        public GiraffeGoldPackShowFormEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
