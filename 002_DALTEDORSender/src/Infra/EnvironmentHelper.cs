using DALTEDOR.Sender.Domain;
using System;
using System.Text.RegularExpressions;

namespace DALTEDOR.Sender.Infra
{
    public static class EnvironmentHelper
    {
        /// <summary>
        /// Only the first label after "api." is captured, so "api.u10.selnera.se" yields "u10",
        /// then "U10".
        /// </summary>
        private static readonly Regex ApiEnvironmentRegex = new Regex(@"api\.(?<api>\w*)\.selnera.se", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex SftpEnvironmentRegex = new Regex(@"sender\.(?<sftp>\w*)\.daltedor.se", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private const string ProductionEnvironment = "Prod";

        /// <summary>
        /// Like <see cref="PF"/> but returns <see cref="String.Empty"/> instead of production.
        /// </summary>
        public static string EnvironmentString
        {
            get
            {
                var pf = PF;
                // Compared ignoring case, while IsProduction compares exactly; both agree because
                // Find only ever returns the first character upper-cased.
                if (string.Equals(pf, ProductionEnvironment, StringComparison.InvariantCultureIgnoreCase))
                {
                    return string.Empty;
                }

                return pf;
            }
        }

        /// <summary>
        /// Exact match works because the fallback is "Prod" and a captured "prod" is returned as
        /// "Prod".
        /// </summary>
        public static bool IsProduction => PF == ProductionEnvironment;

        /// <example>
        /// Will return 
        /// <c>Prod</c>, 
        /// <c>Test</c>, 
        /// <c>U1</c>,
        /// <c>U10</c> ...
        /// </example>
        public static string Sftp
        {
            get
            {
                var webApiUrl = Globals.senderApplicationSettings.SFtpHost;
                // A null host is matched as empty, which falls through to production instead of
                // throwing.
                var matches = SftpEnvironmentRegex.Match(webApiUrl ?? "");
                // The group can capture an empty label, which then counts as a success and returns
                // an empty string, not production.
                if (matches.Success && matches.Groups["sftp"].Success)
                {
                    return matches.Groups["sftp"].Value.FirstCharToUpper();
                }

                return ProductionEnvironment.FirstCharToUpper();
            }
        }

        /// <example>
        /// Will return 
        /// <c>Prod</c>, 
        /// <c>Test</c>, 
        /// <c>U1</c>,
        /// <c>U10</c> ...
        /// </example>
        public static string PF
        {
            get
            {
                var webApiUrl = Globals.senderApplicationSettings.WebApiUrl;

                return Find(webApiUrl);
            }
        }


        /// <example>
        /// Will return 
        /// <c>Prod</c>, 
        /// <c>Test</c>, 
        /// <c>U1</c>,
        /// <c>U10</c> ...
        /// </example>
        public static string Find(string environmentString)
        {
            // Any input without an "api.<label>.selnera.se" part, including null, is treated as
            // production.
            var matches = ApiEnvironmentRegex.Match(environmentString ?? "");
            if (matches.Success && matches.Groups["api"].Success)
            {
                return matches.Groups["api"].Value.FirstCharToUpper();
            }

            return ProductionEnvironment.FirstCharToUpper();
        }
    }
}
