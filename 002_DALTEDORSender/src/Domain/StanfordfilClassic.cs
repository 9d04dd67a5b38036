/*
 * Reads a classic StanForD text file into a list of fields split on the tilde character. It caches
 * the first Vonum, AvverkandeForetag, ObjektId and DelObjektId fields and the last Maskinnummer
 * field, and Save writes the whole list back over the file. Load runs from the constructor and
 * decides kanValideras. Komplettera stamps the file with a fresh 2990 block, the machine number
 * and company from the settings, and an empty DelObjektId when one is required. Retta writes
 * corrected Vonum, ObjektId and DelObjektId values. GetStamkoordinater reads pri files only and
 * GetAvleggskoordinater prl files only, returning coordinates as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALTEDOR.Sender.Infra;
using DALTEDOR.Sender.Pres;

namespace DALTEDOR.Sender.Domain
{
    internal class StanfordfilClassic : AbstractStanfordFile
    {
        /// <summary>
        /// Extension taken from the path at load time; the pri, prl and ktr checks compare it
        /// ignoring case.
        /// </summary>
        private string Extension;
        /// <summary>
        /// Raw text as loaded; it is not updated after edits, so it reflects the file only as it
        /// was at load time.
        /// </summary>
        private string FileContent;

        /// <summary>
        /// Fields in file order. Save writes them back in this order, so every insert must land at
        /// the right index.
        /// </summary>
        internal List<StanfordClassicField> fields;

        /// <summary>
        /// These hold the same objects as entries in fields, so ReplaceValue on them changes what
        /// Save writes; null means the field is absent.
        /// </summary>
        StanfordClassicField Vonum;
        StanfordClassicField Maskinnummer;
        StanfordClassicField AvverkandeForetag;
        StanfordClassicField ObjektId;
        StanfordClassicField DelObjektId;

        /// <summary>
        /// False when the file is empty, does not end with a tilde, or lacks an ObjektId that is
        /// required.
        /// </summary>
        private bool kanValideras;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="fullPath"></param>
        public StanfordfilClassic(string fullPath)
        {
            Load(fullPath);
        }

        /// <summary>
        /// Nothing to release for this file type.
        /// </summary>
        public override void DisposeXml()
        {
        }

        /// <summary>
        /// Sparar en återuppbygd stanfordfil
        /// </summary>
        internal override void Save()
        {
            // Each field's string form is appended in list order, and the result overwrites the
            // file at fi.
            var fileText = new System.Text.StringBuilder();
            for (int i = 0; i < fields.Count; i++)
            {
                fileText.Append(fields[i]);
            }
            Infra.Utilities.SaveStringToFile(fi.FullName, fileText.ToString());
        }

        /// <summary>
        /// Laddar in en stanfordfil och delar upp den i olika poster
        /// </summary>
        /// <param name="fullPath"></param>
        private void Load(string fullPath)
        {
            // fi and Size are set here, so Save, Variable2990Create and the extension checks
            // depend on Load having run.
            Extension = Utilities.GetFileExtensionFromFilename(fullPath);
            fi = new System.IO.FileInfo(fullPath);
            Size = fi.Length;

            FileContent = Infra.Utilities.LoadFileContentAsString(fullPath);
            CreateListOfStanfordClassicFields();
            GetCertainVariables();
        }

        private void CreateListOfStanfordClassicFields()
        {
            fields = new List<StanfordClassicField>();
            kanValideras = true;

            // An empty file, or one whose last character is not a tilde, yields no fields and
            // cannot be validated.
            if (FileContent.Length == 0)
            {
                kanValideras = false;
                return;
            }
            if (FileContent.Substring(FileContent.Length - 1) != "~")
            {
                kanValideras = false;
                return;
            }
            // Each pass turns the text before the next tilde into a field, then drops that text
            // and its tilde, so "A~B~" gives fields "A" and "B". The trailing-tilde check above
            // ensures a tilde is always found.
            var rest = FileContent;
            while (rest.Length > 0)
            {
                var indexOfTilde = rest.IndexOf("~");
                var fileField = new StanfordClassicField();
                fileField.SetUp(rest.Substring(0, indexOfTilde));
                fields.Add(fileField);
                if (rest.Length > 0)
                {
                    rest = rest.Substring(indexOfTilde + 1);
                }
            }
        }

        /// <summary>
        /// Hämta vissa värden ur den stanfordstanfordfilen, som tex vonummer
        /// </summary>
        private void GetCertainVariables()
        {
            // The first Vonum, AvverkandeForetag, ObjektId and DelObjektId field is kept, but
            // Maskinnummer ends up as the last "3 2 " field.
            Vonum = null;
            Maskinnummer = null;
            AvverkandeForetag = null;
            for (int i = 0; i < fields.Count; i++)
            {
                switch (fields[i].NameIncludingLastSpace)
                {
                    case "35 2 ":
                        if (Vonum == null)
                            Vonum = fields[i];
                        break;
                    case "3 2 ":
                        Maskinnummer = fields[i];
                        break;
                    case "34 2 ":
                        if (AvverkandeForetag == null)
                            AvverkandeForetag = fields[i];
                        break;
                    case "21 1 ":
                        if (ObjektId == null)
                            ObjektId = fields[i];
                        break;
                    case "21 2 ":
                        if (DelObjektId == null)
                            DelObjektId = fields[i];
                        break;
                }
            }
            // A missing ObjektId blocks validation only when Valideringsbeslutare requires one for
            // this extension.
            if (Valideringsbeslutare.SkallObjektIdValideras(Utilities.GetFileExtensionFromFilename(fi.Name)) && ObjektId == null)
                kanValideras = false;
        }

        /// <summary>
        /// Unlike MaskinnummerReplace, which changes only the cached field, this rewrites every "3
        /// 2 " field.
        /// </summary>
        public void ReplaceEveryMaskinnummer(string maskinnummer)
        {
            for (int i = 0; i < fields.Count; i++)
                if (fields[i].NameIncludingLastSpace == "3 2 ")
                    fields[i].ReplaceValue(maskinnummer);
        }

        /// <summary>
        /// True only for pri files whose first "267 1" field splits on spaces into two or more
        /// parts; later "267 1" fields are not examined.
        /// </summary>
        private bool TraddataExistsInPriFilAndContainsAtLeastTwoValues()
        {
            bool result = false;
            if (Extension.ToLower() == "pri")
            {
                for (int i = 0; i < fields.Count; i++)
                {
                    if (fields[i].NameExcludingLastSpace == "267 1")
                    {
                        var array = fields[i].Value.Split(' ');
                        if (array.Count() < 2) break;
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Finds tradkod among the space-separated values of a "266 1" field and returns the value
        /// at the same position in a "267 1" field. If those values split into 760, 762 and a, b,
        /// then tradkod 762 has index 1 and gives b. When several "267 1" fields have enough values
        /// the last one wins, and no match gives null.
        /// </summary>
        private string GetLatitudOrLongitudInPrifil(string tradkod)
        {
            string coordinate = null;
            if (Extension.ToLower() == "pri")
            {

                for (int i = 0; i < fields.Count; i++)
                {
                    if (fields[i].NameExcludingLastSpace == "266 1")
                    {
                        var tradkodsArray = fields[i].Value.Split(' ');
                        int index = -1;
                        for (int j = 0; j < tradkodsArray.Count(); j++)
                        {
                            if (tradkodsArray[j].Trim() == tradkod)
                            {
                                index = j;
                                break;
                            }
                        }

                        if (index >= 0)
                        {
                            for (int i2 = 0; i2 < fields.Count; i2++)
                            {
                                if (fields[i2].NameExcludingLastSpace == "267 1")
                                {
                                    var coordinatsArray = fields[i2].Value.Split(' ');
                                    if (coordinatsArray.Count() >= index + 1)
                                    {
                                        coordinate = coordinatsArray[index];
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return coordinate;
        }

        private string GetStamkoordinatLatitudInPriFil()
        {//GetStamkoordinatLatitudInPriFil Description: Retrieves the latitude coordinate for the stand (stand parent) from the PRI file.
            string Latitude = null;
            if (Extension.ToLower() == "pri")
            {
                Latitude = GetLatitudOrLongitudInPrifil("760");
            }
            return Latitude;
        }
        private string GetStamkoordinatLongitudInPriFil()
        {//GetStamkoordinatLongitudInPriFil Description: Retrieves the longitude coordinate for the stand (stand parent) from the PRI file.
            string Longitude = null;
            if (Extension.ToLower() == "pri")
            {
                Longitude = GetLatitudOrLongitudInPrifil("762");
            }

            return Longitude;
        }

        public override Koordinater GetStamkoordinater()
        {
            //In GetStamkoordinater, we find info on the stand level.
            //TRADKOD 760 Latitud
            //TRADKOD 762 Longitud

            var result = new Koordinater();
            // ParentExists stays false, with null coordinates, unless a pri file has a "267 1"
            // field with at least two values.
            if (Extension.ToLower() == "pri" && TraddataExistsInPriFilAndContainsAtLeastTwoValues())
            {
                result.ParentExists = true;
                result.Latitude = GetStamkoordinatLatitudInPriFil();
                result.Longitude = GetStamkoordinatLongitudInPriFil();
            }
            return result;
        }

        public override Koordinater GetAvleggskoordinater()
        {
            var result = new Koordinater();
            // Only prl files that contain some 441 variable report a parent.
            if (Extension.ToLower() == "prl" && TransportObjektExists())
            {
                result.ParentExists = true;
                result.Latitude = GetAvleggskoordinatLatitudeInPrlFil();
                result.Longitude = GetAvleggskoordinatLongitudeInPrlFil();
            }
            return result;
        }

        private bool TransportObjektExists()
        {
            bool result = false;
            if (Extension.ToLower() == "prl")
            {
                for (int i = 0; i < fields.Count; i++)
                {
                    if (fields[i].Variable == "441")
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        private string GetAvleggskoordinatLatitudeInPrlFil()
        {
            return GetFirstCoordinateInPrlFil("441 3");
        }

        private string GetAvleggskoordinatLongitudeInPrlFil()
        {
            return GetFirstCoordinateInPrlFil("441 4");
        }

        /// <summary>
        /// Returns the first space-separated part of the first field with this name, or null when
        /// no field has the name.
        /// </summary>
        private string GetFirstCoordinateInPrlFil(string variableName)
        {
            string coordinate = null;
            if (Extension.ToLower() == "prl")
            {
                for (int i = 0; i < fields.Count; i++)
                {
                    if (fields[i].NameExcludingLastSpace == variableName)
                    {
                        string[] array = fields[i].Value.Split(' ');
                        if (array.Count() < 0) break;
                        coordinate = array[0];
                        break;
                    }
                }
            }

            return coordinate;
        }

        #region Methods/album with reading from array

        /// <summary>
        /// Kollar var en viss variabel stort i den Stanforfilen
        /// </summary>
        /// <param name="variable">Variabeln som man söker</param>
        /// <returns>arrayindex otherwise -1</returns>
        public int IndexOfVariable(string variable, int startindex = 0)
        {
            // Linear search from startindex that returns the first match only.
            for (int i = startindex; i < fields.Count; i++)
            {
                if (fields[i].Variable == variable)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Kollar var en viss variabel stort i den Stanforfilen
        /// </summary>
        /// <param name="variable">Variabeln som man söker</param>
        /// <returns>arrayindex otherwise -1</returns>
        public int IndexOfFirstVariableHigherThan(string variable, int startindex = 0)
        {
            for (int i = startindex; i < fields.Count; i++)
            {
                // Variables compare as integers, so "110" counts as higher than "60"; a
                // non-numeric Variable makes int.Parse throw.
                if (int.Parse(fields[i].Variable) > int.Parse(variable))
                    return i;
            }
            return -1;
        }
        #endregion

        #region Methods/album for general use

        internal override void DeleteExtensions()
        {
            // Removes the fields in memory only; nothing is written until Save.
            fields.RemoveAll(field => field.Variable == "2990");
        }

        public override bool KanValideras()
        {
            return kanValideras;
        }

        public override bool Komplettera()
        {
            try
            {
                // Any existing 2990 block is dropped and a fresh one is inserted before the first
                // variable above 60. If no such variable exists the index is -1, InsertRange
                // throws and the method returns false.
                fields.RemoveAll(field => field.Variable == "2990");
                int index = IndexOfFirstVariableHigherThan("60", 0);
                fields.InsertRange(index, Variable2990Create());

                if (Maskinnummer != null)
                {
                    // ktr files get every machine-number field replaced; other files only the
                    // cached one.
                    if (Extension.ToLower() == "ktr")
                    {
                        string maskinnummer = Utilities.getMaskinIdForUppdragsgivare();
                        ReplaceEveryMaskinnummer(maskinnummer);
                    }
                    else
                        MaskinnummerReplace(Utilities.getMaskinIdForUppdragsgivare());
                }
                else
                    MaskinnummerInsert(Utilities.getMaskinIdForUppdragsgivare());

                // Both branches throw when UtforandeAvverkningsforetag is null or empty, which
                // ends in the catch below.
                if (AvverkandeForetag != null)
                    AvverkandeForetagReplace(Globals.senderInstellningar.UtforandeAvverkningsforetag);
                else
                    AvverkandeForetagInsert(Globals.senderInstellningar.UtforandeAvverkningsforetag);

                // An empty DelObjektId is added only when Valideringsbeslutare requires one for
                // this extension and none exists.
                if (Valideringsbeslutare.SkallDelobjektIdValideras(Extension) && !(DelObjektIdExists()))
                    DelObjectIdtagInsert();
                // The insert methods have already saved along the way; this final Save writes the
                // complete result.
                Save();
                return true;
            }
            catch (Exception ex)
            {
                // The message and any inner exception are logged. The file may already be partly
                // saved by the insert methods that ran before the failure.
                Globals.traceLogger.Error("Kunde ej komplettera StanFordFilClassic: " + ex.Message);
                if (ex.InnerException != null)
                    Globals.traceLogger.Error(ex.InnerException.ToString());
                return false;
            }
        }

        /// <summary>
        /// A classic file holds one object definition, so a single entry with index 0 is returned.
        /// </summary>
        public override List<ObjectDefinitionValues> GetObjectDefinitionValues()
        {
            var objectDefinitionValues = new List<ObjectDefinitionValues>();
            var odv = new ObjectDefinitionValues();
            odv.Index = 0;
            odv.Objektnamn = "N/A";
            odv.Vonum = GetVonum();
            odv.ObjektId = GetObjektId();
            odv.DelobjektId = GetDelobjektId();
            odv.DelobjektIdElementSaknas = false;
            objectDefinitionValues.Add(odv);

            return objectDefinitionValues;
        }


        /// <summary>
        /// Ersätter Avverkande företag 
        /// </summary>
        public void AvverkandeForetagReplace(string avverkandeforetag)
        {
            // Callers must first make sure AvverkandeForetag exists, as Komplettera does.
            if (string.IsNullOrEmpty(avverkandeforetag))
                throw new InvalidOperationException("AvverkandeForetagReplace: AvverkandeForetag är tom");
            AvverkandeForetag.ReplaceValue(avverkandeforetag);
        }

        /// <summary>
        /// Ersätter maskinnummer med maskinnummer från uppdragsgivaren
        /// </summary>
        public void MaskinnummerReplace(string maskinnummer)
        {
            if (string.IsNullOrEmpty(maskinnummer))
                throw new InvalidOperationException("MaskinnummerReplace: Maskinnummer företag är tom");
            Maskinnummer.ReplaceValue(maskinnummer);
        }

        public void ObjektIdReplace(string objektId)
        {
            // A null argument is ignored; callers check ObjektIdExists first, as Retta does.
            if (objektId != null)
                ObjektId.ReplaceValue(objektId);
        }

        public void DelObjektIdReplace(string delObjektId)
        {
            if (delObjektId != null)
                DelObjektId.ReplaceValue(delObjektId);
        }

        public List<StanfordClassicField> Variable2990Create()
        {
            // The version number followed by the operating system text in parentheses.
            var osVersion = Environment.OSVersion.Version?.ToString() + " (" + Infra.Utilities.GetOperatingSystemText(Environment.OSVersion) + " )";
            
            // Seventeen 2990 fields numbered 1 to 17. Missing settings are written as a single
            // space, and fields 4 and 5 are always a space.
            return new List<StanfordClassicField>()
            {
                CreateNewField("2990 1 \n" + (Globals.senderInstellningar?.ValdUppdragsgivare?.GPXnr ?? " ")),
                CreateNewField("2990 2 \n" + (Globals.senderInstellningar?.Anvendarnamn ?? " ")),
                CreateNewField("2990 3 \n" + Guid),
                CreateNewField("2990 4 \n "),
                CreateNewField("2990 5 \n "),
                CreateNewField("2990 6 \n" + (Globals.senderInstellningar?.ValtAggregatA?.Namn ?? " ")),
                CreateNewField("2990 7 \n" + (Globals.senderInstellningar?.ValtAggregatB?.Namn ?? " ")),
                CreateNewField("2990 8 \n" + osVersion),
                CreateNewField("2990 9 \n" + VersionHelper.GetSenderBinaryVersionDisplayName()),
                CreateNewField("2990 10 \nsaknas"),
                CreateNewField("2990 11 \nuniversell"),
                CreateNewField("2990 12 \n" + (Globals.senderInstellningar?.ValtAggregat?.Namn ?? " ")),
                CreateNewField("2990 13 \n" + fi.Name),
                CreateNewField("2990 14 \n" + Utilities.getEpostForUppdragsgivare()),
                CreateNewField("2990 15 \nSender XC"),
                CreateNewField("2990 16 \n" + Globals.netFrameworkVersions),
                CreateNewField("2990 17 \n" + Globals.hotfixes)
            };
        }

        /// <summary>
        /// Stops at the first object definition that fails; each one that succeeds has already
        /// saved the file.
        /// </summary>
        public override bool RettaObjectDefinitionValues(List<ObjectDefinitionValues> odv)
        {
            var result = true;
            for (int i = 0; i < odv.Count; i++)
            {
                if (!RettaObjectDefinitionValues(odv[i]))
                {
                    result = false;
                    break;
                }
            }
            return result;
        }
        private bool RettaObjectDefinitionValues(ObjectDefinitionValues odv)
        {
            return Retta(odv.Vonum, odv.ObjektId, odv.DelobjektId, odv.Index);
        }

        /// <summary>
        /// Only non-empty order numbers are written, and they are inserted if missing; object and
        /// sub-object ids are replaced only when already present, never inserted. Any failure is
        /// logged and returns false.
        /// </summary>
        public override bool Retta(string vonum, string objektid = null, string delobjektid = null, int index = 0)
        {

            try
            {
                if (!string.IsNullOrEmpty(vonum))
                {
                    VonumReplaceOrInsert(vonum);
                }

                if (objektid != null)
                {
                    if (ObjektIdExists())
                    {
                        ObjektIdReplace(objektid);
                    }
                }

                if (delobjektid != null)
                {
                    if (DelObjektIdExists())
                    {
                        DelObjektIdReplace(delobjektid);
                    }
                }

                // The file is written even when nothing changed; VonumReplaceOrInsert has already
                // saved once if it ran.
                Save();
                return true;
            }
            catch (Exception ex)
            {
                // Only the message is logged, and earlier steps may already have saved.
                Globals.traceLogger.Error("Kunde ej rätta StanFordFilClassic: " + ex.Message);
                return false;
            }
        }

        public override string GetVonum(int index = 0)
        {
            // Null means no field exists; a field with an empty value gives an empty string.
            if (Vonum == null)
                return null;
            return RemoveCrLf(Vonum.Value);
        }

        public override string GetObjektId(int index = 0)
        {
            if (ObjektId == null)
                return null;
            return RemoveCrLf(ObjektId.Value);
        }

        public override string GetDelobjektId(int index = 0)
        {
            if (DelObjektId == null)
                return null;
            return RemoveCrLf(DelObjektId.Value);
        }

        /// <summary>
        /// Strips line breaks, so "\n123" becomes "123"; null or empty input gives an empty string.
        /// </summary>
        private string RemoveCrLf(string str)
        {
            if (!string.IsNullOrEmpty(str))
                return str.Replace("\n", "").Replace("\r", "");
            return "";

        }

        public override string GetObjektNamn(int index = 0)
        {
            // Classic files carry no object name, so this always returns null.
            return null;
        }

        #endregion

        #region Methods/album for logic
        

        /// <summary>
        /// Kollar om det finns ett Vonummer i filen
        /// </summary>
        /// <returns></returns>
        public bool VonumExists()
        {
            return Vonum != null;
        }

        /// <summary>
        /// Kollar om det finns ett ObjektId i filen
        /// </summary>
        /// <returns></returns>
        public bool ObjektIdExists()
        {
            return ObjektId != null;
        }

        /// <summary>
        /// Kollar om det finns ett DelObjektId i filen
        /// </summary>
        /// <returns></returns>
        public bool DelObjektIdExists()
        {
            return DelObjektId != null;
        }

        /// <summary>
        /// Kollar om det finns ett Variable2990 i filen
        /// </summary>
        /// <returns></returns>
        public bool Variable2990Exists()
        {
            // Returns false when the file was empty at load; otherwise searches the current field
            // list.
            if (string.IsNullOrEmpty(FileContent))
                return false;
            return (IndexOfVariable("2990", 0) >= 0);
        }


        /// <summary>
        /// Skriver maskinnummer 
        /// </summary>
        /// <param name="maskinnummer"></param>
        public void MaskinnummerInsert(string maskinnummer)
        {
            if (string.IsNullOrEmpty(maskinnummer))
            {
                Globals.traceLogger.Error(@"InsertMaskinnummerInStanfordFile. Maskinnummer saknas som argument");
                throw new InvalidOperationException("Maskinnummer saknas som argument");
            }
            //Hitta första transaktion med numeriskt högre värde än 3
            int index = IndexOfFirstVariableHigherThan("3", 0);

            // Inserted before the first variable numerically above 3, as "3 2 " followed by a
            // newline and the value, then saved at once.
            Maskinnummer = CreateNewField("3", "2", true, maskinnummer);
            fields.Insert(index, Maskinnummer);
            Save();
        }

        /// <summary>
        /// Skriver AvverkandeForetag
        /// </summary>
        /// <param name="avverkandeforetag"></param>
        public void AvverkandeForetagInsert(string avverkandeforetag)
        {
            if (string.IsNullOrEmpty(avverkandeforetag))
                throw new InvalidOperationException("Avverkande företag är tom");

            //Hitta första Variable med numeriskt högre värde än 34
            int index = IndexOfFirstVariableHigherThan("34", 0);

            // Placed before the first variable numerically above 34, then saved at once.
            AvverkandeForetag = CreateNewField("34", "2", true, avverkandeforetag);
            fields.Insert(index, AvverkandeForetag);
            Save();

        }

        /// <summary>
        /// skriver tomt DelObjektId
        /// </summary>
        public void DelObjectIdtagInsert()
        {
            //Hitta första transaktion med numeriskt högre värde än 21
            int index = IndexOfFirstVariableHigherThan("21", 0);

            // Placed before the first variable above 21 with an empty value; from then on
            // DelObjektIdExists returns true.
            DelObjektId = CreateNewField("21", "2", true, string.Empty);
            fields.Insert(index, DelObjektId);
            Save();
        }

        /// <summary>
        /// Skriver om eller skapar Vonummer 
        /// </summary>
        /// <param name="newVonum"></param>
        public void VonumReplaceOrInsert(string newVonum)
        {
            // Empty input throws; Retta only calls this with non-empty values.
            if (string.IsNullOrEmpty(newVonum))
                throw new InvalidOperationException($"{FormHelper.VirkesorderAvtalsobjekt.Capitalize()} att ändra till saknas ");

            // An existing field keeps its position; a new one goes wherever VonumInsert puts it.
            if (VonumExists())
                Vonum.ReplaceValue(newVonum);
            else
                VonumInsert(newVonum);
            Save();
        }

        /// <summary>
        /// skriver vonumer
        /// </summary>
        /// <param name="vonum"></param>
        public bool VonumInsert(string vonum)
        {
            if (string.IsNullOrEmpty(vonum))
                throw new InvalidOperationException($"{FormHelper.VirkesorderAvtalsobjekt.Capitalize()} saknas som argument ");

            Vonum = CreateNewField("35", "2", true, vonum);

            // Placement order is before the first 110 variable, else before the first variable
            // above 35, else at the end, which returns false. This method does not save; the
            // caller does.
            int index = IndexOfVariable("110", 0);
            if (index >= 0)
            {
                fields.Insert(index, Vonum);
                return true;
            }

            //Hitta första Variable med numeriskt högre värde än 35
            index = IndexOfFirstVariableHigherThan("35", 0);
            if (index >= 0)
            {
                fields.Insert(index, Vonum);
                return true;
            }

            fields.Add(Vonum);
            return false;
        }
        #endregion

        private static StanfordClassicField CreateNewField(string variable, string type, bool newline, string value)
        {
            StanfordClassicField field = new StanfordClassicField();
            // Builds the text between two tildes, so "35", "2", true, "123" gives "35 2 " followed
            // by a newline and "123".
            string text = variable + ' ' + type + ' ';
            if (newline)
                text += '\n';
            text += value;
            field.SetUp(text);
            return field;
        }

        private static StanfordClassicField CreateNewField(string textBetweenTwoTildeCharacters)
        {
            StanfordClassicField field = new StanfordClassicField();
            field.SetUp(textBetweenTwoTildeCharacters);
            return field;
        }

        internal override Dictionary<int, string> Get2990Extensions()
        {
            // Keyed by each 2990 field's Type parsed as an integer; a duplicate Type makes
            // ToDictionary throw, and a non-numeric one makes int.Parse throw.
            return fields
                .Where(a => a.Variable == "2990").ToDictionary(a => int.Parse(a.Type), a => a.Value);
        }
    }
}
