namespace Monetization.Services.TextProviders
{
    /// <summary>
    /// The key dialog's texts: the validation messages with a title, thanking for the named pack.
    /// </summary>
    public interface IAlreadyHaveKeyTextProvider : IKeyValidationTextProvider
    {
        string PackName { get; set; }
        string Title { get; }
    }
}
