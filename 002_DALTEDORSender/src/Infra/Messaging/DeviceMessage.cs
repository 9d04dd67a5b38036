using System;
using System.Collections.Generic;

namespace DALTEDOR.Sender.Infra.Messaging
{

    /// <summary>
    /// A device message to be transmitted between endpoints
    /// </summary>
    public class DeviceMessage
    {
        /// <summary>
        /// Both arguments are stored as given. Changing the dictionary afterwards changes this
        /// message's properties.
        /// </summary>
        public DeviceMessage(IDictionary<string, string> properties, object body)
        {
            Properties = properties;
            Body = body;
        }

        /// <summary>
        /// Message properties
        /// </summary>
        public IDictionary<string, string> Properties { get; }

        /// <summary>
        /// The body of the message
        /// </summary>
        public object Body { get; }
    }


    /// <summary>
    /// Etag and Type are set only in the constructor.
    /// </summary>
    public class StreamableDeviceMessageResult
    {
        /// <summary>
        /// The http-contained Etag of a HTTP response
        /// </summary>
        public string Etag { get; }

        /// <summary>
        /// The type of the contained endpoint response
        /// </summary>
        public Type Type { get; }

        public StreamableDeviceMessageResult(string etag, Type type)
        {
            Etag = etag;
            Type = type;
        }
    }

}
