/*
 * Holds the outcome of validating one file's object definition values: a web service status header
 * and one row per object with three checks.
 */
using System.Collections.Generic;
using DALTEDOR.Sender.Infra;
using System.Web.UI;
using System.Runtime.Remoting.Channels;
using System.Runtime.CompilerServices;
using Selnera.Produktion.SenderFrontendApi.Contracts.Models;

namespace DALTEDOR.Sender.Domain
{
    public class ObjectDefinitionValidationResultRow
    {
        public bool ObjektId;
        public bool DelobjektId;
        public Selnera.Produktion.SenderFrontendApi.Contracts.Models.Enums.SenderXCValidationResult VonumOchGpxnr; //Frontend-api svarar om vonum är okej
    }

    public class ObjectDefinitionValidationResult
    {
        public Enums.WebbserviceReturnStatus ResultHeader;
        /// <summary>
        /// True only when ResultHeader is 0 and every row passes IsOk on VonumOchGpxnr and has
        /// ObjektId and DelobjektId true. A header of 0 with no rows gives true; any other header
        /// gives false.
        /// </summary>
        public bool IsEveryRowOK
        {
            get
            {
                if (ResultHeader == 0)
                {
                    foreach (var orr in ResultRows)
                    {
                        if (!orr.VonumOchGpxnr.IsOk())
                            return false;
                        if (!orr.ObjektId)
                            return false;
                        if (!orr.DelobjektId)
                            return false;
                    }
                    return true;
                }
                else
                    return false;
            }
        }
        public List<ObjectDefinitionValidationResultRow> ResultRows = new List<ObjectDefinitionValidationResultRow>();
    }
}
