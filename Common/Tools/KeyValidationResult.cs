namespace Common.Tools
{
    /// <summary>
    /// What the licence checker found out about a key.
    /// </summary>
    public class KeyValidationResult
    {
        public KeyValidationResult(bool isKeyValid, bool isKeyExpired, string key, bool isKeyBlackListed,
            bool isKeyActivatedOnOtherPc, bool isKeyInstalledOnCurrentPc)
        {
            IsKeyValid = isKeyValid;
            IsKeyExpired = isKeyExpired;
            Key = key;
            IsKeyBlackListed = isKeyBlackListed;
            IsKeyActivatedOnOtherPc = isKeyActivatedOnOtherPc;
            IsKeyInstalledOnCurrentPc = isKeyInstalledOnCurrentPc;
        }

        public bool IsKeyValid { get; }
        public bool IsKeyExpired { get; }
        public string Key { get; }
        public bool IsKeyBlackListed { get; }
        public bool IsKeyActivatedOnOtherPc { get; }
        public bool IsKeyInstalledOnCurrentPc { get; }

        /// <summary>
        /// A key can be accepted when it is valid, not expired, not blacklisted and not activated on
        /// another PC, the rule a pack's licence applies too.
        /// </summary>
        public bool CanAcceptKey => IsKeyValid && !IsKeyExpired && !IsKeyBlackListed && !IsKeyActivatedOnOtherPc;
    }
}
