/*
 * Client for the sender web API. Each call builds a fresh WebClient through Create, with the base
 * URL, the secret key and subscription headers, identity headers when they have values, and a
 * per-request timeout. Calls do not throw. Failures become a status value, the sentinel strings
 * "IngetSvar" and "Error", null or false. Timeouts are not logged, and other errors are logged.
 */
using Selnera.Produktion.SenderFrontendApi.Contracts.Models.Models;
using Newtonsoft.Json;
using DALTEDOR.Sender.Domain;
using static DALTEDOR.Sender.Domain.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;


namespace DALTEDOR.Sender.Infra
{
    public class WebserviceHelperPF : IWebServiceHelperPF
    {
        public WebserviceHelperPF(string webApiUrlString, string secretSenderKey, string apiKey)
        {
            // Ensures the URL ends with "/", so the relative paths appended later, such as
            // "senderxc/pin/", join correctly. A null URL throws here.
            WebApiUrlString = FormatApiUrl(webApiUrlString);
            SecretSenderKey = secretSenderKey;
            ApiKey = apiKey;
        }

        /// <summary>
        /// Settings are read once, at construction, and later changes to the global settings do not
        /// reach this instance.
        /// </summary>
        public WebserviceHelperPF()
        {
            WebApiUrlString = FormatApiUrl(Globals.senderApplicationSettings.WebApiUrl);
            SecretSenderKey = Globals.senderApplicationSettings.SecretSenderKey;
            ApiKey = Globals.senderApplicationSettings.WebApiKey;
        }

        private string FormatApiUrl(string apiUrl)
        {
            if (!apiUrl.EndsWith("/"))
                return apiUrl + "/";
            return apiUrl;
        }

        protected string WebApiUrlString { get; }
        protected string SecretSenderKey { get; }
        protected string ApiKey { get; }
        

        private WebClient Create()
        {
            var client = new WebClientWithTimeout();
            client.Encoding = Encoding.UTF8;
            client.BaseAddress = WebApiUrlString;
            // The header steps share one try. If one throws, for example on a null
            // SecretSenderKey, the rest are skipped and the client is still returned with only the
            // headers added so far.
            try
            {
                // The secret is sent as Base64 of its UTF-8 bytes, not as plain text.
                client.Headers.Add("SecretSenderKey", Convert.ToBase64String(Encoding.UTF8.GetBytes(SecretSenderKey)));
                client.Headers.Add("Ocp-Apim-Subscription-Key", ApiKey);
                AddHeaderValuesIfNotEmpty(client, "DeviceId", IotHelper.GetDeviceId());
                AddHeaderValuesIfNotEmpty(client, "MachineName", IotHelper.GetMachineName());
                AddHeaderValuesIfNotEmpty(client, "DaltedorId", Globals.senderInstellningar.Anvendarnamn);
            }
            catch (Exception)
            {
            }
            return client;
        }

        private static void AddHeaderValuesIfNotEmpty(WebClient client, string headerName, string headerValue)
        {
            // Skips null or empty values, so no header with an empty value is sent.
            if (!string.IsNullOrEmpty(headerValue))
            {
                client.Headers.Add(headerName, headerValue);
            }
        }
        

        public virtual AonumValidationWebserviceResponse ValidateAvtalsobjektnummerOchUppdragsgivare(List<string> avtalsobjektnummer, string gpxnr)
        {
            var response = new AonumValidationWebserviceResponse();

            using (var client = this.Create())
            {
                try
                {
                    var uriString = WebApiUrlString + "senderxc/validering";
                    uriString = uriString + "?gpxnummer=" + gpxnr;
                    // Each number becomes a repeated avtalsobjekt parameter, appended as given:
                    // gpxnr G with [A, B] gives
                    // "senderxc/validering?gpxnummer=G&avtalsobjekt=A&avtalsobjekt=B".
                    foreach (string s in avtalsobjektnummer)
                    {
                        uriString = uriString + "&avtalsobjekt=" + s;
                    }
                    var xml = client.DownloadString(uriString);
                    // The reply is XML for a list of validation rows, and a body that does not
                    // match makes Deserialize throw, which gives status Error.
                    XmlSerializer serializer = new XmlSerializer(typeof(List<Selnera.Produktion.SenderFrontendApi.Contracts.Models.Models.SenderXCValidationResponse>));
                    List<SenderXCValidationResponse> validWebserviceRows;
                    using (var reader = new StringReader(xml))
                    {
                        validWebserviceRows = (List<SenderXCValidationResponse>)serializer.Deserialize(reader);
                    }

                    response.WebServiceReturnStatus = WebbserviceReturnStatus.Svar;
                    response.ResultRows = validWebserviceRows;
                }
                catch (WebException wex)
                {
                    // A timeout gives IngetSvar without logging, and every other WebException
                    // gives Error and is logged.
                    if (wex.Status == WebExceptionStatus.Timeout)
                    {
                        response.WebServiceReturnStatus = WebbserviceReturnStatus.IngetSvar;
                    }
                    else
                    {
                        response.WebServiceReturnStatus = WebbserviceReturnStatus.Error;
                        WriteWebExceptionToLog(wex, "Ett fel (WebException) har inträffat vid användning av PF:s valideringstjänst!");
                    }
                }
                catch (Exception ex)
                {
                    response.WebServiceReturnStatus = WebbserviceReturnStatus.Error;
                    WriteGeneralExceptionToLog(ex, "Ett fel (Exception) har inträffat i metoden för användning av PF:s valideringstjänst!");
                }
            }
            return response;
        }

        public string GetMaskinPin(string daltedorId, string password)
        {
            using (var client = this.Create())
            {
                try
                {
                    // The credentials go only into this call's own client headers, which are
                    // disposed with it.
                    client.Headers.Add("sftpUsername", daltedorId);
                    client.Headers.Add("sftpPassword", password);
                    var pin = client.DownloadString(WebApiUrlString + "senderxc/pin/" + daltedorId);
                    return pin;
                }
                catch (WebException wex)
                {
                    // Callers must compare the result with "IngetSvar" and "Error", because these
                    // share the return value with a real PIN.
                    if (wex.Status == WebExceptionStatus.Timeout)
                        return "IngetSvar";
                    WriteWebExceptionToLog(wex, "Ett fel (WebException) har inträffat vid hämtning av Pin!");
                    return "Error";
                }
                catch (Exception ex)
                {
                    WriteGeneralExceptionToLog(ex, "Ett fel (Exception) har inträffat i metoden för hämtning av Pin!");
                    return "Error";
                }
            }
        }

        public string GetIotConnectionString(string sdcid, string machineName, string pinkod)
        {
            using (var client = this.Create())
            {
                try
                {
                    // All three values are joined as path segments, in the order sdcid, machine
                    // name, PIN.
                    var connString = client.DownloadString(WebApiUrlString + "senderxc/iotconnectionstring/" + sdcid + "/machinename/" + machineName + "/pin/" + pinkod);
                    return connString;
                }
                catch (WebException wex)
                {
                    if (wex.Status == WebExceptionStatus.Timeout)
                        return "IngetSvar";
                    WriteWebExceptionToLog(wex, "Ett fel (WebException) har inträffat vid hämtning av PF:s iotconnectionstring!");
                    return "Error";
                }
                catch (Exception ex)
                {
                    WriteGeneralExceptionToLog(ex, "Ett fel (Exception) har inträffat i metoden för hämtning av PF:s iotconnectionstring!");
                    return "Error";
                }
            }
        }


        public DeviceUpdate CheckDeviceUpdate(string deviceId, string senderBinaryVersion, string senderConfigVersion)
        {
            using (var client = this.Create())
            {
                try
                {
                    var uriString = WebApiUrlString + "senderxc/checkdeviceupdate/senderbinaryversion/" + senderBinaryVersion + "/senderconfigversion/" + senderConfigVersion;
                    // The device id is optional and is added as a query parameter only when set.
                    if (!string.IsNullOrEmpty(deviceId))
                        uriString = uriString + "?deviceId=" + deviceId;
                    var json = client.DownloadString(uriString);

                    DeviceUpdate deviceUpdate = JsonConvert.DeserializeObject<DeviceUpdate>(json);
                    return deviceUpdate;
                }
                catch (WebException wex)
                {
                    // Every failure returns null, so null cannot tell a timeout from an error or
                    // from no reply.
                    if (wex.Status == WebExceptionStatus.Timeout)
                        return null;
                    WriteWebExceptionToLog(wex, "Ett fel (WebException) har inträffat i metoden för kontrollering av programvaruuppdatering!");
                    return null;
                }
                catch (Exception ex)
                {
                    WriteGeneralExceptionToLog(ex, "Ett fel (Exception) har inträffat i metoden för kontrollering av programvaruuppdatering!");
                    return null;
                }
            }
        }

        public async Task<bool> CheckConnectivityAsync()
        {
            using (WebClient client = Create())
            {
                try
                {
                    var result = await client.DownloadStringTaskAsync(WebApiUrlString + "senderxc/connectivity");
                    // Connectivity counts as present only when the reply body is not empty; an
                    // empty reply or any failure gives false.
                    return !string.IsNullOrEmpty(result);
                }
                catch (WebException wex)
                {
                    if (wex.Status == WebExceptionStatus.Timeout)
                        return false;
                    WriteWebExceptionToLog(wex, "Ett fel (WebException) har inträffat vid kontroll av anslutning!");
                    return false;
                }
                catch (Exception ex)
                {
                    WriteGeneralExceptionToLog(ex, "Ett fel (Exception) har inträffat vid kontroll av anslutning!");
                    return false;
                }
            }
        }

        private void WriteWebExceptionToLog(WebException e, string errortext = "")
        {
            // Timeouts are dropped here as well, so even a direct call never logs them.
            if (e.Status == WebExceptionStatus.Timeout)
                return;
            var error = "";
            error += errortext;
            error += "\r\n";
            error += "Status: " + e.Status.ToString();
            error += "\r\n";
            error += "Feltext: " + e.Message;
            error += "\r\n";
            Globals.traceLogger.Error(error);
        }

        private void WriteGeneralExceptionToLog(Exception e, string errortext = "")
        {
            var error = "";
            error += errortext;
            error += "\r\n";
            error += "Feltext: " + e.Message;
            error += "\r\n";
            Globals.traceLogger.Error(error);
        }

        private class WebClientWithTimeout : WebClient
        {
            protected override WebRequest GetWebRequest(Uri address)
            {
                WebRequest result = base.GetWebRequest(address);
                // WebRequest.Timeout is in milliseconds, taken from the interval settings when
                // each request is created.
                result.Timeout = Globals.intervalSettings.WebApiTimeout;
                return result;
            }
        }
    }
}
