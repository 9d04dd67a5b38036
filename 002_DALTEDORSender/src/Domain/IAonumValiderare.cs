/*
 * Declares validation of a list of avtalsobjektnummer against a gpxnr for one named file.
 */
using System.Collections.Generic;

namespace DALTEDOR.Sender.Domain
{
    public interface IAonumValiderare
    {
        AonumValidationResult Validate(List<string> avtalsobjektnummer, string gpxnr, string filename);
    }
}
