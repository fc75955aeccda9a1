namespace Monetization.Wizards
{
    /// <summary>
    /// Where the mega pack's purchase form was opened from.
    /// </summary>
    public enum MegaPackPurchaseFormSource
    {
        FromHelpMenu,
        FromMainWindowPromotion,
        FromConversionWindow,
        FromTrayOffer,
        FromExit
    }

    public static class MegaPackPurchaseFormSourceExtensions
    {
        /// <summary>
        /// These strings are analytics values and payment parameters, so renaming one changes what
        /// gets reported.
        /// </summary>
        public static string ToAnalyticsString(this MegaPackPurchaseFormSource source)
        {
            switch (source)
            {
                case MegaPackPurchaseFormSource.FromHelpMenu:
                    return "help_menu";
                case MegaPackPurchaseFormSource.FromMainWindowPromotion:
                    return "main_window_promotion";
                case MegaPackPurchaseFormSource.FromConversionWindow:
                    return "conversion_window";
                case MegaPackPurchaseFormSource.FromTrayOffer:
                    return "tray_offer";
                case MegaPackPurchaseFormSource.FromExit:
                    return "exit";
                default:
                    return string.Empty;
            }
        }
    }
}
