/*
 * Runs a pack sale once Start is called and reports acceptance, decline and completion through
 * events.
 */
using System;

namespace Monetization.Wizards.ExitOffer
{
    public interface IPackThroughExitOfferSellingWizard
    {
        event Action Completed;
        event Action OfferDeclined;
        event Action OfferAccepted;
        void Start();
    }
}
