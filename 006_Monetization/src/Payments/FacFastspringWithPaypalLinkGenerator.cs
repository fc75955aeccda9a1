/*
 * Builds a two-step test-store FastSpring payment link from the offer's product, price, currency
 * and session id. The session GUID is also set on the builder before the link is generated.
 */
using Common.Tools;
using Monetization.Payments.PriceProvidersInterfaces;
using System;

namespace Monetization.Payments
{
	public class FacFastspringWithPaypalLinkGenerator : ILinkGenerator
	{
		public string GenerateLinkFor(IPaymentInfo paymentInfo)
		{
			var paymentBuilder = FastSpringPayment.CreateTwoStepTestStorePayment(
				GetProductId(paymentInfo.Offer.Product),
				null,
				paymentInfo.Offer.TotalPrice,
				paymentInfo.PaymentSessionId.ToString(),
				paymentInfo.Offer.Currency.ToCurrencyCode());
			paymentBuilder.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
			return paymentBuilder.GenerateLink();
		}

		private static string GetProductId(Products product)
		{
			// Maps the same two products as the one-step generator but returns different store
			// ids. None throws InvalidOperationException and every other product throws
			// ArgumentOutOfRangeException.
			switch (product)
			{
				case Products.DravotoAudioConverterUnlimited:
					return "dravotoaudioconverterinfinitepackunlimitedppt";
				case Products.DravotoAudioConverter1Year:
					return "dravotoaudioconverterinfinitepack1yearppt";
				case Products.None:
					throw new InvalidOperationException("Unknown product");
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
