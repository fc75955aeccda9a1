/*
 * Drives SplitTestingService through in-memory fakes for variant storage, remote distributions and
 * random numbers, and checks how each registered split test gets its group. The expected
 * precedence is a remote forced variant first, then a stored group that still exists, then a roll
 * over the remote weights, the test's own default weights or equal weights. A service needs its
 * AddSplitTest calls and then a single Initialize before groups are read. The tests also cover the
 * static SplitTests facade and the exceptions thrown when that order is broken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SplitTesting;
using SplitTesting.Tests;
using Toggling.Experiments;
using Xunit;

namespace Tests.SplitTesting
{
    public class SplitTestingServiceTests
    {
        /// <summary>
        /// Dictionary-backed storage: Load uses the indexer and so throws KeyNotFoundException for
        /// a missing key, and tests seed or inspect Values directly.
        /// </summary>
        private class Storage : IVariantStorage
        {
            public readonly Dictionary<string, string> Values = new Dictionary<string, string>();
            public void Save(string key, string value) => Values[key] = value;
            public string Load(string key) => Values[key];
            public bool ValueExists(string key) => Values.ContainsKey(key);
        }

        private class Variant : IExperimentVariantsData
        {
            public string Name { get; set; }
            public int Weight { get; set; }
        }

        /// <summary>
        /// A remote distribution in which ForcedVariantName pins a group by name and VariantModels
        /// supply weights; the tests leave one or the other unset.
        /// </summary>
        private class Distribution : IExperimentDistributionData<IExperimentVariantsData>
        {
            public string Name { get; set; }
            public string ForcedVariantName { get; set; }
            public IEnumerable<IExperimentVariantsData> VariantModels { get; set; }
        }

        private class Remote : IRemoteExperimentsProvider<IExperimentVariantsData>
        {
            /// <summary>
            /// Tests add distributions here, and GetDistributions returns only those whose Name is
            /// among the requested identifiers, so an unregistered experiment gets an empty list.
            /// </summary>
            public readonly List<IExperimentDistributionData<IExperimentVariantsData>> Distributions =
                new List<IExperimentDistributionData<IExperimentVariantsData>>();
            public IList<IExperimentDistributionData<IExperimentVariantsData>> GetDistributions(params string[] experimentNames) =>
                Distributions.Where(d => experimentNames.Contains(d.Name)).ToList();
        }

        /// <summary>
        /// This nested name hides System.Random inside the test class. Next ignores min, returns
        /// the preset Value and records the max it was asked for, which the tests read as the total
        /// weight.
        /// </summary>
        private class Random : IRandom
        {
            public int Value;
            public int LastMax;
            public int Next(int min, int max)
            {
                LastMax = max;
                return Value;
            }
        }

        /// <summary>
        /// Carries its own weights, A = 1 and B = 3, for when no remote weights exist; Init keeps
        /// whatever group the service assigns.
        /// </summary>
        private class WeightedTest : ISplitTest, IDefaultDistribution
        {
            public void Init(SplitTestGroup currentGroup) => CurrentGroup = currentGroup;
            public string Identifier => "Weighted";
            public string StorageKey => "weighted";
            public string PaymentParametersIdentifier => "Weighted";
            public SplitTestGroup CurrentGroup { get; private set; }
            public IEnumerable<SplitTestGroup> TestGroups => new[] { Groups.A, Groups.B };
            public Dictionary<SplitTestGroup, int> DefaultDistribution =>
                new Dictionary<SplitTestGroup, int> { { Groups.A, 1 }, { Groups.B, 3 } };

            public class Groups
            {
                public static SplitTestGroup A = new SplitTestGroup("A");
                public static SplitTestGroup B = new SplitTestGroup("B");
            }
        }

        /// <summary>
        /// Its only group is held in the field On but named "Enabled"; ServiceChecksThrow expects
        /// AddSplitTest to reject this test.
        /// </summary>
        private class MisnamedGroupTest : ISplitTest
        {
            public void Init(SplitTestGroup currentGroup) { }
            public string Identifier => "Misnamed";
            public string StorageKey => "misnamed";
            public string PaymentParametersIdentifier => "Misnamed";
            public SplitTestGroup CurrentGroup => null;
            public IEnumerable<SplitTestGroup> TestGroups => new[] { Groups.On };

            public class Groups
            {
                public static SplitTestGroup On = new SplitTestGroup("Enabled");
            }
        }

        /// <summary>
        /// Its Identifier contains a space and '!', and ServiceChecksThrow expects Initialize, not
        /// AddSplitTest, to reject it.
        /// </summary>
        private class BadIdentifierTest : ISplitTest
        {
            public void Init(SplitTestGroup currentGroup) { }
            public string Identifier => "Bad identifier!";
            public string StorageKey => "bad";
            public string PaymentParametersIdentifier => "Bad";
            public SplitTestGroup CurrentGroup => null;
            public IEnumerable<SplitTestGroup> TestGroups => new[] { Groups.Only };

            public class Groups
            {
                public static SplitTestGroup Only = new SplitTestGroup("Only");
            }
        }

        /// <summary>
        /// Shared by every service a test builds; xUnit makes a new class instance per test, so
        /// nothing here carries over between tests.
        /// </summary>
        private readonly Storage _storage = new Storage();
        private readonly Remote _remote = new Remote();
        private readonly Random _random = new Random();

        /// <summary>
        /// Builds a service from the shared fakes, registers one test type and initializes it;
        /// tests that subscribe to service events do so before Initialize and therefore build the
        /// service themselves.
        /// </summary>
        private SplitTestingService Initialized<T>() where T : class, ISplitTest, new()
        {
            var service = new SplitTestingService(_storage, _remote, _random);
            service.AddSplitTest<T>();
            service.Initialize();
            return service;
        }

        [Fact]
        public void RemoteWeightsDecideTheRolledGroupAndItIsStored()
        {
            // Weights 30 and 70 sum to 100, the max the random fake must be asked for. Value 30
            // lies past Enabled's share [0, 30), so Disabled is expected, as a cumulative walk
            // over the weights gives.
            _remote.Distributions.Add(new Distribution
            {
                Name = "OfferwallOnSecondConversion",
                VariantModels = new[] { new Variant { Name = "Enabled", Weight = 30 }, new Variant { Name = "Disabled", Weight = 70 } }
            });
            _random.Value = 30;
            var rolled = new List<ISplitTest>();
            var service = new SplitTestingService(_storage, _remote, _random);
            service.SplitTestRolledFirstTime += rolled.Add;
            service.AddSplitTest<OfferwallOnSecondConversionSplitTest>();
            service.Initialize();

            Assert.Equal(100, _random.LastMax);
            Assert.Same(OfferwallOnSecondConversionSplitTest.Groups.Disabled,
                service.GetSplitTest<OfferwallOnSecondConversionSplitTest>().CurrentGroup);
            // The rolled group's name is saved under the test's storage key, while the remote
            // distribution was matched by the test's identifier.
            Assert.Equal("Disabled", _storage.Values["offerwallOnSecondConversion"]);
            // A first roll raises SplitTestRolledFirstTime exactly once.
            Assert.Single(rolled);
        }

        [Fact]
        public void ForcedVariantWinsOverTheStoredGroupAndFinishesTheTest()
        {
            // Stored Disabled against forced Enabled: the forced variant must replace the stored
            // group, overwrite storage and raise SplitTestFinished once.
            _storage.Values["offerwallOnSecondConversion"] = "Disabled";
            _remote.Distributions.Add(new Distribution { Name = "OfferwallOnSecondConversion", ForcedVariantName = "Enabled" });
            var finished = new List<ISplitTest>();
            var service = new SplitTestingService(_storage, _remote, _random);
            service.SplitTestFinished += finished.Add;
            service.AddSplitTest<OfferwallOnSecondConversionSplitTest>();
            service.Initialize();

            Assert.Same(OfferwallOnSecondConversionSplitTest.Groups.Enabled,
                service.GetSplitTest<OfferwallOnSecondConversionSplitTest>().CurrentGroup);
            Assert.Single(finished);
            Assert.Equal("Enabled", _storage.Values["offerwallOnSecondConversion"]);
        }

        [Fact]
        public void StoredGroupIsKeptWithoutRolling()
        {
            // The remote weights offer only Disabled, yet the stored Enabled is kept, and
            // WasRolled reports true for a stored group as well.
            _storage.Values["offerwallOnSecondConversion"] = "Enabled";
            _remote.Distributions.Add(new Distribution
            {
                Name = "OfferwallOnSecondConversion",
                VariantModels = new[] { new Variant { Name = "Disabled", Weight = 1 } }
            });
            var service = Initialized<OfferwallOnSecondConversionSplitTest>();

            Assert.Same(OfferwallOnSecondConversionSplitTest.Groups.Enabled,
                service.GetSplitTest<OfferwallOnSecondConversionSplitTest>().CurrentGroup);
            Assert.True(service.WasRolled<OfferwallOnSecondConversionSplitTest>());
        }

        [Fact]
        public void WithoutRemoteWeightsTheTestsDefaultDistributionIsRolled()
        {
            // No remote data, so WeightedTest's default weights 1 + 3 = 4 become the max; value 1
            // is past A's share [0, 1) and lands on B.
            _random.Value = 1;
            var service = Initialized<WeightedTest>();

            Assert.Equal(4, _random.LastMax);
            Assert.Same(WeightedTest.Groups.B, service.GetSplitTest<WeightedTest>().CurrentGroup);
        }

        [Fact]
        public void WithoutAnyDistributionEveryGroupWeighsTheSame()
        {
            // Without remote or default weights both groups weigh 1, which gives a max of 2, and
            // value 0 picks the first group, Enabled.
            _random.Value = 0;
            var service = Initialized<SpeedBeforeLogoFoundlingSplitTest>();

            Assert.Equal(2, _random.LastMax);
            Assert.Same(SpeedBeforeLogoFoundlingSplitTest.Groups.Enabled,
                service.GetSplitTest<SpeedBeforeLogoFoundlingSplitTest>().CurrentGroup);
        }

        [Fact]
        public void SplitTestsFacadeReadsTheServiceItWasInitialisedWith()
        {
            _storage.Values["offerwallOnSecondConversion"] = "Enabled";
            // SplitTests is static, so it is cleared before use and again in finally; otherwise
            // the service set up here would stay visible to other tests.
            SplitTests.Clear();
            SplitTests.InitWith(Initialized<OfferwallOnSecondConversionSplitTest>());
            try
            {
                // WasAdded answers from the registered tests only: OfferwallOnSecondConversion was
                // added and SpeedBeforeLogoFoundling was not.
                Assert.True(SplitTests.WasAdded<OfferwallOnSecondConversionSplitTest>());
                Assert.False(SplitTests.WasAdded<SpeedBeforeLogoFoundlingSplitTest>());
                Assert.Equal(OfferwallOnSecondConversionSplitTest.Groups.Enabled,
                    SplitTests.GetSplitTestGroupFor<OfferwallOnSecondConversionSplitTest>());
            }
            finally
            {
                SplitTests.Clear();
            }
        }

        [Fact]
        public void ServiceChecksThrow()
        {
            var service = new SplitTestingService(_storage, _remote, _random);
            // Reading a group before Initialize, adding or initializing again after it, and
            // reading a test that was never added each throw. Assert.Throws matches the exact
            // type, so both Throws<Exception> cases need a plain Exception, not a subclass.
            Assert.Throws<InvalidOperationException>(() => service.GetSplitTest<SpeedBeforeLogoFoundlingSplitTest>());
            Assert.Throws<Exception>(() => service.AddSplitTest<MisnamedGroupTest>());

            service.AddSplitTest<SpeedBeforeLogoFoundlingSplitTest>();
            service.Initialize();
            Assert.Throws<InvalidOperationException>(() => service.AddSplitTest<OfferwallOnSecondConversionSplitTest>());
            Assert.Throws<InvalidOperationException>(() => service.Initialize());
            Assert.Throws<ArgumentException>(() => service.GetSplitTest<OfferwallOnSecondConversionSplitTest>());

            // A second service is needed because the first one is already initialized and would
            // refuse AddSplitTest.
            var withBadIdentifier = new SplitTestingService(_storage, _remote, _random);
            withBadIdentifier.AddSplitTest<BadIdentifierTest>();
            Assert.Throws<Exception>(() => withBadIdentifier.Initialize());
        }

        [Fact]
        public void RemoteWeightsThatAreAllZeroCannotBeRolled()
        {
            // Weights summing to 0 leave nothing to roll: Initialize must throw
            // InvalidOperationException before anything is stored.
            _remote.Distributions.Add(new Distribution
            {
                Name = "OfferwallOnSecondConversion",
                VariantModels = new[] { new Variant { Name = "Enabled", Weight = 0 }, new Variant { Name = "Disabled", Weight = 0 } }
            });
            var service = new SplitTestingService(_storage, _remote, _random);
            service.AddSplitTest<OfferwallOnSecondConversionSplitTest>();

            Assert.Throws<InvalidOperationException>(() => service.Initialize());
            Assert.Empty(_storage.Values);
        }

        [Fact]
        public void StoredGroupThatNoLongerExistsIsRolledAgain()
        {
            // A stored name that matches no group is treated as absent: with value 1 over equal
            // weights the second group, Disabled, is rolled, stored and reported as a first roll.
            _storage.Values["speedBeforeLogoFoundling"] = "Removed";
            _random.Value = 1;
            var rolled = new List<ISplitTest>();
            var service = new SplitTestingService(_storage, _remote, _random);
            service.SplitTestRolledFirstTime += rolled.Add;
            service.AddSplitTest<SpeedBeforeLogoFoundlingSplitTest>();
            service.Initialize();

            Assert.Same(SpeedBeforeLogoFoundlingSplitTest.Groups.Disabled,
                service.GetSplitTest<SpeedBeforeLogoFoundlingSplitTest>().CurrentGroup);
            Assert.Equal("Disabled", _storage.Values["speedBeforeLogoFoundling"]);
            Assert.Single(rolled);
        }

        [Fact]
        public void GroupsWithTheSameNameAreEqual()
        {
            // SplitTestGroup compares by name through ==, != and Equals, so a new instance named
            // Enabled equals the static field.
            Assert.True(new SplitTestGroup("Enabled") == OfferwallOnSecondConversionSplitTest.Groups.Enabled);
            Assert.Equal(SplitTestGroup.None, SplitTestGroup.None);
            Assert.True(OfferwallOnSecondConversionSplitTest.Groups.Enabled != SpeedBeforeLogoFoundlingSplitTest.Groups.Disabled);
        }
    }
}
