/*
 * Serializable holder for connection and key settings. Debug logging falls back to a default based
 * on the environment until a value is assigned.
 */
using System;
using DALTEDOR.Sender.Infra;

namespace DALTEDOR.Sender.Domain
{
    /// <summary>
    /// Settings that is present on both development, test and production
    /// </summary>
    [Serializable()]
    public class SenderApplicationSettings
    {
        public string SFtpHost { get; set; }
        public int SFtpPort { get; set; }
        public string WebApiUrl { get; set; }
        public string WebApiKey { get; set; }
        public string SecretSenderKey { get; set; }
        public string SupportEmail { get; set; }

        private bool? _debugLoggingEnabled;

        public bool DebugLoggingEnabled
        {
            get
            {
                // Null means no value has been assigned: debug logging is then on outside
                // production and off in production. Any assigned value takes precedence from then
                // on.
                return _debugLoggingEnabled ?? !EnvironmentHelper.IsProduction;
            }
            set { _debugLoggingEnabled = value; }
        }
    }
}
