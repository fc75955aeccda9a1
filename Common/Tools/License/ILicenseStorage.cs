namespace Common.Tools.License
{
    /// <summary>
    /// Keeps a pack's key between runs; the host provides it.
    /// </summary>
    public interface ILicenseStorage
    {
        string Read();
        void Save(string key);
        void Delete();
    }
}
