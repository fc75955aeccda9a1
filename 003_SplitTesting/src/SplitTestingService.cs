/*
 * Assigns each registered split test to a group once per run and persists the choice. AddSplitTest
 * checks a type's nested Groups class by reflection and queues the type. Initialize then creates
 * every queued test and validates it. It fetches remote distributions for all identifiers in one
 * call and picks each group in priority order: a remotely forced variant, then a stored group that
 * is still valid, then a weighted random roll. The chosen name is saved under the test's
 * StorageKey and events are raised. The _isInitialized flag splits the lifecycle: adds work only
 * before Initialize, and lookups work only after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SplitTesting.Extensions;
using Toggling.Experiments;

namespace SplitTesting
{
    public class SplitTestingService : ISplitTestingService
    {
        /// <summary>
        /// Registration order is kept and duplicates are not rejected, so a type added twice yields
        /// two instances and lookups return the first one.
        /// </summary>
        private readonly List<Type> _splitTestTypes = new List<Type>();
        private readonly List<ISplitTest> _splitTests = new List<ISplitTest>();
        private readonly IVariantStorage _storage;
        private readonly IRemoteExperimentsProvider<IExperimentVariantsData> _distributionService;
        private readonly IRandom _random;
        /// <summary>
        /// Set only at the end of Initialize; it blocks further adds and unlocks GetSplitTest and
        /// WasAdded.
        /// </summary>
        private bool _isInitialized;

        public SplitTestingService(IVariantStorage storage,
            IRemoteExperimentsProvider<IExperimentVariantsData> distributionService,
            IRandom random)
        {
            _storage = storage ?? throw new ArgumentNullException(nameof(storage));
            _distributionService = distributionService ?? throw new ArgumentNullException(nameof(distributionService));
            _random = random ?? throw new ArgumentNullException(nameof(random));
        }

        public event Action<ISplitTest> SplitTestRolledFirstTime;
        public event Action<ISplitTest> SplitTestFinished;
        public event Action<ISplitTest> SplitTestInitialized;

        public void AddSplitTest<T>() where T : class, ISplitTest, new()
        {
            if (_isInitialized)
            {
                throw new InvalidOperationException("Tests should be added before initialization");
            }

            // Validating here makes a malformed test class fail at registration rather than during
            // Initialize.
            CheckIfGroupsDeclaredForType(typeof(T));
            _splitTestTypes.Add(typeof(T));
        }

        private void CheckIfGroupsDeclaredForType(Type test)
        {
            // GetNestedType with only a name finds public nested types, so a private Groups class
            // counts as missing.
            var groupsType = test.GetNestedType("Groups");
            if (groupsType == null)
            {
                throw new Exception(string.Format("Test {0} doesn't contain Groups nested type", test.Name));
            }

            var groupFieldsInfo = groupsType.GetFields(BindingFlags.Static | BindingFlags.Public);
            foreach (var info in groupFieldsInfo)
            {
                // The fields are static, so GetValue takes null; a field holding null also fails
                // this type test.
                if (!(info.GetValue(null) is SplitTestGroup))
                {
                    throw new Exception(string.Format("{0} Groups field {1} is not {2}",
                        test.Name, info.Name,
                        nameof(SplitTestGroup)));
                }

                // Names compare ordinally and case-sensitively, so a field Enabled holding new
                // SplitTestGroup("enabled") throws.
                if (info.Name != ((SplitTestGroup)info.GetValue(null)).GroupName)
                {
                    throw new Exception(string.Format("{0} Groups field's name {1} is not equal to GroupName " +
                                                      "property of {2} class", test.Name, info.Name, nameof(SplitTestGroup)));
                }
            }
        }
        
        public T GetSplitTest<T>() where T : class, ISplitTest, new()
        {
            EnsureInitialized();
            // OfType also matches subclasses of T, and the first match in registration order wins.
            var instance = _splitTests.OfType<T>().FirstOrDefault();
            if (instance == null)
            {
                throw new ArgumentException($"Tests is not contains {typeof(T)}!");
            }

            return instance;
        }

        public bool WasAdded<T>() where T : class, ISplitTest, new()
        {
            EnsureInitialized();
            return _splitTests.OfType<T>().Any();
        }

        public bool WasRolled<T>() where T : class, ISplitTest, new()
        {
            // Needs no initialization: a throwaway instance supplies StorageKey, and any value
            // stored under that key counts, including one saved in an earlier run.
            var instance = new T();
            return _storage.ValueExists(instance.StorageKey);
        }

        public void Initialize()
        {
            if (_isInitialized)
            {
                throw new InvalidOperationException("Already initialized");
            }

            foreach (var type in _splitTestTypes)
            {
                var test = (ISplitTest)Activator.CreateInstance(type);
                CheckIfAllDeclaredGroupsExistInTestGroupsProperty(test);
                CheckIfIdentifiersContainOnlyProperChars(test);
                _splitTests.Add(test);
            }

            // One request covers every identifier; ToArray materializes it so that each test below
            // reads the same snapshot instead of enumerating again.
            var distributions = _distributionService.GetDistributions(
                    _splitTests.Select(t => t.Identifier).ToArray())
                .ToArray();

            // Events fire inside this loop, before _isInitialized is set, so a handler that calls
            // GetSplitTest or WasAdded gets InvalidOperationException.
            foreach (var splitTest in _splitTests)
            {
                InitializeSplitTest(distributions, splitTest);
            }

            _isInitialized = true;
        }

        private void EnsureInitialized()
        {
            if (!_isInitialized)
            {
                throw new InvalidOperationException("SplitTestingService is not initialized");
            }
        }

        private void CheckIfIdentifiersContainOnlyProperChars(ISplitTest test)
        {
            // Each of the three strings must pass; the first failure throws, naming the offending
            // property and its value.
            if (!test.Identifier.ContainsOnlyAllowedCharacters())
            {
                ThrowCharsIncorrectException(nameof(test.Identifier), test.Identifier);
            }

            if (!test.StorageKey.ContainsOnlyAllowedCharacters())
            {
                ThrowCharsIncorrectException(nameof(test.StorageKey), test.StorageKey);
            }

            if (!test.PaymentParametersIdentifier.ContainsOnlyAllowedCharacters())
            {
                ThrowCharsIncorrectException(nameof(test.PaymentParametersIdentifier), test.PaymentParametersIdentifier);
            }
        }

        private void CheckIfAllDeclaredGroupsExistInTestGroupsProperty(ISplitTest splitTest)
        {
            // Contains uses SplitTestGroup equality, so a declared field matches a TestGroups
            // entry with the same name; extra undeclared entries in TestGroups are allowed.
            var allGroupsDeclared = splitTest
                .GetType()
                .GetNestedType("Groups")
                .GetFields(BindingFlags.Static | BindingFlags.Public)
                .All(info => splitTest.TestGroups.Contains(info.GetValue(null)));
            if (!allGroupsDeclared)
            {
                throw new Exception($"{splitTest.GetType().Name} TestGroups doesn't contain all declared groups");
            }
        }

        private void InitializeSplitTest(IExperimentDistributionData<IExperimentVariantsData>[] distributions, ISplitTest splitTest)
        {
            SplitTestGroup targetGroup;
            var needToCallFinishTesting = false;
            var needToCallRolledFirstTime = false;
            // Only the forced and rolled paths set an event flag, so reusing a stored group raises
            // just SplitTestInitialized.
            if (TryGetForcedGroup(splitTest, distributions, out SplitTestGroup forcedGroup))
            {
                targetGroup = forcedGroup;
                needToCallFinishTesting = true;
            }
            else if (_storage.ValueExists(splitTest.StorageKey)
                     && splitTest.TestGroups.Any(x => x.GroupName == _storage.Load(splitTest.StorageKey)))
            {
                targetGroup = splitTest.TestGroups.FirstOrDefault(x => x.GroupName == _storage.Load(splitTest.StorageKey));
            }
            else
            {
                // Weights come only from remote variants whose names match a group; no entry, or
                // no matching names, leaves the map empty and the defaults are used.
                var distribution = GetDistributionFor(splitTest, distributions);
                if (!distribution.Any())
                {
                    distribution = GetDefaultDistribution(splitTest);
                }
                // The weighted pick is delegated to EngagedCroupier, built from the chosen weights
                // and the injected random source.
                targetGroup = GetRandomGroup(splitTest, new EngagedCroupier<SplitTestGroup>(distribution, _random));
                needToCallRolledFirstTime = true;
            }

            // The forced and stored paths always take their group from TestGroups, so this check
            // catches a rolled group outside that set, including null.
            if (!splitTest.TestGroups.Contains(targetGroup))
            {
                throw new Exception($"Attempt to initialize test {splitTest.GetType().Name} with group {targetGroup?.GroupName} which doesn't exist in TestGroups array");
            }

            // Init runs before the events so that handlers see the new CurrentGroup.
            splitTest.Init(targetGroup);
            if (needToCallRolledFirstTime)
            {
                SplitTestRolledFirstTime?.Invoke(splitTest);
            }
            if (needToCallFinishTesting)
            {
                SplitTestFinished?.Invoke(splitTest);
            }

            // Saving even a forced group makes it the stored group, so later runs keep it after
            // the remote stops forcing it.
            _storage.Save(splitTest.StorageKey, splitTest.CurrentGroup.GroupName);
            SplitTestInitialized?.Invoke(splitTest);
        }

        private static IDictionary<SplitTestGroup, int> GetDefaultDistribution(ISplitTest splitTest)
        {
            // A test's own DefaultDistribution wins; otherwise each group gets weight 1, so
            // Enabled and Disabled roll 1:1.
            if (splitTest is IDefaultDistribution testWithDefaultDistribution)
            {
                return testWithDefaultDistribution.DefaultDistribution;
            }

            return splitTest.TestGroups.ToDictionary(@group => @group, group => 1);
        }

        private bool TryGetForcedGroup(ISplitTest splitTest, IEnumerable<IExperimentDistributionData<IExperimentVariantsData>> distributions, out SplitTestGroup splitTestGroup)
        {
            splitTestGroup = null;
            var distribution =
                distributions.FirstOrDefault(x => x.Name == splitTest.Identifier);

            // No remote entry, a blank forced name, or a name that matches no group all return
            // false, which leaves the choice to storage or a roll.
            if (string.IsNullOrWhiteSpace(distribution?.ForcedVariantName) ||
                !splitTest.TestGroups.Any(x => x.GroupName == distribution?.ForcedVariantName))
            {
                return false;
            }

            splitTestGroup =
                splitTest.TestGroups.First(x => x.GroupName == distribution?.ForcedVariantName);
            return true;
        }

        private IDictionary<SplitTestGroup, int> GetDistributionFor(ISplitTest splitTest, IEnumerable<IExperimentDistributionData<IExperimentVariantsData>> distributions)
        {
            var distribution =
                distributions.FirstOrDefault(x => x.Name == splitTest.Identifier);

            var result = new Dictionary<SplitTestGroup, int>();
            if (!string.IsNullOrWhiteSpace(distribution?.ForcedVariantName) &&
                splitTest.TestGroups.Any(x => x.GroupName == distribution?.ForcedVariantName))
            {
                var forcedGroup =
                    splitTest.TestGroups.First(x => x.GroupName == distribution?.ForcedVariantName);
                result.Add(forcedGroup, 100);
            }
            else if (distribution?.VariantModels != null)
            {
                // Variants that name no group are skipped; a repeated variant name makes
                // Dictionary.Add throw ArgumentException.
                foreach (var variantModel in distribution.VariantModels)
                {
                    if (splitTest.TestGroups.Any(x => x.GroupName == variantModel.Name))
                        result.Add(
                            splitTest.TestGroups.First(x => x.GroupName == variantModel.Name),
                            variantModel.Weight);
                }
            }

            return result;
        }

        private SplitTestGroup GetRandomGroup(ISplitTest splitTest, ICroupier<SplitTestGroup> croupier)
        {
            return croupier.RollTheDice(splitTest.TestGroups.ToList());
        }

        internal static void ThrowCharsIncorrectException(string propertyName, string value)
        {
            throw new Exception(string.Format("Test {0} {1} contains bad characters, book a discussion please", propertyName, value));
        }
    }
}
