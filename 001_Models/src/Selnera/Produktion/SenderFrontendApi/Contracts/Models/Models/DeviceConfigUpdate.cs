using System;
using System.Collections.Generic;

namespace Selnera.Produktion.SenderFrontendApi.Contracts.Models.Models
{
    /// <summary>
    /// Describes a configuration update as a version plus download links, one per blob name.
    /// </summary>
    public class DeviceConfigUpdate
    {
        public DeviceConfigUpdate(string version, Dictionary<string, string> sasUrlDictionary, DateTime createdDate)
        {
            Version = version;
            // Keeps the caller's dictionary reference rather than a copy, so later changes made
            // through that reference show up here.
            SasUrlDictionary = sasUrlDictionary;
            CreatedDate = createdDate;
        }

        //Hash from configversion stored in updateConfig container
        public string Version { get; set; }

        //Uri as string and BlobName as key
        public Dictionary<string, string> SasUrlDictionary { get; set; }

        public DateTime CreatedDate { get; set; }
    }
}
