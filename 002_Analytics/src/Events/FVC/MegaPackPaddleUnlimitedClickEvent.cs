using System;

namespace Analytics.Events.FVC
{
    /// <summary>
    ///     Событие о нажатии на кнопку перехода на страницу покупки в окне покупки
    /// </summary>
    public class MegaPackPaddleUnlimitedClickEvent : IEvent, IWizardSessionId
    {
        public MegaPackPaddleUnlimitedClickEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
