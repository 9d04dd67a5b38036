/*
 * A new instance starts with LocalTwinDesiredPropertyVersion 1 and ConfigVersion null.
 */
using System;

namespace DALTEDOR.Sender.Domain.UserSettings
{
    [Serializable]
    public class DeviceSettings
    {
        public string ConfigVersion { get; set; }
        public long LocalTwinDesiredPropertyVersion { get; set; } = 1L;
    }
}
