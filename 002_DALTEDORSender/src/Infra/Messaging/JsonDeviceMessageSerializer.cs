using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Sender.Contracts.Commands;

namespace DALTEDOR.Sender.Infra.Messaging
{
    /// <summary>
    /// A serializer that utilizes the Json.Net serializer to serialize an incoming
    /// device message &lt;-&gt; streamable device message
    /// </summary>
    public class JsonDeviceMessageSerializer : IDeviceMessageSerializer
    {
        public const string JsonUtf8ContentType = "application/json;charset=utf-8";
        public const string JsonContentType = "application/json";

        /// <summary>
        /// With All, the serialized body gets $type entries. Deserialize turns type names off, so
        /// these entries are written but never followed.
        /// </summary>
        private static readonly JsonSerializerSettings DefaultSettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.All
        };

        private static readonly Encoding DefaultEncoding = Encoding.UTF8;

        /// <summary>
        /// Initialize an instance of <see cref="JsonDeviceMessageSerializer"/>
        /// using default settings and UTF8 encoding
        /// </summary>
        public JsonDeviceMessageSerializer()
            : this(DefaultSettings, DefaultEncoding)
        {
        }

        /// <summary>
        /// Initialize an instance of <see cref="JsonDeviceMessageSerializer"/>
        /// using provided <paramref name="jsonSerializerSettings"/> and UTF8 encoding
        /// </summary>
        /// <param name="jsonSerializerSettings">The Json serializer settings to utilize when [de]serializing device messages</param>
        public JsonDeviceMessageSerializer(JsonSerializerSettings jsonSerializerSettings)
            : this(jsonSerializerSettings, DefaultEncoding)
        {
        }

        /// <summary>
        /// The header comes from the encoding's HeaderName. For UTF-8 it is
        /// "application/json;charset=utf-8", which equals JsonUtf8ContentType, so such messages use
        /// the direct path in Deserialize.
        /// </summary>
        internal JsonDeviceMessageSerializer(JsonSerializerSettings jsonSerializerSettings, Encoding encoding)
        {
            Settings = jsonSerializerSettings;
            Encoding = encoding;
            EncodingHeaderValue = "application/json;charset=" + Encoding.HeaderName;
        }

        protected JsonSerializerSettings Settings { get; }
        protected Encoding Encoding { get; }
        protected string EncodingHeaderValue { get; }

        /// <summary>
        /// Deserialize the streamable device message
        /// using encoding and type as stipulated by the properties
        /// of the streamable device message before returning the actual .NET message
        /// </summary>
        /// <param name="streamable">The streamable device message to deserialize</param>
        public DeviceMessage Deserialize(StreamableDeviceMessage streamable)
        {
            // A message without a content type is rejected before any body is read.
            if (!streamable.Properties.TryGetValue(DeviceMessageHeaders.RebusContentType, out var contentType))
            {
                throw new InvalidOperationException("Content type header [rbs2-content-type] when deserializing not found in device message");
            }

            if (contentType.Equals(JsonUtf8ContentType, StringComparison.OrdinalIgnoreCase))
            {
                return GetMessage(streamable, Encoding);
            }

            // This prefix test is case-sensitive, unlike the exact match above. Anything starting
            // this way has its charset read from the header.
            if (contentType.StartsWith(JsonContentType))
            {
                var bodyEncoding = GetEncoding(contentType);

                return GetMessage(streamable, bodyEncoding);
            }

            throw new FormatException($"Content type unknown when deserializing [{contentType}]");
        }

        /// <summary>
        /// Serialize and return the device message to a streamable device message
        /// using the encoding and type as stipulated by the properties contained
        /// within the device message
        /// </summary>
        /// <param name="message">The message to serialize</param>
        public StreamableDeviceMessage Serialize(DeviceMessage message)
        {
            var jsonSerializer = JsonSerializer.Create(Settings);

            var body = new MemoryStream();

            IDictionary<string, string> props;
            using (var sw = new StreamWriter(body))
            using (JsonWriter writer = new JsonTextWriter(sw))
            {
                jsonSerializer.Serialize(writer, message.Body);
            }

            // A new message id is set on every call, so serializing one message twice gives two
            // ids. The content type is always overwritten, but a type header the caller set is
            // kept.
            props = message.Properties.Clone();
            props[DeviceMessageHeaders.RebusMessageId] = Guid.NewGuid().ToString();
            props[DeviceMessageHeaders.RebusContentType] = EncodingHeaderValue;

            if (!props.ContainsKey(DeviceMessageHeaders.RebusMessageType))
            {
                // Written as "Namespace.Type, AssemblyName" with no version, the form Type.GetType
                // resolves when reading.
                props[DeviceMessageHeaders.RebusMessageType] = $"{message.Body.GetType().FullName}, {message.Body.GetType().Assembly.GetName().Name}";
            }

            // The writer closed the stream; its bytes are handed on in a fresh one, at the start.
            return new StreamableDeviceMessage(props, new MemoryStream(body.ToArray()));
        }

        /// <summary>
        /// Example: "application/json; charset=utf-16" splits at ';'. The token " charset=utf-16"
        /// has the key "charset" after trimming, giving "utf-16". The value itself is not trimmed.
        /// Tokens with no '=' or with more than one are ignored. Without a charset, the instance
        /// encoding is used.
        /// </summary>
        protected Encoding GetEncoding(string contentType)
        {
            var encodingToken = contentType
                .Split(';')
                .Select(token => token.Split('='))
                .Where(tokens => tokens.Length == 2)
                .FirstOrDefault(tokens => tokens[0].Trim() == "charset");

            if (encodingToken == null)
            {
                return Encoding;
            }

            var charset = encodingToken[1];

            try
            {
                // Unknown charset names make GetEncoding throw; they are reported as
                // FormatException.
                return Encoding.GetEncoding(charset);
            }
            catch (Exception e)
            {
                throw new FormatException($"Could not turn charset '{charset}' into proper encoding!", e);
            }
        }

        protected DeviceMessage GetMessage(StreamableDeviceMessage streamable, Encoding bodyEncoding)
        {
            // A missing type header gives null, and the body is then read without a target type.
            // Type.GetType also gives null for names it cannot resolve, so those take the same
            // path.
            var type = GetTypeOrNull(streamable);
            // Only the hub's message types are built from a message.
            if (type != null && type.Assembly != typeof(ResetIoTConnectionCommand).Assembly)
            {
                throw new FormatException($"Message type not accepted [{type.FullName}]");
            }

            var body = Deserialize(streamable.Body, type, bodyEncoding);

            return new DeviceMessage(streamable.Properties.Clone(), body);
        }

        protected static Type GetTypeOrNull(StreamableDeviceMessage streamable)
        {
            return streamable.GetTypeOrNull();
        }

        protected object Deserialize(Stream body, Type type, Encoding bodyEncoding)
        {
            try
            {
                // The type comes from the message's type header; type names inside the body are
                // not followed.
                var jsonSerializer = JsonSerializer.Create(Settings);
                // Only this serializer instance changes; the shared Settings object keeps its own
                // value.
                jsonSerializer.TypeNameHandling = TypeNameHandling.None;

                // Left open so the error below can still read the body.
                using (var sr = new StreamReader(body, bodyEncoding, true, 1024, true))
                using (JsonReader reader = new JsonTextReader(sr))
                {
                    // Without a type, Json.NET returns a JToken-based object rather than a typed
                    // message.
                    return type == null
                        ? jsonSerializer.Deserialize(reader)
                        : jsonSerializer.Deserialize(reader, type);
                }
            }
            catch (Exception e)
            {
                // Bodies over 32768 bytes are not echoed into the error; only their length and the
                // original error are reported. Length needs a seekable stream.
                if (body.Length > 32768)
                {
                    throw new InvalidOperationException(
                        $"Body length exhaustion [original: {body.Length}), exception: {e.Message}]");
                }

                // The failed read moved the position. Rewinding lets the whole body be echoed;
                // this is why the reader above leaves the stream open.
                body.Position = 0;
                throw new FormatException($"Failure deserializing [body: '{new StreamReader(body, bodyEncoding).ReadToEnd()}', exception: {e.Message}]");
            }
        }
    }
}
