namespace Monetization.Payments
{
    public enum PackType
    {
        /// <summary>
        /// The KingLevel pack.
        /// Use it when you want to buy all packs as one purchase.
        /// </summary>
        KingLevel,

        /// <summary>
        /// Super sale pack.
        /// </summary>
        SuperSale,

        /// <summary>
        /// The Gold pack.
        /// </summary>
        Gold,

        /// <summary>
        /// The RemoveBranding pack.
        /// </summary>
        RemoveBranding,

        /// <summary>
        /// The Subtitles pack.
        /// </summary>
        Subtitles,

        /// <summary>
        /// The SuperSpeed pack.
        /// </summary>
        SuperSpeed,

        /// <summary>
        /// The Web pack.
        /// </summary>
        Web,

        /// <summary>
        /// The Mp3 pack.
        /// </summary>
        Mp3,

        /// <summary>
        /// The Mega pack.
        /// </summary>
        Mega,

        /// <summary>
        /// The post sale offer pack. 
        /// </summary>
        PremiumSupport,

        /// <summary>
        /// The InfiniteAccess pack.
        /// </summary>
        Infinite,

        /// <summary>
        /// The PremiumAccess pack.
        /// </summary>
        Premium,

        /// <summary>
        /// The ConversionPremium pack;
        /// </summary>
        ConversionPremium,

        /// <summary>
        /// The RemoveBranding pack.
        /// </summary>
        FvdRemoveBranding,
        All,
        DravotoVideoDownloader,
        FoundlingRecallFEPack,
        GoldPack,
        MegaPack,
        SubsPack,
        TurboPack,
        SuperSalePack = SuperSale,
        WebPack = Web,
    }
}
