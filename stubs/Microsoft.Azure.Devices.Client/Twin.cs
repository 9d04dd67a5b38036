// Stand-in for the device twin types of the Azure IoT SDK (Microsoft.Azure.Devices.Shared): JSON property bags with a version.
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.Azure.Devices.Shared
{
    public class TwinCollection : IEnumerable<KeyValuePair<string, object>>
    {
        const string VersionName = "$version";

        internal JObject Json { get; }

        public TwinCollection() : this(new JObject())
        {
        }

        internal TwinCollection(JObject json)
        {
            Json = json;
        }

        public long Version => Json.Value<long?>(VersionName) ?? 0;

        public bool Contains(string propertyName) => Json.ContainsKey(propertyName);

        public dynamic this[string propertyName]
        {
            get
            {
                // A property that is not there gives null in this stub, unlike the Azure IoT SDK,
                // which throws ArgumentOutOfRangeException.
                var token = Json[propertyName];
                return token is JValue value ? value.Value : token;
            }
            set => Json[propertyName] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
        }

        public string ToJson(Formatting formatting = Formatting.None) => Json.ToString(formatting);

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            foreach (var property in Json.Properties())
            {
                if (property.Name != VersionName)
                {
                    yield return new KeyValuePair<string, object>(property.Name, property.Value is JValue value ? value.Value : property.Value);
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class TwinProperties
    {
        public TwinCollection Desired { get; set; }
        public TwinCollection Reported { get; set; }
    }

    public class Twin
    {
        public Twin(TwinProperties properties)
        {
            Properties = properties;
        }

        public TwinProperties Properties { get; }

        public string ToJson(Formatting formatting = Formatting.None) =>
            new JObject { ["properties"] = new JObject { ["desired"] = Properties.Desired.Json, ["reported"] = Properties.Reported.Json } }.ToString(formatting);
    }

    public delegate System.Threading.Tasks.Task DesiredPropertyUpdateCallback(TwinCollection desiredProperties, object userContext);
}
