/*
 * Runs a mega pack sale; HandlePayFromPrice takes an offer to pay for.
 */
using System;
using Monetization.Payments;

namespace Monetization.Wizards.Mega
{
	public interface IMegaPackSellingWizard
	{
		event Action Completed;
		void Start();
		void HandlePayFromPrice(IOffer offer);
	}
}
