/*
 * Builds a one-step FastSpring payment link. It maps the offer's product to a store id and passes
 * the total price, the session id as a string and the currency code, then sets the session GUID
 * before generating the link.
 */
using Common.Tools;
using Monetization.Payments.PriceProvidersInterfaces;
using System;

namespace Monetization.Payments
{
	public class FacFastSpringLinkGenerator : ILinkGenerator
	{
		public string GenerateLinkFor(IPaymentInfo paymentInfo)
		{
			var paymentBuilder = FastSpringPayment.CreateOneStepPayment(GetProductId(paymentInfo.Offer.Product), null, paymentInfo.Offer.TotalPrice,
				paymentInfo.PaymentSessionId.ToString(), paymentInfo.Offer.Currency.ToCurrencyCode());
			paymentBuilder.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
			return paymentBuilder.GenerateLink();
		}

		private static string GetProductId(Products product)
		{
			// Only two products are mapped. None throws InvalidOperationException and any other
			// product throws ArgumentOutOfRangeException, so a new offer needs a case here.
			switch (product)
			{
				case Products.DravotoAudioConverterUnlimited:
					return "dravotoaudioconverterinfinitepackunlimited";
				case Products.DravotoAudioConverter1Year:
					return "dravotoaudioconverterinfinitepack1year";
				case Products.None:
					throw new InvalidOperationException("Unknown product");
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
