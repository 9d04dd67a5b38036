using System;
using System.Collections.Generic;
using DALTEDOR.Sender.Infra;

namespace DALTEDOR.Sender.Domain
{
  public class AonumValiderare : IAonumValiderare
  {
    private readonly AonumValidationResultRepository _aonumValidationResultRepository;

    private readonly AonumValidatorCallingPf _webservice;
    private readonly DALTEDOR.Sender.Infra.WebserviceHelperPF _webserviceHelperPF;

    public AonumValiderare(DALTEDOR.Sender.Infra.WebserviceHelperPF webserviceHelperPF)
    {
      _webserviceHelperPF = webserviceHelperPF;

      _aonumValidationResultRepository = new AonumValidationResultRepository();


      _webservice = new AonumValidatorCallingPf();
    }

    public AonumValidationResult Validate(List<string> avtalsobjektnummer, string gpxnr, string filename)
    {
      // Taken before the call, so Validated records when validation started, not when the answer
      // arrived.
      var now = DateTime.Now;
      var result = _webservice.Validate(avtalsobjektnummer, gpxnr, _webserviceHelperPF);

      result.Filename = filename;
      result.Validated = now;

      // No need to save the validation result if the entire validation process was successful for every row.
      if (result.ResultHeader == Enums.WebbserviceReturnStatus.Svar)
      {
        // This save runs before the row-count check below. A saved result therefore still has the
        // header Svar, even when it is then changed to Error.
        if (!result.IsEveryRowOK)
        {
          _aonumValidationResultRepository.SaveByFilename(filename, result);
        }

        //Check if the number of rows in the response are the same as in the request. If not, consider it as an erroneous response
        if (avtalsobjektnummer.Count != result.ResultRows.Count)
        {
          // Only the returned header changes; the rows are kept.
          result.ResultHeader = Enums.WebbserviceReturnStatus.Error;
        }
      }

      return result;
    }
  }
}
