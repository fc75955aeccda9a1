/*
 * Tests AppUpdater.CheckForUpdate against a local HttpListener that answers one request with a
 * given body. Manifest builds that body by XML-serialising an UpdateInfo of the wanted version,
 * and CheckAgainst serves it on a background task while the check runs on the test thread. The
 * results show the check sending product id, language and current version in the query, comparing
 * versions, and leaving UpdateInformation at UpdateInfo.Empty when the answer is not a manifest.
 * UpdateInformation is static, which is one reason tests run one at a time.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using FmUpdater;
using Xunit;

namespace Tests.FmUpdater
{
    // App.config points the update check at 127.0.0.1:18931.
    public class AppUpdaterTests
    {
        /// <summary>
        /// Only the version varies; the links and date are fixed and not checked here.
        /// </summary>
        private static string Manifest(string version)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(UpdateInfo)).Serialize(writer,
                new UpdateInfo(new Version(version), "http://127.0.0.1/setup.exe", "http://127.0.0.1/changes", new DateTime(2026, 1, 2)));
            return writer.ToString();
        }

        private static UpdateStatus CheckAgainst(string answer, Version current, out string query)
        {
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:18931/");
                listener.Start();
                // Serves exactly one request and returns its query string, so the test can check
                // what the updater asked for.
                var served = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    var body = Encoding.UTF8.GetBytes(answer);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                    return context.Request.Url.Query;
                });
                // The check runs on the test thread while the task above answers it.
                var status = AppUpdater.CheckForUpdate(AppType.VideoConverter, current, new CultureInfo("ja-JP"));
                // Result blocks until the served request has been answered, so the listener is not
                // disposed before then.
                query = served.Result;
                return status;
            }
        }

        [Fact]
        public void NewerManifestVersionIsANewVersion()
        {
            var status = CheckAgainst(Manifest("5.1.0"), new Version(5, 0, 2), out var query);

            Assert.Equal(UpdateStatus.NewVersion, status);
            Assert.Equal("5.1.0", AppUpdater.UpdateInformation.AppVersion);
            // The culture ja-JP is sent as hl=jp and the current version as v, alongside the
            // product id.
            Assert.Equal("?id=DravotoVideoConverter&hl=jp&v=5.0.2", query);
        }

        [Fact]
        public void SameVersionIsUpToDate()
        {
            // A manifest version equal to the current one is not a new version.
            Assert.Equal(UpdateStatus.UpToDate, CheckAgainst(Manifest("5.0.2"), new Version(5, 0, 2), out _));
        }

        [Fact]
        public void BadManifestFails()
        {
            Assert.Equal(UpdateStatus.Failed, CheckAgainst("<html>maintenance</html>", new Version(5, 0, 2), out _));
            // After a failed read the static UpdateInformation is reset to the shared
            // UpdateInfo.Empty instance.
            Assert.Same(UpdateInfo.Empty, AppUpdater.UpdateInformation);
        }

        [Fact]
        public void ServerDownFails()
        {
            // No listener is started here, so the connection fails and the check reports Failed.
            Assert.Equal(UpdateStatus.Failed, AppUpdater.CheckForUpdate(AppType.VideoConverter, new Version(1, 0), CultureInfo.InvariantCulture));
        }
    }
}
