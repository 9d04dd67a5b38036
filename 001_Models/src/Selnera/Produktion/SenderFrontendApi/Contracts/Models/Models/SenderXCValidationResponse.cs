using System;

namespace Selnera.Produktion.SenderFrontendApi.Contracts.Models.Models
{
    /// <summary>
    /// Serializable lets this answer pass through binary serialization; every member is a public
    /// settable property.
    /// </summary>
    [Serializable]
    public class SenderXCValidationResponse
    {
        /// <summary>
        /// ResultCode holds enum SenderXCValidationStatus containing SenderXCValidationResult as well as SenderXCValidationSeverity's
        /// </summary>
        public int ResultCode { get; set; }
        public string ResultText { get; set; }
        /// <summary>
        /// These echo what was sent, plus the expected Gpx, and may be null.
        /// </summary>
        public string? SentAvtalsobjektnummer { get; set; }
        public string? SentGpx { get; set; }
        public string? CorrectGpx { get; set; }
    }
}
