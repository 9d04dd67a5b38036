/*
 * Holds one installer release: its version, an installer reference as a key-value pair, its
 * creation time and an optional force date.
 */
using System;
using System.Collections.Generic;

namespace Selnera.Produktion.SenderFrontendApi.Contracts.Models.Models
{
    public class DeviceBinaryUpdate
    {
        /// <summary>
        /// Stores each argument as given, without checks, so null or default values pass through.
        /// </summary>
        public DeviceBinaryUpdate(string version, KeyValuePair<string, string> sasUrlUpdateInstaller, DateTime createdDate, DateTime? forceDate)
        {
            this.Version = version;
            this.SasUrlUpdateInstaller = sasUrlUpdateInstaller;
            this.CreatedDate = createdDate;
            this.ForceDate = forceDate;
        }
        // as string
        public string Version { get; set; }

        // Uri as string and BlobName as key
        public KeyValuePair<string, string> SasUrlUpdateInstaller { get; set; }

        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// Nullable, so a release may carry no force date.
        /// </summary>
        public DateTime? ForceDate { get; set; }
    }
}
