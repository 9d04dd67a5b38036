/*
 * Holds the outcome of checking a batch of numbers against a web service: a header status, one row
 * per number sent, and the time and file name of the run. A row passes when its status is one of
 * the two OK values, and a result passes only when every row does.
 */
using Selnera.Produktion.SenderFrontendApi.Contracts.Models.Enums;
using static DALTEDOR.Sender.Domain.Enums;
using System;
using System.Collections.Generic;

namespace DALTEDOR.Sender.Domain
{
  public static class AonumValidationResultExtensions
  {
    public static bool IsOk(this SenderXCValidationResult e)
    {
      return e == SenderXCValidationResult.ValideradOK || e == SenderXCValidationResult.UppdragsgivareMismatcharMenOK;
    }
  }

  [Serializable]
  public class AonumValidationResult
  {
    public WebbserviceReturnStatus ResultHeader;
    public List<AonumValidationResultRow> ResultRows;
    public DateTime Validated;
    public string Filename;

    public bool IsEveryRowOK
    {
      get
      {
        // This throws if ResultRows is null, which is what the validator leaves for IngetSvar and
        // Error replies. An empty list yields true.
        foreach (var validationResult in ResultRows)
        {
          if (!validationResult.Status.IsOk())
            return false;
        }

        return true;
      }
    }
  }

  public class AonumValidationResultRow
  {
    public SenderXCValidationResult Status { get; set; }
    public string ResultText { get; set; }
    public string SentAvtalsobjektnummer { get; set; }
    public string SentGpx { get; set; }
    public string CorrectGpx { get; set; }
  }
}
