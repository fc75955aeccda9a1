using System;

namespace Common.Annotations
{
    /// <summary>
    /// Marks a value that may be null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class CanBeNullAttribute : Attribute
    {
    }
}
