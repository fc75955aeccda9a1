namespace Common
{
    /// <summary>
    /// The application's settings that the selling wizards read and change; the host keeps them.
    /// </summary>
    public class ApplicationSettings
    {
        public bool IsSurveyAlreadyShown { get; set; }
        public bool IsPremiumSupportPurchased { get; set; }
    }
}
