/*
 * Builds the premium pack offers from the subscription prices it is given.
 */
using System.Collections.Generic;
using Monetization.Payments.PriceProvidersInterfaces;

namespace Monetization.Payments
{
	public interface IFvdPackOffersFactory
	{
		IEnumerable<IOffer> GetPremiumPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
	}
}
