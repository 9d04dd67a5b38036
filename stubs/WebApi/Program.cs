// Stand-in for the company's web API that Sender XC calls through Infra/WebserviceHelperPF.cs. The real
// service can't be had here, so this small HTTP server answers the same requests from plain files in its
// data folder (accounts, contract objects, clients, published updates) and registers devices in the local
// IoT hub folder (SENDERXC_IOTHUB) when it hands out connection strings.
//   SenderWebApiStandIn.exe [data folder]      default: the data folder beside the program
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Azure.Devices.Client;
using Newtonsoft.Json;
using Selnera.Produktion.SenderFrontendApi.Contracts.Models.Enums;
using Selnera.Produktion.SenderFrontendApi.Contracts.Models.Models;

namespace SenderWebApi
{
    public class WebApiStandIn : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly string _data;

        public WebApiStandIn(string dataFolder)
        {
            _data = Path.GetFullPath(dataFolder);
            Url = Settings()["url"];
            _listener.Prefixes.Add(Url);
        }

        public string Url { get; }

        public static void Main(string[] args)
        {
            using (var server = new WebApiStandIn(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data")))
            {
                server.Start();
                Console.WriteLine("Web API stand-in listening on " + server.Url);
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }

        public void Start()
        {
            _listener.Start();
            _listener.BeginGetContext(OnRequest, null);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
                _listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception)
            {
                return; // stopped
            }

            int status;
            byte[] bytes;
            try
            {
                var parts = context.Request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
                if (parts.Length == 2 && parts[0] == "downloads")
                {
                    (status, bytes) = (200, File.ReadAllBytes(UpdateFile(parts[1])));
                }
                else
                {
                    var (code, body) = Answer(context.Request, parts);
                    (status, bytes) = (code, Encoding.UTF8.GetBytes(body));
                }
            }
            catch (Exception e)
            {
                (status, bytes) = (500, Encoding.UTF8.GetBytes(e.Message));
            }
            context.Response.StatusCode = status;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        (int, string) Answer(HttpListenerRequest request, string[] parts)
        {
            var settings = Settings();
            var secret = Convert.ToBase64String(Encoding.UTF8.GetBytes(settings["secretSenderKey"]));
            if (request.Headers["SecretSenderKey"] != secret || request.Headers["Ocp-Apim-Subscription-Key"] != settings["subscriptionKey"])
            {
                return (401, "Unauthorized");
            }
            if (parts.Length < 2 || parts[0] != "senderxc")
            {
                return (404, "Not found");
            }

            switch (parts[1])
            {
                case "connectivity":
                    return (200, "OK");
                case "pin" when parts.Length == 3:
                    var account = Account(parts[2]);
                    return account != null && account[0] == request.Headers["sftpUsername"] && account[1] == request.Headers["sftpPassword"]
                        ? (200, account[2])
                        : (403, "Forbidden");
                case "iotconnectionstring" when parts.Length == 7 && parts[3] == "machinename" && parts[5] == "pin":
                    return ConnectionString(parts[2], parts[4], parts[6], settings["hubHostName"]);
                case "validering":
                    return (200, Validate(request.QueryString["gpxnummer"], request.QueryString.GetValues("avtalsobjekt") ?? new string[0]));
                case "checkdeviceupdate" when parts.Length == 6 && parts[2] == "senderbinaryversion" && parts[4] == "senderconfigversion":
                    return (200, JsonConvert.SerializeObject(DeviceUpdate(parts[3], parts[5], request.Url)));
                default:
                    return (404, "Not found");
            }
        }

        /// <summary>
        /// A connection string for device "sdcid-machine", registered in the hub with its own key on first use.
        /// </summary>
        (int, string) ConnectionString(string sdcid, string machineName, string pin, string hubHostName)
        {
            var account = Account(sdcid);
            if (account == null || account[2] != pin)
            {
                return (403, "Forbidden");
            }
            var hub = LocalHub.FromSettings();
            var deviceId = sdcid + "-" + machineName;
            var key = hub.ReadDevice(deviceId)?.Value<string>("key");
            if (key == null)
            {
                key = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
                hub.RegisterDevice(deviceId, key);
            }
            return (200, $"HostName={hubHostName};DeviceId={deviceId};SharedAccessKey={key}");
        }

        /// <summary>
        /// One row per number sent, in order, from the contract-object and client files.
        /// </summary>
        string Validate(string gpx, IEnumerable<string> numbers)
        {
            var objects = Rows("avtalsobjekt.txt").ToDictionary(row => row[0], row => row);
            var clients = new HashSet<string>(Rows("uppdragsgivare.txt").Select(row => row[0]));
            var rows = new List<SenderXCValidationResponse>();
            foreach (var number in numbers)
            {
                var row = new SenderXCValidationResponse { SentAvtalsobjektnummer = number, SentGpx = gpx };
                SenderXCValidationResult result;
                if (!objects.TryGetValue(number, out var contractObject))
                {
                    result = SenderXCValidationResult.AktivtAvtalsobjektSaknas;
                }
                else if (!clients.Contains(contractObject[1]))
                {
                    result = SenderXCValidationResult.AvtalsobjektetsUppdragsgivareSaknasIPF;
                }
                else if (contractObject[1] == gpx)
                {
                    result = SenderXCValidationResult.ValideradOK;
                }
                else
                {
                    result = contractObject.ElementAtOrDefault(2) == "yes" ? SenderXCValidationResult.UppdragsgivareMismatcharMenOK : SenderXCValidationResult.UppdragsgivareMismatchar;
                    row.CorrectGpx = contractObject[1];
                }
                row.ResultCode = (int)result;
                row.ResultText = Description(result);
                rows.Add(row);
            }
            using (var writer = new StringWriter())
            {
                var noNamespace = new XmlSerializerNamespaces();
                noNamespace.Add("", "");
                new XmlSerializer(typeof(List<SenderXCValidationResponse>)).Serialize(writer, rows, noNamespace);
                return writer.ToString();
            }
        }

        /// <summary>
        /// The published program when it is newer than the device's, and the published configuration when
        /// its version differs; null when neither.
        /// </summary>
        DeviceUpdate DeviceUpdate(string binaryVersion, string configVersion, Uri requestUrl)
        {
            var downloads = requestUrl.GetLeftPart(UriPartial.Authority) + "/downloads/";
            var program = Rows(Path.Combine("updates", "program.txt")).FirstOrDefault();
            var config = Rows(Path.Combine("updates", "config.txt")).FirstOrDefault();

            DeviceBinaryUpdate binary = null;
            if (program != null && Version.TryParse(program[0], out var published) && (!Version.TryParse(binaryVersion, out var current) || published > current))
            {
                var forceDate = string.IsNullOrEmpty(program.ElementAtOrDefault(1)) ? (DateTime?)null : DateTime.Parse(program[1]);
                var installer = program.ElementAtOrDefault(2) ?? "";
                binary = new DeviceBinaryUpdate(program[0], new KeyValuePair<string, string>(installer, downloads + Uri.EscapeDataString(installer)), File.GetLastWriteTimeUtc(UpdateFile("program.txt")), forceDate);
            }

            DeviceConfigUpdate configUpdate = null;
            if (config != null && config[0] != configVersion)
            {
                var files = (config.ElementAtOrDefault(1) ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(f => f.Trim());
                configUpdate = new DeviceConfigUpdate(config[0], files.ToDictionary(f => f, f => downloads + Uri.EscapeDataString(f)), File.GetLastWriteTimeUtc(UpdateFile("config.txt")));
            }

            return binary == null && configUpdate == null ? null : new DeviceUpdate(binary, configUpdate);
        }

        static string Description(SenderXCValidationResult result)
        {
            var field = typeof(SenderXCValidationResult).GetField(result.ToString());
            var description = (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute));
            return description?.Description ?? result.ToString();
        }

        string UpdateFile(string name)
        {
            var path = Path.GetFullPath(Path.Combine(_data, "updates", name));
            if (!path.StartsWith(Path.Combine(_data, "updates") + Path.DirectorySeparatorChar))
            {
                throw new FileNotFoundException(name);
            }
            return path;
        }

        string[] Account(string sdcid) => Rows("accounts.txt").FirstOrDefault(row => row[0] == sdcid);

        Dictionary<string, string> Settings() =>
            Lines("settings.txt").Select(line => line.Split(new[] { '=' }, 2)).ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim());

        IEnumerable<string[]> Rows(string file) => Lines(file).Select(line => line.Split(';').Select(part => part.Trim()).ToArray());

        IEnumerable<string> Lines(string file) =>
            File.ReadAllLines(Path.Combine(_data, file)).Where(line => line.Trim().Length > 0 && !line.TrimStart().StartsWith("#"));
    }
}
