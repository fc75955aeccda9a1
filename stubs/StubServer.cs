// Stand-in for the vendor's servers (update, analytics, payment), for the example: not the real servers.
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Serialization;
using FmUpdater;

namespace Stubs
{
    /// <summary>
    /// Stand-in for the vendor's servers, for the example and for trying the libraries here. Not the
    /// real servers: it answers from the small data files in stubs/data. Start it with the port:
    /// <c>mono Stubs.exe 8080</c>. It serves only 127.0.0.1.
    /// Route "/?id=&lt;app&gt;&amp;hl=&lt;lang&gt;&amp;v=&lt;version&gt;": the update manifest (the XmlSerializer form of
    /// UpdateInfo) of the newest version that data/updates.txt holds for the id, 404 for an unknown id.
    /// Route "/analytics-settings": the analytics settings in data/analytics-settings.json.
    /// Route "/paypal-link": the payment server's PayPal link for the product, price, discount,
    /// currency, culture and session of the request, as a subscription when it names a first period.
    /// Any POST (the funnel collector at "/collect", the analytics backend at "/events"): its path and
    /// body are added as one line to received.log in the current folder, where a run can read them.
    /// </summary>
    public static class StubServer
    {
        private static readonly string DataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

        public static void Main(string[] args)
        {
            var port = int.Parse(args[0], CultureInfo.InvariantCulture);
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"Stand-in server on http://127.0.0.1:{port}/");
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Answer(context.Request, context.Response);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    context.Response.StatusCode = 500;
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private static void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            Console.WriteLine($"{request.HttpMethod} {request.Url.PathAndQuery}");
            if (request.HttpMethod == "POST")
            {
                var body = new StreamReader(request.InputStream, request.ContentEncoding).ReadToEnd();
                File.AppendAllText("received.log", $"{request.Url.AbsolutePath} {body}{Environment.NewLine}");
                return;
            }

            if (request.Url.AbsolutePath == "/paypal-link")
            {
                Write(response, "text/plain", BuildPayPalLink(request.QueryString));
                return;
            }

            if (request.Url.AbsolutePath == "/analytics-settings")
            {
                Write(response, "application/json", File.ReadAllText(Path.Combine(DataFolder, "analytics-settings.json")));
                return;
            }

            if (request.Url.AbsolutePath == "/" && request.QueryString["id"] != null)
            {
                AnswerUpdateManifest(request.QueryString["id"], response);
                return;
            }

            response.StatusCode = 404;
        }

        private static void AnswerUpdateManifest(string applicationId, HttpListenerResponse response)
        {
            var newest = File.ReadAllLines(Path.Combine(DataFolder, "updates.txt"))
                .Where(line => !line.StartsWith("#"))
                .Select(line => line.Split('\t'))
                .Where(fields => fields.Length == 5 && fields[0] == applicationId)
                .OrderByDescending(fields => new Version(fields[1]))
                .FirstOrDefault();
            if (newest == null)
            {
                response.StatusCode = 404;
                return;
            }

            var updateInfo = new UpdateInfo(new Version(newest[1]), newest[2], newest[3],
                DateTime.ParseExact(newest[4], "yyyy-MM-dd", CultureInfo.InvariantCulture));
            var manifest = new StringWriter();
            new XmlSerializer(typeof(UpdateInfo)).Serialize(manifest, updateInfo);
            Write(response, "application/xml", manifest.ToString());
        }

        private static string BuildPayPalLink(NameValueCollection query)
        {
            var link = "https://www.paypal.com/cgi-bin/webscr?business=paypal%40merchant.example"
                + "&item_number=" + Uri.EscapeDataString(query["product"])
                + "&currency_code=" + Uri.EscapeDataString(query["currency"])
                + "&lc=" + Uri.EscapeDataString(query["culture"])
                + "&custom=" + Uri.EscapeDataString(query["session"]);
            if (query["firstPeriodTimeUnit"] != null)
            {
                return link + "&cmd=_xclick-subscriptions&a1=" + query["firstPaymentPrice"] + "&p1=" + query["firstPeriodLength"]
                    + "&t1=" + query["firstPeriodTimeUnit"] + "&a3=" + query["afterPaymentPrice"] + "&p3=1&t3=" + query["firstPeriodTimeUnit"];
            }

            link += "&cmd=_xclick&amount=" + query["price"];
            return query["discount"] == "0" ? link : link + "&discount_amount=" + query["discount"];
        }

        private static void Write(HttpListenerResponse response, string contentType, string text)
        {
            var body = Encoding.UTF8.GetBytes(text);
            response.ContentType = contentType;
            response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
