/*
 * Downloads a URL's body with an HTTP GET and returns it as a byte array, or an empty array when
 * the status is not OK or the request fails.
 */
using DALTEDOR.Sender.Infra;
using System;
using System.IO;
using System.Linq;
using System.Net;

namespace DALTEDOR.Sender.Domain
{
    public static class SasUrlHelper
    {
        private const int DefaultCopyBufferSize = 81920;
        public static byte[] GetBytes(string url)
        {
            try
            {
                var request = WebRequest.Create(url);
                request.Method = "GET";
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        Stream stream = response.GetResponseStream();
                        var ret = Map(stream);
                        return (ret);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the part before '?' is logged, so query parameters stay out of the trace
                // log.
                Globals.traceLogger.Error(@"Unable to Http GET SasUrl [url: " + UrlWithoutQuery(url) + ", exception: " + ex.Message + "]");

            }
            // Reached after a non-OK status or a caught exception, so a failed request logs both
            // an error and this line.
            Globals.traceLogger.Info(@"Empty content SasUrl [url: " + UrlWithoutQuery(url) + "]");
            return new byte[] { };
        }

        private static string UrlWithoutQuery(string url)
        {
            if (url == null)
                return url;
            int queryStart = url.IndexOf('?');
            return queryStart < 0 ? url : url.Substring(0, queryStart);
        }

        public static byte[] Map(Stream stream)
        {
            byte[] buffer = new byte[DefaultCopyBufferSize];

            using (var memoryStream = new MemoryStream())
            {
                int bytesRead;

                // Copies in chunks of at most 81920 bytes until Read returns 0; a 200,000-byte
                // body, for example, might take reads of 81920, 81920 and 36160 bytes.
                while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) != 0)
                {
                    memoryStream.Write(buffer, 0, bytesRead);
                }

                return memoryStream.ToArray();
            }
        }
    }
}
