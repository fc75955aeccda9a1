/*
 * Prepares the process-wide SplitTests facade with one split test and no randomness. An in-memory
 * storage already holds the wanted group under the split test's key, no remote experiments are
 * offered, and the random source always picks its lowest value, so the group is set by the test
 * alone. Since the facade is process-wide, tests run one after another.
 */
using System.Collections.Generic;
using SplitTesting;
using SplitTesting.Tests;
using Toggling.Experiments;

namespace Tests.Helpers
{
    /// <summary>
    /// Initialises the process-wide SplitTests facade, as the host does at start, with the offerwall
    /// split test stored in the given group.
    /// </summary>
    public static class SplitTestsState
    {
        private class Storage : IVariantStorage
        {
            private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
            public void Save(string key, string value) => _values[key] = value;
            /// <summary>
            /// Throws KeyNotFoundException for a key never saved; ValueExists tells beforehand.
            /// </summary>
            public string Load(string key) => _values[key];
            public bool ValueExists(string key) => _values.ContainsKey(key);
        }

        private class NoRemoteExperiments : IRemoteExperimentsProvider<IExperimentVariantsData>
        {
            /// <summary>
            /// Returns an empty list for any experiment names, so there are no remote
            /// distributions.
            /// </summary>
            public IList<IExperimentDistributionData<IExperimentVariantsData>> GetDistributions(params string[] experimentNames) =>
                new List<IExperimentDistributionData<IExperimentVariantsData>>();
        }

        private class FirstRandom : IRandom
        {
            /// <summary>
            /// Always the lower bound, so any random choice is the same on every run.
            /// </summary>
            public int Next(int min, int max) => min;
        }

        public static void UseOfferwallGroup(SplitTestGroup group)
        {
            var storage = new Storage();
            // The group name is saved before Initialize runs, under the key of the same split test
            // type that is then added.
            storage.Save(new OfferwallOnSecondConversionSplitTest().StorageKey, group.GroupName);
            var service = new SplitTestingService(storage, new NoRemoteExperiments(), new FirstRandom());
            service.AddSplitTest<OfferwallOnSecondConversionSplitTest>();
            service.Initialize();
            // Clear comes before InitWith, replacing whatever service an earlier test gave the
            // facade.
            SplitTests.Clear();
            SplitTests.InitWith(service);
        }
    }
}
