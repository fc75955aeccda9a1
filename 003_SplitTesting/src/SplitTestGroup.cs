/*
 * A split-test group identified only by its name. Equality, hashing and both operators use
 * GroupName, so separate instances with the same name match in dictionaries and Contains checks.
 */
using System;

namespace SplitTesting
{
    public sealed class SplitTestGroup
    {
        /// <summary>
        /// Each access builds a new instance, which still equals any other group named "None".
        /// </summary>
        public static SplitTestGroup None => new SplitTestGroup("None");
        public SplitTestGroup(string groupName)
        {
            GroupName = groupName;
        }

        public string GroupName { get; }

        public override string ToString()
        {
            return GroupName;
        }

        public static bool operator ==(SplitTestGroup obj1, SplitTestGroup obj2)
        {
            // Static Object.Equals returns true for two nulls and false for one null, and
            // otherwise calls the override below.
            return Equals(obj1, obj2);
        }

        public static bool operator !=(SplitTestGroup obj1, SplitTestGroup obj2)
        {
            return !(obj1 == obj2);
        }

        public override bool Equals(Object obj)
        {
            return obj is SplitTestGroup other && GroupName == other.GroupName;
        }

        public override int GetHashCode()
        {
            return -528381089 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(GroupName);
        }
    }
}
