// Stand-in for the IoT hub itself: a folder on this machine (SENDERXC_IOTHUB, default "iothub" in the working folder).
//   devices/<deviceId>/device.json        {"key": "...", "status": "enabled" | "disabled"}   the registration
//   devices/<deviceId>/inbox/*.json       cloud-to-device messages: {"messageId", "properties": {...}, "body"}
//   devices/<deviceId>/events/*.json      device-to-cloud events written by SendEventAsync
//   devices/<deviceId>/twin.json          {"desired": {"$version": n, ...}, "reported": {"$version": n, ...}}
//   devices/<deviceId>/uploads/*.json     file uploads and their outcome, by correlation id
// Blob storage is Azure Storage at SENDERXC_IOTHUB_STORAGE (default: the development account of the emulator).
using System;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Azure.Devices.Shared;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.Azure.Devices.Client
{
    public class LocalHub
    {
        public const string UploadContainer = "fileuploads";
        static readonly object FileLock = new object();

        public LocalHub(string folder, string storageConnectionString)
        {
            Folder = Path.GetFullPath(folder);
            StorageConnectionString = storageConnectionString;
        }

        public string Folder { get; }
        public string StorageConnectionString { get; }

        public static LocalHub FromSettings() =>
            new LocalHub(Environment.GetEnvironmentVariable("SENDERXC_IOTHUB") ?? "iothub",
                         Environment.GetEnvironmentVariable("SENDERXC_IOTHUB_STORAGE") ?? "UseDevelopmentStorage=true");

        string DeviceFolder(string deviceId) => Path.Combine(Folder, "devices", deviceId);

        /// <summary>
        /// Registers a device with its key (or changes the key of one already there).
        /// </summary>
        public void RegisterDevice(string deviceId, string key)
        {
            Directory.CreateDirectory(DeviceFolder(deviceId));
            WriteJson(Path.Combine(DeviceFolder(deviceId), "device.json"), new JObject { ["key"] = key, ["status"] = "enabled" });
        }

        public JObject ReadDevice(string deviceId)
        {
            var path = Path.Combine(DeviceFolder(deviceId), "device.json");
            return File.Exists(path) ? ReadJson(path) : null;
        }

        public (TwinCollection Desired, TwinCollection Reported) ReadTwin(string deviceId)
        {
            var twin = ReadTwinJson(deviceId);
            return (new TwinCollection((JObject)twin["desired"]), new TwinCollection((JObject)twin["reported"]));
        }

        public void UpdateTwin(string deviceId, Action<JObject> change)
        {
            lock (FileLock)
            {
                var twin = ReadTwinJson(deviceId);
                change(twin);
                WriteJson(Path.Combine(DeviceFolder(deviceId), "twin.json"), twin);
            }
        }

        JObject ReadTwinJson(string deviceId)
        {
            var path = Path.Combine(DeviceFolder(deviceId), "twin.json");
            var twin = File.Exists(path) ? ReadJson(path) : new JObject();
            foreach (var part in new[] { "desired", "reported" })
            {
                if (!(twin[part] is JObject))
                {
                    twin[part] = new JObject { ["$version"] = 1 };
                }
            }
            return twin;
        }

        /// <summary>
        /// Puts a cloud-to-device message into the device's inbox, as the service side of a hub does.
        /// </summary>
        public string SendToDevice(string deviceId, string messageId, JObject properties, string body)
        {
            var inbox = Path.Combine(DeviceFolder(deviceId), "inbox");
            Directory.CreateDirectory(inbox);
            var path = Path.Combine(inbox, $"{DateTime.UtcNow:yyyyMMddHHmmssfffffff}-{messageId}.json");
            WriteJson(path, new JObject { ["messageId"] = messageId, ["properties"] = properties, ["body"] = body });
            return path;
        }

        internal string[] InboxFiles(string deviceId)
        {
            var inbox = Path.Combine(DeviceFolder(deviceId), "inbox");
            return Directory.Exists(inbox) ? Directory.GetFiles(inbox, "*.json").OrderBy(f => f, StringComparer.Ordinal).ToArray() : new string[0];
        }

        /// <summary>
        /// The message of an inbox file; the body is the "body" string, or the JSON text of a "body" object.
        /// A file that is no message is renamed to .invalid and gives null.
        /// </summary>
        internal Message ReadMessage(string path)
        {
            JObject json;
            try
            {
                json = ReadJson(path);
            }
            catch (JsonException)
            {
                File.Move(path, path + ".invalid");
                return null;
            }
            var body = json["body"];
            var text = body == null ? "" : body.Type == JTokenType.String ? (string)body : body.ToString(Formatting.None);
            var message = new Message(Encoding.UTF8.GetBytes(text)) { MessageId = (string)json["messageId"], LockToken = path };
            foreach (var property in (json["properties"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                message.Properties[property.Name] = (string)property.Value;
            }
            return message;
        }

        internal void WriteEvent(string deviceId, Message message)
        {
            var events = Path.Combine(DeviceFolder(deviceId), "events");
            Directory.CreateDirectory(events);
            WriteJson(Path.Combine(events, $"{DateTime.UtcNow:yyyyMMddHHmmssfffffff}-{message.MessageId}.json"), new JObject
            {
                ["messageId"] = message.MessageId,
                ["correlationId"] = message.CorrelationId,
                ["contentType"] = message.ContentType,
                ["contentEncoding"] = message.ContentEncoding,
                ["properties"] = JObject.FromObject(message.Properties),
                ["body"] = Encoding.UTF8.GetString(message.GetBytes())
            });
        }

        public JObject[] ReadEvents(string deviceId)
        {
            var events = Path.Combine(DeviceFolder(deviceId), "events");
            return Directory.Exists(events) ? Directory.GetFiles(events, "*.json").OrderBy(f => f, StringComparer.Ordinal).Select(ReadJson).ToArray() : new JObject[0];
        }

        internal void WriteUpload(string deviceId, string correlationId, JObject upload)
        {
            var uploads = Path.Combine(DeviceFolder(deviceId), "uploads");
            Directory.CreateDirectory(uploads);
            WriteJson(Path.Combine(uploads, correlationId + ".json"), upload);
        }

        internal void WriteUpload(string deviceId, string correlationId, Action<JObject> change)
        {
            lock (FileLock)
            {
                var path = Path.Combine(DeviceFolder(deviceId), "uploads", correlationId + ".json");
                var upload = File.Exists(path) ? ReadJson(path) : new JObject();
                change(upload);
                WriteUpload(deviceId, correlationId, upload);
            }
        }

        static JObject ReadJson(string path) => JObject.Parse(File.ReadAllText(path));

        /// <summary>Writes through a temporary file, so a reader never sees half a file.</summary>
        static void WriteJson(string path, JObject json)
        {
            var temporary = path + ".tmp";
            File.WriteAllText(temporary, json.ToString(Formatting.Indented));
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            File.Move(temporary, path);
        }
    }
}
