/*
 * Drives the exit offer's screens. It takes the offer and key handlers at initialization, switches
 * among the offer, key entry, waiting for a key and success, and passes key check results on to
 * key entry.
 */
using Common.Tools;
using Monetization.ResultHandlers;

namespace Monetization.Services.KingLevel
{
    public interface IExitOfferSaleUiService
    {
        void InitializeViewModels(IOfferResultHandler offerHandler, IEnterKeyResultHandler enterKeyHandler);
        void ShowOffer();
        void ShowEnterKey();
        void ShowReceivedKey(string key);
        void ShowWaitingKey();
        void ShowEnterKeyInstalled(string key);
        void ApplyKeyValidationResult(KeyValidationResult keyValidationResult);
        void CloseEnterKey();
        void ShowSuccessDialog();
    }
}
