using System;
using System.Collections.Generic;
using System.IO;

namespace DALTEDOR.Sender.Infra.Messaging
{
    /// <summary>
    /// A wrapper around a stream that is transmittable between endpoints
    /// </summary>
    public class StreamableDeviceMessage
    {
        /// <summary>
        /// The stream is stored as given. Reading it advances its position, so a second read needs
        /// a rewind.
        /// </summary>
        public StreamableDeviceMessage(IDictionary<string, string> properties, Stream body)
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
        public Stream Body { get; }
    }

    public static class StreamableDeviceMessageExtensions
    {
        /// <summary>
        /// Return the type of the specified streamable device message
        /// </summary>
        public static Type GetTypeOrNull(this StreamableDeviceMessage streamable)
        {
            // A missing type header means "no type", not an error.
            if (!streamable.Properties.TryGetValue(DeviceMessageHeaders.RebusMessageType, out var typeString))
            {
                return null;
            }
            try
            {
                // Names that cannot be resolved give null. Only thrown errors, such as a null or
                // malformed name, are reported as InvalidOperationException.
                return Type.GetType(typeString);
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(
                    $"Failure getting type [name: {typeString}, exception: {e.Message}]");
            }
        }
    }
}
