/*
 * Sends one event as JSON to the event collector URL from settings, carrying the message with a
 * session id, tax year and product name. The last two are static fields that the form sets before
 * later calls. The request runs synchronously on the caller's thread, and any failure is caught
 * and written to the console, leaving an empty string as the result; otherwise the response body
 * is returned.
 */
using System;
using System.Net;
using System.Text;
using System.IO;
using System.Threading;
using System.Web;

namespace IKC_Activator
{
    public class CloudLogger
    {
        /// <summary>
        /// Created on the first call and reused for the rest of the process, so all events of one
        /// run share it.
        /// </summary>
        static string sessionId = "";
        public static string taxYear = "";
        public static string prodName = "";
        public static string SendMsgToSplunk(string messageLog)
        {
            sessionId = string.IsNullOrWhiteSpace(sessionId) ? Guid.NewGuid().ToString() : sessionId;
            StringBuilder requestStr = new StringBuilder();
            requestStr.Append("{");
            requestStr.Append("\"event\": {");
            requestStr.Append("\"ApplicationName\": ");
            requestStr.Append("\"TTDCA Activation Tool TY18 and prior\",");
            requestStr.Append("\"Message\": ");
            // Only the message passes through JavaScriptStringEncode, so quotes or backslashes in
            // it cannot break the JSON.
            requestStr.Append(string.Format("\"{0}\",", HttpUtility.JavaScriptStringEncode(messageLog)));
            requestStr.Append("\"SessionId\": ");
            requestStr.Append(string.Format("\"{0}\",", sessionId));
            requestStr.Append("\"TaxYear\": ");
            requestStr.Append(string.Format("\"{0}\",", taxYear));
            requestStr.Append("\"Product\": ");
            requestStr.Append(string.Format("\"{0}\"", prodName));
            requestStr.Append("}");
            requestStr.Append("}");

            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;   // Make sure SSL transfer is in TLS 1.2
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(new Uri(Properties.Settings.Default.EventCollectorUrl));
            req.ProtocolVersion = HttpVersion.Version11;
            // Called from the form's event handlers, each send blocks the UI thread until it
            // completes or times out.
            req.Timeout = 10000;
            req.ContentType = "application/json";
            req.Method = "POST";
            req.Headers.Add("Authorization: Splunk <SPLUNK_HEC_TOKEN>");
            // A fresh GUID per request, unlike the session id shared across events.
            req.Headers.Add(string.Format("intuit_tid:{0}", Guid.NewGuid()));
            req.Headers.Add("Cache-control: no-cache");
            byte[] byte_array = Encoding.UTF8.GetBytes(requestStr.ToString());		// Message should be ready as UTF-8 for Splunk.
            req.ContentLength = byte_array.Length;
            string response_body = string.Empty;
            // GetResponse throws for error status codes as well as network failures and timeouts;
            // all of them are caught here.
            try
            {
                using (Stream stream = req.GetRequestStream())
                {
                    stream.Write(byte_array, 0, byte_array.Length);
                    stream.Flush();
                    stream.Close(); 
                    using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
                    {
                        StreamReader stream_reader = new StreamReader(resp.GetResponseStream(), Encoding.UTF8);
                        response_body = stream_reader.ReadToEnd();
                        stream_reader.Close(); resp.Close();
                    }
                    req.Abort();
                }
            }
            catch (Exception e) { Console.WriteLine(e.Message); }
           
            return response_body;
        }
    }
}
