/*
 * Fetches analytics properties as JSON from a fixed URI and falls back to the caller's defaults.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;

namespace Analytics.AnalyticsProperties
{
	public class AnalyticsPropertiesProvider
	{
		private readonly HttpClient _client;
		private readonly Uri _analyticsSettingsUri;

		public AnalyticsPropertiesProvider(HttpClient client, Uri analyticsSettingsUri)
		{
			_client = client;
			_analyticsSettingsUri = analyticsSettingsUri;
		}

		public AnalyticsProperties GetAnalyticsProperties(AnalyticsProperties defaultValueProperties)
		{
			AnalyticsProperties result = defaultValueProperties;
			try
			{
				// This blocks on .Result. Any exception, from the network or from parsing, is
				// swallowed and the defaults are kept. A null result from deserialization also
				// yields the defaults.
				result = JsonConvert.DeserializeObject<AnalyticsProperties>(
					_client.GetStringAsync(_analyticsSettingsUri).Result) ?? defaultValueProperties;
			}
			catch(Exception)
			{
			}
			return result;
		}
	}
}
