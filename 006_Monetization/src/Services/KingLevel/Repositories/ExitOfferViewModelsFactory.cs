/*
 * Builds each exit offer view model from the injected text providers and offers, making a new
 * instance on every call. It fulfils ISuperSalePackViewModelsFactory, the type
 * WaitingKeySaleUiService takes, and adds a waiting-key view model outside that interface.
 */
using System.Collections.Generic;
using System.Linq;
using Monetization.Payments;
using Monetization.Services.SuperSale;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.KingLevel;
using Monetization.ViewModels;

namespace Monetization.Services.KingLevel.Repositories
{
    /// <summary>
    /// Creates the exit offer's view models: the container titled with the purchase header, the view
    /// model of the first offer, key entry and the waiting for a key.
    /// </summary>
    public class ExitOfferViewModelsFactory : ISuperSalePackViewModelsFactory
    {
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly IExitOfferTextProvider _exitOfferTextProvider;
        /// <summary>
        /// Only the first offer is used, and the sequence is enumerated again on each
        /// CreateOfferViewModel call.
        /// </summary>
        private readonly IEnumerable<IOffer> _offers;

        public ExitOfferViewModelsFactory(IKeyValidationTextProvider keyValidationTextProvider,
            IExitOfferTextProvider exitOfferTextProvider, IEnumerable<IOffer> offers)
        {
            _keyValidationTextProvider = keyValidationTextProvider;
            _exitOfferTextProvider = exitOfferTextProvider;
            _offers = offers;
        }

        public ISuperSalePackStateViewModel CreatePackContainerViewModel()
        {
            // The container is titled only with the purchase header; ExitOfferSaleUiService sets
            // its waiting-key view model afterwards.
            return new ExitOfferStateViewModel(_exitOfferTextProvider.PurchaseHeader);
        }

        public ISingleOfferViewModel CreateOfferViewModel()
        {
            // First() throws InvalidOperationException when there are no offers, so an empty
            // sequence fails here rather than in the constructor.
            return new ExitOfferViewModel(_offers.First(), _exitOfferTextProvider);
        }

        public IEnterKeyViewModel CreateEnterKeyViewModel()
        {
            return new EnterKeyViewModel(_keyValidationTextProvider);
        }

        public IWaitingKeyViewModel CreateWaitingKeyViewModel()
        {
            // The waiting-key texts come from a WaitingKeyTextProvider created here, not from an
            // injected provider.
            return new WaitingKeyViewModel(new WaitingKeyTextProvider());
        }
    }
}
