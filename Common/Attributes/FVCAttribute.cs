using System;

namespace Common.Attributes
{
    /// <summary>
    /// Marks what belongs to the video converter (FVC) only.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class FVCAttribute : Attribute
    {
    }
}
