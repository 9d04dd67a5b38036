/*
 * Builds an ObjectDefinitionValidationResult for a file. When the file type calls for vonum
 * validation it asks _aonumValiderare, whose header replaces the initial Svar. Only with a header
 * of 0 does it add one row per object definition value, in list order.
 */
using System;
using System.Collections.Generic;
using DALTEDOR.Sender.Infra;
using System.Web.UI;
using System.Runtime.Remoting.Channels;
using Selnera.Produktion.SenderFrontendApi.Contracts.Models;


namespace DALTEDOR.Sender.Domain
{
    public class ObjectDefinitionValidator
    {
        /// <summary>
        /// Public so another IAonumValiderare can be assigned before Validate is called.
        /// </summary>
        public IAonumValiderare _aonumValiderare = new AonumValiderare(new WebserviceHelperPF());

        public virtual ObjectDefinitionValidationResult Validate(string filename, List<ObjectDefinitionValues> odvList, string gpxnr)
        {
            string filtyp = Utilities.GetFileExtensionFromFilename(filename);

            var odvr = new ObjectDefinitionValidationResult();
            odvr.ResultHeader = Enums.WebbserviceReturnStatus.Svar;
   
            var aonumValidationResult = new AonumValidationResult();
            if (Valideringsbeslutare.SkallVonumValideras(filtyp))
            {
                var vonumsfranOdvs = GetVonumsFromOdvs(odvList);
                aonumValidationResult = _aonumValiderare.Validate(vonumsfranOdvs, gpxnr, filename);
                odvr.ResultHeader = aonumValidationResult.ResultHeader;
            }

            if (odvr.ResultHeader == 0)
            {
                for(int index=0; index<odvList.Count; index++)
                {
                    var orr = new ObjectDefinitionValidationResultRow();
                    // Each check starts true and is cleared only when the file type requires it
                    // and the validator rejects the value; the DelobjektId check is also skipped
                    // when its element is missing.
                    orr.DelobjektId = true;
                    if (Valideringsbeslutare.SkallDelobjektIdValideras(filtyp) && !odvList[index].DelobjektIdElementSaknas)
                    {
                        if (!Validators.ValidateDelobjektId(odvList[index].DelobjektId))
                            orr.DelobjektId = false;
                    }
                    orr.ObjektId = true;
                    if (Valideringsbeslutare.SkallObjektIdValideras(filtyp))
                    {
                        if (!Validators.ValidateObjektId(odvList[index].ObjektId))
                            orr.ObjektId = false;
                    }

                    orr.VonumOchGpxnr = Selnera.Produktion.SenderFrontendApi.Contracts.Models.Enums.SenderXCValidationResult.ValideradOK;
                    if (Valideringsbeslutare.SkallVonumValideras(filtyp))
                    {
                        // Reads the aonum result by the same index, so it relies on one result row
                        // per object definition value, in the same order.
                        orr.VonumOchGpxnr = aonumValidationResult.ResultRows[index].Status;
                    }

                    odvr.ResultRows.Add(orr);
                }
            }

            return odvr;
        }

        private List<string> GetVonumsFromOdvs(List<ObjectDefinitionValues> odvs)
        {
            List<string> retur = new List<string>();
            foreach(var odv in odvs)
            {
                // A blank vonum still adds an empty string so positions stay aligned with odvList.
                if (!string.IsNullOrWhiteSpace(odv.Vonum))
                {
                    // Line breaks are removed, so "12\r\n34" is sent as "1234".
                    var vonumsomMedskickasTillSDCWS = odv.Vonum.Replace("\n", "").Replace("\r", "");
                    retur.Add(vonumsomMedskickasTillSDCWS);
                }
                else
                {
                    retur.Add("");
                }
            }
            return retur;
        }
    }
}
