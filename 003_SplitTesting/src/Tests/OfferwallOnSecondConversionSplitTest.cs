/*
 * A two-group split test (Enabled, Disabled) that the service rolls, persists under its storage
 * key and hands back through Init.
 */
using System.Collections.Generic;

namespace SplitTesting.Tests
{
    public class OfferwallOnSecondConversionSplitTest : ISplitTest
    {
        public void Init(SplitTestGroup currentGroup)
        {
            CurrentGroup = currentGroup;
        }

        public string Identifier { get; } = "OfferwallOnSecondConversion";

        public string StorageKey { get; } = "offerwallOnSecondConversion";
        public string PaymentParametersIdentifier { get; } = "OfferwallOnSecondConversion";
        public SplitTestGroup CurrentGroup { get; private set; }

        /// <summary>
        /// TestGroups reuses the static Groups objects, which satisfies the service's check that
        /// every declared field appears here.
        /// </summary>
        public IEnumerable<SplitTestGroup> TestGroups { get; } = new[]
                { Groups.Enabled, Groups.Disabled };

        /// <summary>
        /// Each field name must equal its GroupName, because the service compares the two at
        /// registration.
        /// </summary>
        public class Groups
        {
            public static SplitTestGroup Enabled = new SplitTestGroup("Enabled");
            public static SplitTestGroup Disabled = new SplitTestGroup("Disabled");
        }
    }
}
