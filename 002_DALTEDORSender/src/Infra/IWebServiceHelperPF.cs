/*
 * Declares a call that validates a list of avtalsobjektnummer together with a gpxnr and returns
 * the web service response.
 */
using System.Collections.Generic;
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra
{
    public interface IWebServiceHelperPF
    {
        AonumValidationWebserviceResponse ValidateAvtalsobjektnummerOchUppdragsgivare(List<string> avtalsobjektnummer, string gpxnr);
    }
}
