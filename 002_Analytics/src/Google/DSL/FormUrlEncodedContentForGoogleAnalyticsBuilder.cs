/*
 * Collects the fields of an analytics event hit through chained With methods and turns them into
 * form-encoded content through an implicit conversion. Category, action, label and custom
 * dimensions are trimmed to ASCII byte limits as they are set. The With calls may come in any
 * order, and the last call wins. The conversion then reads whatever the fields hold at that
 * moment.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace Analytics.Google.DSL
{
    /// <summary>
    ///     Builder для создания объекта типа <see cref="FormUrlEncodedContent" />. Описание параметров см. тут
    ///     https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters
    /// </summary>
    /// <remarks>
    ///     При определении неявного приведения к типу <see cref="FormUrlEncodedContent" />, создается объект используя
    ///     коллекцию параметров, поэтому неважно, какой будет механизм отправки контента в сервер, что означает, что можно
    ///     отправить пост запрос любым способом, используя <see cref="FormUrlEncodedContent" />, можно также отправить его
    ///     используя GET, в один из параметров которого передается объект <see cref="FormUrlEncodedContent" />
    /// </remarks>
    internal class FormUrlEncodedContentForGoogleAnalyticsBuilder
    {
        /// <summary>
        /// Every field starts null and stays null until its With method runs.
        /// </summary>
        private string _trackingId;
        private string _clientId;
        private string _category;
        private string _action;
        private string _label;
        private IList<string> _customDimensions;
        private string _sessionControl;

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithTrackingId(string trackingId)
        {
            _trackingId = trackingId;
            return this;
        }

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithClientId(string clientId)
        {
            _clientId = clientId;
            return this;
        }

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithCategory(string category)
        {
            // Category is capped at 150 ASCII bytes; action and label below are capped at 500.
            _category = TrimStringToFitASCIIBytesLength(category, 150);
            return this;
        }

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithAction(string action)
        {
            _action = TrimStringToFitASCIIBytesLength(action, 500);
            return this;
        }

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithLabel(string label)
        {
            _label = TrimStringToFitASCIIBytesLength(label, 500);
            return this;
        }

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithCustomDimensions(IList<string> customDimensions)
        {
            // A null list stays null, so no cd pairs are sent. Otherwise each entry is trimmed
            // into a new list, so later edits to the caller's list are not seen.
            _customDimensions = customDimensions?
                .Select(cd => TrimStringToFitASCIIBytesLength(cd, 500))
                .ToList();
            return this;
        }

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithSessionControl(string sessionControl)
        {
            _sessionControl = sessionControl;
            return this;
        }

        /// <summary>
        /// Drops characters from the end one at a time until the ASCII byte count of what remains
        /// is at most length. For example, a 620-character ASCII action loses 120 characters to fit
        /// 500.
        /// </summary>
        private string TrimStringToFitASCIIBytesLength(string source, int length)
        {
            // Null and empty input come back unchanged, so an unset label stays null and is
            // skipped later.
            if (string.IsNullOrEmpty(source))
                return source;

            var charsOfSource = source.ToCharArray();
            var indexOfLastChar = charsOfSource.Length;

            while (Encoding.ASCII.GetByteCount(charsOfSource, 0, indexOfLastChar) > length)
            {
                indexOfLastChar--;
            }

            return new string(charsOfSource, 0, indexOfLastChar);
        }

        /// <summary>
        /// Lets a builder be used wherever FormUrlEncodedContent is expected. Each conversion
        /// builds a fresh content object.
        /// </summary>
        public static implicit operator FormUrlEncodedContent(FormUrlEncodedContentForGoogleAnalyticsBuilder builder)
        {
            // These six pairs are always added in this order, even when a field is null; v is
            // fixed to 1 and t to event.
            var data = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("v", "1"),
                new KeyValuePair<string, string>("t", "event"),
                new KeyValuePair<string, string>("tid", builder._trackingId),
                new KeyValuePair<string, string>("cid", builder._clientId),
                new KeyValuePair<string, string>("ec", builder._category),
                new KeyValuePair<string, string>("ea", builder._action)
            };

            if (builder._label != null)
                data.Add(new KeyValuePair<string, string>("el", builder._label));

            if (builder._customDimensions != null)
            {
                // Numbering starts at 1 and follows list order, because the lazy Select is
                // enumerated once by AddRange. For example, ["x","y"] gives cd1=x, then cd2=y.
                var customDimensionsIndex = 1;
                var customDimensions = builder._customDimensions.Select(customDimension =>
                    new KeyValuePair<string, string>(string.Format("cd{0}", customDimensionsIndex++),
                        customDimension));
                data.AddRange(customDimensions);
            }

            // Session control comes last and is added only when it has been set.
            if (builder._sessionControl != null)
                data.Add(new KeyValuePair<string, string>("sc", builder._sessionControl));

            return new FormUrlEncodedContent(data);
        }
    }
}
