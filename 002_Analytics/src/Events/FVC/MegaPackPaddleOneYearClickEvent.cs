using System;

namespace Analytics.Events.FVC
{
    /// <summary>
    ///     Событие о клике по ссылке Paddle покупки пакета на 1 год в окне покупки
    /// </summary>
    public class MegaPackPaddleOneYearClickEvent : IEvent, IWizardSessionId
    {
        public MegaPackPaddleOneYearClickEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
