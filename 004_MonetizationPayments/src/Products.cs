using System;

namespace Monetization.Payments
{
    public enum Products
    {
        Unknown                                             = 0,
        InfinitePackUnlimited                               = 1,
        InfinitePackOneYear                                 = 2,
        [Obsolete("must not use in FVC")]
        WebPackOneYear                                      = 3,
        [Obsolete("must not use in FVC")]
        GoldPackOneYear                                     = 4,
        [Obsolete("must not use in FVC")]
        RemoveBrandingPackOneYear                           = 5,
        [Obsolete("must not use in FVC")]
        SubtitlesPackOneYear                                = 6,
        [Obsolete("must not use in FVC")]
        SuperSpeedPackOneYear                               = 7,
        [Obsolete("must not use in FVC")]
        Mp3PackOneYear                                      = 8,
        [Obsolete("must not use in FVC")]
        FvcKingLevel                                        = 9,
        [Obsolete("must not use in FVC")]
        GoldPackOneMonthSubscription                        = 10,
        [Obsolete("must not use in FVC")]
        GoldPackSixMonthsSubscription                       = 11,
        [Obsolete("must not use in FVC")]
        GoldPackOneMonthPreselected                         = 12,
        [Obsolete("must not use in FVC")]
        GoldPackSixMonthsPreselected                        = 13,
        [Obsolete("must not use in FVC")]
        SuperSpeedPackOneMonthSubscription                  = 14,
        [Obsolete("must not use in FVC")]
        SuperSpeedPackSixMonthsSubscription                 = 15,
        [Obsolete("must not use in FVC")]
        SuperSpeedPackOneMonthPreselected                   = 16,
        [Obsolete("must not use in FVC")]
        SuperSpeedPackSixMonthsPreselected                  = 17,
        [Obsolete("must not use in FVC")]
        WebPackOneMonthSubscription                         = 18,
        [Obsolete("must not use in FVC")]
        WebPackSixMonthsSubscription                        = 19,
        [Obsolete("must not use in FVC")]
        WebPackOneMonthPreselected                          = 20,
        [Obsolete("must not use in FVC")]
        WebPackSixMonthsPreselected                         = 21,
        [Obsolete("must not use in FVC")]
        MegaPackOneMonthPreselected                         = 22,
        [Obsolete("must not use in FVC")]
        MegaPackSixMonthsPreselected                        = 23,
        [Obsolete("must not use in FVC")]
        Mp3PackOneMonthSubscription                         = 24,
        [Obsolete("must not use in FVC")]
        Mp3PackSixMonthsSubscription                        = 25,
        [Obsolete("must not use in FVC")]
        Mp3PackOneMonthPreselected                          = 26,
        [Obsolete("must not use in FVC")]
        Mp3PackSixMonthsPreselected                         = 27,
        [Obsolete("must not use in FVC")]
        RemoveBrandingPackOneMonthSubscription              = 28,
        [Obsolete("must not use in FVC")]
        RemoveBrandingPackSixMonthsSubscription             = 29,
        [Obsolete("must not use in FVC")]
        RemoveBrandingPackOneMonthPreselected               = 30,
        [Obsolete("must not use in FVC")]
        RemoveBrandingPackSixMonthsPreselected              = 31,
        [Obsolete("must not use in FVC")]
        SubtitlesPackOneMonthSubscription                   = 32,
        [Obsolete("must not use in FVC")]
        SubtitlesPackSixMonthsSubscription                  = 33,
        [Obsolete("must not use in FVC")]
        SubtitlesPackOneMonthPreselected                    = 34,
        [Obsolete("must not use in FVC")]
        SubtitlesPackSixMonthsPreselected                   = 35,
        [Obsolete("must not use in FVC")]
        RemoveBrandingPackNewDesignOneMonthSubscription     = 36,
        [Obsolete("must not use in FVC")]
        RemoveBrandingPackNewDesignSixMonthsSubscription    = 37,
        [Obsolete("must not use in FVC")]
        RemoveBrandingPackNewDesignUnlimited                = 38,
        [Obsolete("must not use in FVC")]
        RemoveBrandingPackOneMonthSubscriptionPromotion     = 39,
        [Obsolete("must not use in FVC")]
        RemoveBrandingPackSixMonthsSubscriptionPromotion    = 40,
        [Obsolete("must not use in FVC")]
        SubtitlesPackOneMonthSubscriptionPromotion          = 41,
        [Obsolete("must not use in FVC")]
        SubtitlesPackSixMonthsSubscriptionPromotion         = 42,
        [Obsolete("must not use in FVC")]
        WebPackOneMonthSubscriptionPromotion                = 43,
        [Obsolete("must not use in FVC")]
        WebPackSixMonthsSubscriptionPromotion               = 44,
        [Obsolete("must not use in FVC")]
        SuperSpeedPackOneMonthSubscriptionPromotion         = 45,
        [Obsolete("must not use in FVC")]
        SuperSpeedPackSixMonthsSubscriptionPromotion        = 46,
        [Obsolete("must not use in FVC")]
        Mp3PackOneMonthSubscriptionPromotion                = 47,
        [Obsolete("must not use in FVC")]
        Mp3PackSixMonthsSubscriptionPromotion               = 48,
        [Obsolete("must not use in FVC")]
        GoldPackOneMonthSubscriptionPromotion               = 49,
        [Obsolete("must not use in FVC")]
        GoldPackSixMonthsSubscriptionPromotion              = 50,
        [Obsolete("must not use in FVC")]
        MegaPackOneMonthSubscriptionPomotion                = 51,
        [Obsolete("must not use in FVC")]
        MegaPackSixMonthsSubscriptionPomotion               = 52,
        [Obsolete("must not use in FVC")]
        MegaPackTrialOneWeekSubscriptionExWs218             = 53,
        [Obsolete("must not use in FVC")]
        MegaPackOneWeekSubscriptionPromotion10ExWs218       = 54, 
        MegaPackUnlimited                                   = 55,
        MegaPackEverywhereUnlimited                         = 56,
        WebPackUnlimited                                    = 57,
        MegaPackEverywhereSale                              = 58,
        WebPackSale                                         = 59,
        GoldPackUnlimited                                   = 60,
        GoldPackSale                                        = 61,
        RemoveBrandingPackUnlimited                         = 62,
        RemoveBrandingPackSale                              = 63,
        SubtitlesPackUnlimited                              = 64,
        SubtitlesPackSale                                   = 65,
        SuperSpeedPackUnlimited                             = 66,
        SuperSpeedPackSale                                  = 67,
        Mp3PackUnlimited                                    = 68,
        Mp3PackSale                                         = 69,
        SuperSalePack                                       = 70,
        FvcExitOffer                                        = 71,
        MegaPackOneMonthSubscription                        = 72,
        MegaPackSixMonthsSubscription                       = 73,
        RemoveBrandingPackOneWeekSubscriptionPromotion      = 74,
        RemoveBrandingPackOneMonthSecondPositionSubscriptionPromotion = 75,
        SubtitlesPackOneWeekSubscriptionPromotion = 76,
        SubtitlesPackOneMonthSecondPositionSubscriptionPromotion = 77,
        WebPackOneWeekSubscriptionPromotion = 78,
        WebPackOneMonthSecondPositionSubscriptionPromotion = 79,
        SuperSpeedPackOneWeekSubscriptionPromotion = 80,
        SuperSpeedPackOneMonthSecondPositionSubscriptionPromotion = 81,
        Mp3PackOneWeekSubscriptionPromotion = 82,
        Mp3PackOneMonthSecondPositionSubscriptionPromotion = 83,
        GoldPackOneWeekSubscriptionPromotion = 84,
        GoldPackOneWeekSubscriptionUnlimited = 85,
        GoldPackOneMonthSecondPositionSubscriptionPromotion = 86,
        GoldPackOneMonthSubscriptionUnlimited               = 87,
        MegaPackEverywhereOneWeekSubscription = 88,
        MegaPackEverywhereOneWeekSubscriptionUnlimited = 89,
        MegaPackEverywhereOneMonthSubscription = 90,
        MegaPackEverywhereOneMonthSubscriptionUnlimited = 91,
        MegaPackEverywhereExitOffer = 92,
        MegaPackWeeklySubscriptionGiftCard = 93,
        MegaPackTrialOneWeekSubscription = 94,
        MegaPackWithoutSubscriptionUnlimited = 95,
        MegaPackWithoutSubscriptionOneYear = 96,
        MegaPackWithoutSubscriptionExitOffer = 97,                  
        MegaPackWithoutSubscriptionSale = 98,                  
        MegaPackEverywhereOneMonth60HonestSubscription = 99, 
        MegaPackEverywhereOneMonth20HonestSubscription = 100,
        RemoveBrandingPackOneWeekTrial = 101,
        SuperSpeedPackOneWeekTrial = 102,
        GoldPackOneWeekTrial = 103,
        SubtitlesPackOneWeekTrial = 104,
        Mp3PackOneWeekTrial = 105,
        WebPackOneWeekTrial = 106,
        MegaPackTrialOneWeekSubscriptionAsFirstPeriod = 107,
        MegaPackEverywhereSale40 = 108,
        MegaPackEverywhereSale50 = 109,
        MegaPackEverywhereExitOffer10 = 110,
        MegaPackEverywhereExitOffer30 = 111,
        MegaPackEverywhereExitOffer40 = 112,
        MegaPackEverywhereUnlimited80 = 113,
        MegaPackEverywhereUnlimited100 = 114,
        MegaPackTrialOneWeekSubscriptionAsFirstPeriod30 = 115,
        MegaPackZeroSubscriptionInitial = 116,
        MegaPackTrialOneWeekSubscriptionAsFirstPeriod40 = 117,
        MegaPackEverywhereOneMonthHonestSubscription30 = 118,
        MegaPackEverywhereOneMonthHonestSubscription40 = 119,
        MegaPackEverywhereLifeTime50 = 120,
        MegaPackEverywhereLifeTime40 = 121,
        MegaPackEverywhereSale30 = 122,
        MegaPackEverywhereSale20 = 123,
        MegaPackTrialOneWeekSubscriptionAsFirstPeriod5 = 124,
        MegaPackTrialOneWeekSubscriptionAsFirstPeriod01 = 125,
        PremiumUnlimited = 126,
        [Obsolete("must not use in FVD")]
        PremiumOneYear = 127,
        PremiumSale = 128,
        [Obsolete("must not use in FVD")]
        ConversionPremiumUnlimited = 129,
        [Obsolete("must not use in FVD")]
        ConversionPremiumOneYear = 130,
        [Obsolete("must not use in FVD")]
        ConversionPremiumSale = 131,
        [Obsolete("must not use in FVD")]
        FvdRemoveBrandingPackUnlimited = 132,
        [Obsolete("must not use in FVD")]
        FvdRemoveBrandingPackOneYear = 133,
        FvdRemoveBrandingPackSale = 134,
        FvdKingLevel = 135,
        [Obsolete("must not use in FVD")]
        FvdRemoveBrandingSubscriptionMonth = 136,
        [Obsolete("must not use in FVD")]
        FvdPremiumPackSubscriptionMonth = 137,
        FvdPremiumPackSubscriptionMonthSecondVer = 138,
        FvdPremiumPackSubscriptionSixMonthSecondVer = 139,
        MegaPackOneYear = 140,
        DownloadInsuranceService = 141,
        ProgramActivationKey = 142,
        TechnicalSupport = 143,
        PremiumSupportExitOffer = 144,
    }
}
