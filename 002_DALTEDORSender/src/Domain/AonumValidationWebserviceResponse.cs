/*
 * Carries a web service call's return status together with the validation rows that the call
 * returned.
 */
using System.Collections.Generic;
using Selnera.Produktion.SenderFrontendApi.Contracts.Models.Models;

namespace DALTEDOR.Sender.Domain
{
    public  class AonumValidationWebserviceResponse
    {
        public Enums.WebbserviceReturnStatus WebServiceReturnStatus;

        public List<SenderXCValidationResponse> ResultRows;
    }
}
