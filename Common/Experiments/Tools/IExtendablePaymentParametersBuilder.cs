namespace Common.Experiments.Tools
{
    /// <summary>
    /// Gathers the parameters the host adds to payment links; the host provides it.
    /// </summary>
    public interface IExtendablePaymentParametersBuilder
    {
        void SetAdditionalParameter(string name, string value);
    }
}
