namespace Monetization.Services
{
    /// <summary>
    /// Reports each activated key; the host provides it.
    /// </summary>
    public interface IKeyActivationStatisticsSender
    {
        void SendKeyActivation(string key);
    }
}
