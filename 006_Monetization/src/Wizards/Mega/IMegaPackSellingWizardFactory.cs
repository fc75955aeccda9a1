/*
 * Creates a mega pack wizard for the place its purchase form opened from.
 */
namespace Monetization.Wizards.Mega
{
	public interface IMegaPackSellingWizardFactory
	{
		IMegaPackSellingWizard CreateInstance(MegaPackPurchaseFormSource purchaseFormSource);
	}
}
