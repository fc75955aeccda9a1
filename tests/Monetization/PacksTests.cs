/*
 * Exercises pack licensing, the speed pack placement state machine, two display conditions and a
 * synchronous executor through small xunit facts. Xunit builds a new instance of the class for
 * each fact, so the storage and checker fields start fresh every time.
 */
using System.Collections.Generic;
using Common.Tools;
using Monetization.Packs;
using Stubs;
using Tests.Helpers;
using Xunit;

namespace Tests.Monetization
{
    public class PacksTests
    {
        /// <summary>
        /// Holds the key a pack reads when it is constructed; the facts read it back to see whether
        /// the pack stored or cleared it.
        /// </summary>
        private readonly LicenseStorage _storage = new LicenseStorage();
        /// <summary>
        /// The asserts below show this checker refusing both keys the facts use, so each pack takes
        /// its refused-license path.
        /// </summary>
        private readonly RefusingLicenseChecker _licenseServer = new RefusingLicenseChecker();

        [Fact]
        public void PackStartsFromTheStoredKeyAndTheServerRefusingItUninstallsIt()
        {
            // The storage is seeded before the pack is built because the pack reads the key at
            // construction. The asserts then show that the refusal cleared storage, while the
            // license object still reports "MEGA-1234".
            _storage.Key = "MEGA-1234";

            var pack = new MegaPack(_storage, _licenseServer);

            Assert.Equal("MEGA-1234", pack.GetLicense().Key);
            Assert.False(pack.GetLicense().CanBeUsedOnThisPc);
            Assert.Null(_storage.Key);
            Assert.False(pack.IsInstalled);
        }

        [Fact]
        public void RefusedKeyIsNeitherStoredNorAnnounced()
        {
            var pack = new GoldPack(_storage, _licenseServer);
            // Collects every pack raised through Activated; an empty list proves a refused key is
            // never announced.
            var activated = new List<IPack>();
            pack.Activated += activated.Add;

            // Activating with a key the checker refuses must leave storage and the license key
            // null and the pack uninstalled.
            pack.Activate("GOLD-0000");

            Assert.Empty(activated);
            Assert.Null(_storage.Key);
            Assert.False(pack.IsInstalled);
            Assert.Null(pack.GetLicense().Key);
        }

        [Fact]
        public void SpeedPackPlacementSetsItsOneClickPaymentParameter()
        {
            var parameters = new PaymentParameters();
            var placement = new SpeedPackOfferPlacementStateMachine(parameters);

            // Each click both moves the state machine and overwrites the single
            // "fvc_speedpack_oneclick_from" entry. The second click therefore replaces
            // "conversion_window" with "tray_offer" instead of adding a key.
            placement.HandleButtonOnConversionWindowClicked();
            Assert.Equal("conversion_window", parameters.Parameters["fvc_speedpack_oneclick_from"]);
            placement.HandleButtonOnTrayOfferClicked();
            Assert.Equal(SpeedPackOfferPlacementStateMachine.Placement.ButtonOnTrayOfferClicked, placement.CurrentPlacement);
            Assert.Equal("tray_offer", parameters.Parameters["fvc_speedpack_oneclick_from"]);
        }

        [Fact]
        public void GiraffeConditionsAskTheirRuleEveryTime()
        {
            // Both lambdas capture this local. Flipping it after construction shows that the
            // conditions ask their rule on every IsApplicable call rather than keeping the first
            // answer.
            var applicable = false;
            var fvc = new global::Monetization.Services.Giraffe.FvcGiraffeDisplayCondition(() => applicable);
            var fvd = new global::Monetization.Services.Giraffe.FvdGiraffeDisplayCondition(() => applicable);

            Assert.False(fvc.IsApplicable());
            applicable = true;
            Assert.True(fvc.IsApplicable());
            Assert.True(fvd.IsApplicable());
        }

        [Fact]
        public void SyncExecutorRunsAtOnce()
        {
            var runs = new List<object>();
            var executor = new SyncExecutor();

            executor.Execute(() => runs.Add("action"));
            // The generic overload passes 7 to runs.Add. Both calls finish before Execute returns,
            // so the list order equals the call order.
            executor.Execute(runs.Add, 7);

            Assert.Equal(new object[] { "action", 7 }, runs);
        }
    }
}
