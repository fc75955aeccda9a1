/*
 * Hands out a pack-through-exit-offer selling wizard through CreateInstance.
 */
namespace Monetization.Wizards.ExitOffer
{
    public interface IPackThroughExitOfferSellingWizardFactory
    {
        IPackThroughExitOfferSellingWizard CreateInstance();
    }
}
