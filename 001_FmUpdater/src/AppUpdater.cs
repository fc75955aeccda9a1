/*
 * Runs an update check: it builds a query URL from the app id, language and version, downloads the
 * reply with caching disabled, deserializes it as XML into UpdateInfo and compares its AppVersion
 * with the running version. Download and parse errors become the shared UpdateInfo.Empty instance,
 * which CheckForUpdate reports as Failed. The result is kept in the static UpdateInformation
 * property, so each call overwrites the previous one.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Xml.Serialization;

namespace FmUpdater
{
    /// <summary>
    /// Checks for application updates
    /// </summary>
    public static class AppUpdater
    {
        #region Constants

        private const string UpdateRequestStringBase = @"https://update.appvendor.example?";

        /// <summary>
        /// The appSettings key that replaces <see cref="UpdateRequestStringBase"/>, so a host can point the check at another server.
        /// </summary>
        public const string UpdateRequestStringBaseSettingKey = "FmUpdater.UpdateRequestStringBase";

        #endregion //Constants

        #region Properties

        /// <summary>
        /// Gets the information about an update.
        /// </summary>
        public static UpdateInfo UpdateInformation { get; private set; }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Checks for update. 
        /// If check is successfull the <see cref="UpdateInformation"/> will be set and <see cref="UpdateStatus"/> will be returned.
        /// If check is not successfull the <see cref="UpdateInformation"/> will be set to <see cref="UpdateInfo.Empty"/> and <see cref="UpdateStatus.Failed"/> will be returned.
        /// </summary>
        public static UpdateStatus CheckForUpdate(AppType applicationType, Version currentVersion, CultureInfo culture)
        {
            string updateInfoUrl = MakeUpdateInfoUrl(applicationType, currentVersion, culture);

            UpdateInformation = GetUpdateInfo(updateInfoUrl);

            // This is a reference check against the singleton, so a parsed manifest whose fields
            // equal the empty defaults is a separate object and is not treated as a failure.
            if (UpdateInformation == UpdateInfo.Empty) //Failed
            {
                return UpdateStatus.Failed;
            }
            
            // A version string that does not parse throws here uncaught. For example, a manifest
            // with 2.1.0 gives NewVersion when the current version is 2.0.5 or 2.1, because 2.1
            // has no build part and compares lower.
            if (new Version(UpdateInformation.AppVersion) > currentVersion)
            {
                return UpdateStatus.NewVersion;
            }
        
            return UpdateStatus.UpToDate;    
        }

        private static string MakeUpdateInfoUrl(AppType applicationType , Version version, CultureInfo culture)
        {
            string appName = applicationType.GetString();

            string lang = culture.TwoLetterISOLanguageName;
            // TwoLetterISOLanguageName yields ja for Japanese, which is sent as jp; every other
            // code passes unchanged.
            if (lang == "ja")
            {
                lang = "jp";
            }

            string requestBase = ConfigurationManager.AppSettings[UpdateRequestStringBaseSettingKey] ?? UpdateRequestStringBase;
            // For example, VideoConverter at version 3.2.1 with a French culture appends
            // id=DravotoVideoConverter&hl=fr&v=3.2.1; nothing is URL-encoded, and the base must
            // end in ? as the default does.
            return requestBase + "id=" + appName + "&hl=" + lang + "&v=" + version;
        }

        private static UpdateInfo GetUpdateInfo(string updateInfoUrl)
        {
            string manifest;
            return GetManifest(updateInfoUrl, out manifest) == OperationResult.Success 
                ? ParseManifest(manifest) 
                : UpdateInfo.Empty;
        }

        private static UpdateInfo ParseManifest(string manifest)
        {
            try
            {
                StringReader reader = new StringReader(manifest);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(UpdateInfo));
                // Any deserialization error, including an empty or non-XML body, returns Empty, so
                // the caller reports Failed.
                return (UpdateInfo)xmlSerializer.Deserialize(reader);
            }
            catch (Exception)
            {
                return UpdateInfo.Empty;
            }
        }


        private static OperationResult GetManifest(string url, out string manifest)
        {
            // This call sits outside the try, so a malformed URL throws to the caller of
            // CheckForUpdate.
            var request = WebRequest.Create(url);
            // NoCacheNoStore sends each check to the server instead of reusing an earlier
            // manifest.
            request.CachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);

            try
            {
                using (var response = request.GetResponse())
                {
                    // The two throws below land in the catch, so a missing response or stream also
                    // ends as Failed.
                    if (response != null)
                    {
                        var responseStream = response.GetResponseStream();
                        if (responseStream == null)
                        {
                            throw new WebException("Responce stream is null");
                        }

                        using (StreamReader sr = new StreamReader(responseStream))
                        {
                            // Trim strips surrounding whitespace, such as a trailing newline,
                            // before the XML is parsed.
                            manifest = sr.ReadToEnd().Trim();
                        }
                    }
                    else
                    {
                        throw new WebException("Responce is null");
                    }
                }
            }
            catch (Exception)
            {
                manifest = String.Empty;
                return OperationResult.Failed;
            }

            return OperationResult.Success;
        }

        #endregion //Methods
    }
}
