/*
 * A marker attribute usable on any target; its constructor takes a type but stores nothing.
 */
using System;

namespace SplitTesting
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class ShouldBeRemovedWithExperimentAttribute : Attribute
    {
        //This is a positional argument
        public ShouldBeRemovedWithExperimentAttribute(Type t)
        {

        }
    }
}
