namespace FmUpdater
{
    /// <summary>
    /// Represents result of operation.
    /// </summary>
    public enum OperationResult
    {
        /// <summary>
        /// Success
        /// </summary>
        Success,
        /// <summary>
        /// Failed
        /// </summary>
        Failed
    }
}
