/*
 * Turns a list of numbers and a gpxnr into a validation result, either locally or through the web
 * service helper. A single number that does not start with eight digits is rejected without a
 * call, as one row with VonumError. Otherwise the reply's status is copied into the header, and
 * rows are built only for a Svar reply. After IngetSvar or Error, ResultRows stays null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using static DALTEDOR.Sender.Domain.Enums;

namespace DALTEDOR.Sender.Domain
{
  public class AonumValidatorCallingPf
  {
    /// <summary>
    /// The pattern is anchored only at the start, so "12345678abc" matches and "1234567" does not.
    /// </summary>
    static Regex AoVoRegexp = new Regex(@"^\d{8}", RegexOptions.Compiled);

    public AonumValidationResult Validate(List<string> avtalsobjektnummer, string gpxnr, Infra.WebserviceHelperPF webservice)
    {
      var result = new AonumValidationResult();

      // The local check runs only for a one-element list, so with several numbers each one is left
      // to the service. An empty list also goes to the service, so First() is never reached for
      // it.
      if (avtalsobjektnummer.Count == 1 && !AoVoRegexp.IsMatch(avtalsobjektnummer.First()))
      {
        result.ResultHeader = WebbserviceReturnStatus.Svar;
        result.ResultRows = new List<AonumValidationResultRow>();
        var e = new AonumValidationResultRow
        {
          SentAvtalsobjektnummer = avtalsobjektnummer.First(),
          SentGpx = gpxnr,
          Status = Selnera.Produktion.SenderFrontendApi.Contracts.Models.Enums.SenderXCValidationResult.VonumError,
          ResultText = "",
          CorrectGpx = ""
        };
        result.ResultRows.Add(e);
        return result;
      }

      var res = webservice.ValidateAvtalsobjektnummerOchUppdragsgivare(avtalsobjektnummer, gpxnr);

      if (res.WebServiceReturnStatus == WebbserviceReturnStatus.IngetSvar)
      {
        result.ResultHeader = WebbserviceReturnStatus.IngetSvar;
        return result;
      }

      if (res.WebServiceReturnStatus == WebbserviceReturnStatus.Error)
      {
        result.ResultHeader = WebbserviceReturnStatus.Error;
        return result;
      }

      if (res.WebServiceReturnStatus == WebbserviceReturnStatus.Svar)
      {
        result.ResultHeader = WebbserviceReturnStatus.Svar;
        result.ResultRows = new List<AonumValidationResultRow>();

        foreach (var row in res.ResultRows)
        {
          // The reply's code is cast to the enum, so it maps by underlying value. A code with no
          // named member is kept as is and fails IsOk.
          var o = new AonumValidationResultRow()
          {
            SentAvtalsobjektnummer = row.SentAvtalsobjektnummer,
            SentGpx = row.SentGpx,
            ResultText = row.ResultText,
            CorrectGpx = row.CorrectGpx,
            Status = (Selnera.Produktion.SenderFrontendApi.Contracts.Models.Enums.SenderXCValidationResult)row.ResultCode
          };
          result.ResultRows.Add(o);
        }
      }

      return result;
    }
  }
}
