/*
 * Wraps one StanForD 2010 XML file. It loads the file into an XmlDocument, checks that it holds
 * the tags the sender needs, reads and rewrites the contract number, object id and sub-object id
 * per ObjectDefinition, reads stem or location coordinates, and adds or removes the var2990_t
 * extension values. All navigation goes through one shared XPathNavigator. Methods that navigate
 * first walk it back from the root and leave it wherever their last move ended, so callers should
 * not rely on its position. NumberOfObjectDefinitions, set while validating or listing values,
 * bounds every indexed read and write. Most changes are written straight back to the same file
 * through SaveDocument.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Linq;
using static DALTEDOR.Sender.Domain.Enums;
using DALTEDOR.Sender.Infra;
using static System.Environment;

namespace DALTEDOR.Sender.Domain
{
    /// <summary>
    /// fi, Size and Guid are inherited from AbstractStanfordFile.
    /// </summary>
    public class Stanfordfil2010 : AbstractStanfordFile
    {
        private XmlDocument xmldocument;
        private XPathNavigator xpathnavigator;
        /// <summary>
        /// True only when the file loaded and FileContainsRequiredTags passed; it stays false when
        /// the file was missing or loading threw.
        /// </summary>
        private bool kanValideras;
        /// <summary>
        /// Count of ObjectDefinition elements under Machine, or under Machine/ControlValues for
        /// .hqc files. Every indexed read and write checks against it, so while it is 0 they all
        /// return null or false.
        /// </summary>
        public int NumberOfObjectDefinitions;
        /// <summary>
        /// Set when an .hqc file has Machine but no ControlValues; such a file still passes
        /// validation, but none of its definitions are counted.
        /// </summary>
        public bool IsHqcFileWithoutControlValues;

        public bool IsHqc
        {
            get
            {
                // Compares the whole extension including its dot, without regard to case, e.g.
                // "X.HQC" matches.
                return this.fi.Extension.ToLower() == ".hqc";
            }
        }

        public bool IsMom
        {
            get
            {
                return this.fi.Extension.ToLower() == ".mom";
            }
        }

        public bool IsHpr
        {
            get
            {
                return this.fi.Extension.ToLower() == ".hpr";
            }
        }

        public bool IsFpr
        {
            get
            {
                return this.fi.Extension.ToLower() == ".fpr";
            }
        }

        /// <summary>
        /// Namespace used for every element lookup by name below; elements in any other namespace
        /// are not found.
        /// </summary>
        private string namnrymd = "urn:skogforsk:stanford2010";

        public Stanfordfil2010(string fullPath)
        {
            this.fi = new FileInfo(fullPath);
            // For a missing file nothing is loaded: Size is not set, the document and navigator
            // stay null, and KanValideras returns false.
            if (!this.fi.Exists)
                return;
            this.Size = this.fi.Length;
            this.OpenDocument();
        }

        public override void DisposeXml()
        {
            // After this, methods that use the navigator throw. Get2990Extensions and
            // DeleteExtensions check for the null document and return early.
            this.xmldocument = null;
            this.xpathnavigator = null;
        }

        public void OpenDocument()
        {
            try
            {
                this.xmldocument = new XmlDocument();
                // With no resolver, external DTDs or entities that the file refers to are not
                // fetched.
                this.xmldocument.XmlResolver = null;
                Infra.Utilities.WaitForFileToBeUnlocked(this.fi);
                // Read through a stream: a path string is taken as a URI, which turns the backslashes
                // that folder names hold on other platforms into separators.
                using (var stream = File.OpenRead(this.fi.FullName))
                    this.xmldocument.Load(stream);
                this.xpathnavigator = this.xmldocument.CreateNavigator();
                this.SetKanValideras();
            }
            catch (Exception ex)
            {
                // Any load or parse failure marks the file as not valid instead of throwing to the
                // caller.
                this.kanValideras = false;
            }
        }

        private void SetNumberOfObjectDefinitions()
        {
            this.NumberOfObjectDefinitions = 0;
            // Steps from the root past its first child to the next sibling and looks for Machine
            // beneath it; the same walk opens most methods below.
            this.xpathnavigator.MoveToRoot();
            this.xpathnavigator.MoveToFirstChild();
            this.xpathnavigator.MoveToNext();
            this.xpathnavigator.MoveToChild("Machine", this.namnrymd);
            // If an .hqc file lacks ControlValues, the navigator stays on Machine and the
            // ObjectDefinition children of Machine are counted instead.
            if (IsHqc)
                this.xpathnavigator.MoveToChild("ControlValues", this.namnrymd);
            XPathNodeIterator xpathNodeIterator = this.xpathnavigator.SelectChildren("ObjectDefinition", this.namnrymd);
            this.NumberOfObjectDefinitions = xpathNodeIterator.Count;
        }

        public override List<ObjectDefinitionValues> GetObjectDefinitionValues()
        {
            List<ObjectDefinitionValues> objektdefinitionValues = new List<ObjectDefinitionValues>();
            // Recounts first, so the loop bound reflects the document as it is now.
            this.SetNumberOfObjectDefinitions();
            // Each getter below walks from the root and through the definitions up to Index, so
            // the total work grows with the square of the count.
            for (int Index = 0; Index < this.NumberOfObjectDefinitions; ++Index)
            {
                ObjectDefinitionValues definitionValues = new ObjectDefinitionValues
                {
                    Index = Index,
                    Vonum = this.GetVonum(Index),
                    Objektnamn = this.GetObjektNamn(Index),
                    ObjektId = this.GetObjektId(Index)
                };
                Stanfordfil2010.TraversedObject traversedObject = this.TraverseDelobjekt(Index);
                definitionValues.DelobjektId = traversedObject.Id;
                // ElementExists tells a missing SubObjectUserID apart from one that is present but
                // empty.
                definitionValues.DelobjektIdElementSaknas = !traversedObject.ElementExists;
                objektdefinitionValues.Add(definitionValues);
            }
            return objektdefinitionValues;
        }

        public void SaveDocument()
        {
            // The StreamWriter's encoding decides the bytes written, and false means no byte order
            // mark. The file is overwritten in full with indented XML.
            UTF8Encoding utf8Encoding = new UTF8Encoding(false);
            using (StreamWriter streamWriter = new StreamWriter(this.fi.FullName, false, utf8Encoding))
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = utf8Encoding;
                settings.Indent = true;
                using (XmlWriter w = XmlWriter.Create(streamWriter, settings))
                {
                    this.xmldocument.Save(w);
                }
            }
        }

        public override bool KanValideras()
        {
            return this.kanValideras;
        }

        private void SetKanValideras()
        {
            this.kanValideras = this.FileContainsRequiredTags();
        }

        private bool FileContainsRequiredTags()
        {
            // Reset first, so a file that fails early ends with no counted definitions and the
            // indexed getters return null.
            this.NumberOfObjectDefinitions = 0;
            this.IsHqcFileWithoutControlValues = false;
            this.xpathnavigator.MoveToRoot();
            this.xpathnavigator.MoveToFirstChild();
            this.xpathnavigator.MoveToNext();
            // A failed move keeps the position and a successful one descends, so MachineUserID is
            // looked for directly under Machine.
            if (!this.xpathnavigator.MoveToChild("Machine", this.namnrymd))
                return false;
            if (!this.xpathnavigator.MoveToChild("MachineUserID", this.namnrymd))
                return false;
            // The navigator now sits on MachineUserID, so the walk starts again from the root to
            // get back to Machine.
            this.xpathnavigator.MoveToRoot();
            this.xpathnavigator.MoveToFirstChild();
            this.xpathnavigator.MoveToNext();
            this.xpathnavigator.MoveToChild("Machine", this.namnrymd);
            // Such an .hqc file is accepted, but it returns before the count below, leaving
            // NumberOfObjectDefinitions at 0.
            if (this.IsHqc && !this.xpathnavigator.MoveToChild("ControlValues", this.namnrymd))
            {
                this.IsHqcFileWithoutControlValues = true;
                return true;
            }
            // Leaves the navigator on Machine, or on ControlValues for .hqc, which the
            // ObjectDefinition check below relies on.
            this.SetNumberOfObjectDefinitions();
            string fileExtensionFromFilename = Utilities.GetFileExtensionFromFilename(this.fi.Name);
            // The extension comes from the file name without its dot. Files with .hpr, .fpr and
            // .mom need at least one ObjectDefinition.
            if (fileExtensionFromFilename == "hpr" || fileExtensionFromFilename == "fpr" || fileExtensionFromFilename == "mom")
            {
                if (!this.xpathnavigator.MoveToChild("ObjectDefinition", this.namnrymd))
                    return false;
            }
            // When the extension is one whose object ids are validated, every counted definition
            // must have an ObjectUserID element; an empty one still passes.
            if (Valideringsbeslutare.SkallObjektIdValideras(fileExtensionFromFilename))
            {
                for (int index = 0; index < this.NumberOfObjectDefinitions; ++index)
                {
                    if (this.GetObjektId(index) == null)
                        return false;
                }
            }
            return true;
        }

        private Stanfordfil2010.TraversedObject TraverseDelobjekt(int index)
        {
            // A missing SubObject or SubObjectUserID, or an index out of range, gives (false,
            // null).
            if (!this.MoveToDelobjektId(index))
                return new Stanfordfil2010.TraversedObject(false, null);
            return new Stanfordfil2010.TraversedObject(true, this.xpathnavigator.Value);
        }

        public override bool RettaObjectDefinitionValues(List<ObjectDefinitionValues> odv)
        {
            // An empty list returns true. The loop stops at the first definition that fails, and
            // changes made for earlier ones are already saved to disk.
            bool allCorrected = true;
            for (int index = 0; index < odv.Count; ++index)
            {
                if (!this.RettaObjectDefinitionValues(odv[index]))
                {
                    allCorrected = false;
                    break;
                }
            }
            return allCorrected;
        }

        private bool RettaObjectDefinitionValues(ObjectDefinitionValues odv)
        {
            return this.Retta(odv.Vonum, odv.ObjektId, odv.DelobjektId, odv.Index);
        }

        public override bool Retta(string vonum, string objektid = null, string delobjectid = null, int index = 0)
        {
            // Negative or too large indexes are refused before any change. With no counted
            // definitions, every call returns false.
            if (index < 0 || index >= this.NumberOfObjectDefinitions)
                return false;
            return this.ReplaceOrInsertObjectDefinitionValues(vonum, objektid, delobjectid, index);
        }

        public void InsertVonum(string vonum, int index = 0)
        {
            // Null or empty throws rather than inserting an empty ContractNumber.
            if (string.IsNullOrEmpty(vonum))
                throw new InvalidOperationException(Pres.FormHelper.VirkesorderAvtalsobjekt.Capitalize() + " saknas som argument ");
            // Each failed MoveToChild in the chain below leaves the navigator on the
            // ObjectDefinition, so each next name is tried from the same place.
            // ForestCertification can occur more than once, so its last occurrence is used.
            this.MoveToObjectDefinition(index);
            // Searches from the last of these children that can come before ContractNumber back to
            // the first, and inserts after the first one found, to keep the schema's element
            // order. With none of them present, the insert goes after ObjectKey.
            if (!this.xpathnavigator.MoveToChild("ForestOwner", this.namnrymd) && !this.xpathnavigator.MoveToChild("LoggingOrganisation", this.namnrymd) && (!this.xpathnavigator.MoveToChild("ObjectArea", this.namnrymd) && !this.xpathnavigator.MoveToChild("LoggingForm", this.namnrymd)) && (!this.MoveToLastChild("ForestCertification", this.namnrymd) && !this.xpathnavigator.MoveToChild("ObjectName", this.namnrymd)) && !this.xpathnavigator.MoveToChild("ObjectUserID", this.namnrymd))
                this.xpathnavigator.MoveToChild("ObjectKey", this.namnrymd);
            // Prefix and namespace are taken from the element found, so ContractNumber lands in
            // the same namespace as its neighbours; the file is then saved at once.
            this.xpathnavigator.InsertElementAfter(this.xpathnavigator.Prefix, "ContractNumber", this.xpathnavigator.LookupNamespace(this.xpathnavigator.Prefix), vonum);
            this.SaveDocument();
        }

        public bool MoveToObjectDefinition(int index = 0)
        {
            this.xpathnavigator.MoveToRoot();
            this.xpathnavigator.MoveToFirstChild();
            this.xpathnavigator.MoveToNext();
            if (!this.xpathnavigator.MoveToChild("Machine", this.namnrymd))
                return false;
            if (this.IsHqc && !this.xpathnavigator.MoveToChild("ControlValues", this.namnrymd))
                return false;
            // The iterator works on its own copy of the position, so moving the shared navigator
            // onto each match does not disturb the loop.
            XPathNodeIterator xpathNodeIterator = this.xpathnavigator.SelectChildren("ObjectDefinition", this.namnrymd);
            int position = 0;
            foreach (XPathNavigator objectDefinition in xpathNodeIterator)
            {
                this.xpathnavigator.MoveTo(objectDefinition);
                // E.g. index 1 returns true on the second ObjectDefinition. A negative index, or
                // one past the end, returns false with the navigator on the last definition
                // visited.
                if (position == index)
                    return true;
                ++position;
            }
            return false;
        }

        private bool MoveToLastChild(string name, string ns)
        {
            // Fails without moving when there is no such child.
            if (!this.xpathnavigator.MoveToChild(name, ns))
                return false;
            // A failed MoveToNext keeps the position, so the loop ends on the last sibling with
            // this name.
            do
            {
            }
            while (this.xpathnavigator.MoveToNext(name, ns));
            return true;
        }

        private bool MoveToFirstStemInHprFile()
        {
            if (!this.IsHpr)
                return false;
            this.xpathnavigator.MoveToRoot();
            this.xpathnavigator.MoveToFirstChild();
            this.xpathnavigator.MoveToNext();
            if (!this.xpathnavigator.MoveToChild("Machine", this.namnrymd))
                return false;
            if (!this.xpathnavigator.MoveToChild("Stem", this.namnrymd))
                return false;
            return true;
        }

        public override Koordinater GetStamkoordinater()
        {
            Koordinater koordinater = new Koordinater();
            // ParentExists is true whenever a first Stem exists, even if its coordinates are
            // missing and Latitude or Longitude stay null. Files that are not .hpr get a default
            // Koordinater.
            if (this.IsHpr && this.StemExistsInHprFile())
            {
                koordinater.ParentExists = true;
                koordinater.Latitude = this.GetStamkoordinatLatitudeInHprFile();
                koordinater.Longitude = this.GetStamkoordinatLongitudeInHprFile();
            }
            return koordinater;
        }

        private bool StemExistsInHprFile()
        {
            return this.MoveToFirstStemInHprFile();
        }

        private string GetStamkoordinatLatitudeInHprFile()
        {
            string latitude = null;
            // Reads only the first Stem's StemCoordinates; a missing element gives null.
            if (this.IsHpr && this.MoveToFirstStemInHprFile() && (this.xpathnavigator.MoveToChild("StemCoordinates", this.namnrymd) && this.xpathnavigator.MoveToChild("Latitude", this.namnrymd)))
                latitude = this.xpathnavigator.Value;
            return latitude;
        }

        private string GetStamkoordinatLongitudeInHprFile()
        {
            string longitude = null;
            if (this.IsHpr && this.MoveToFirstStemInHprFile() && (this.xpathnavigator.MoveToChild("StemCoordinates", this.namnrymd) && this.xpathnavigator.MoveToChild("Longitude", this.namnrymd)))
                longitude = this.xpathnavigator.Value;
            return longitude;
        }

        private bool MoveToFirstLocationDefinitionInFile()
        {
            if (!this.IsFpr)
                return false;
            this.xpathnavigator.MoveToRoot();
            this.xpathnavigator.MoveToFirstChild();
            this.xpathnavigator.MoveToNext();
            if (!this.xpathnavigator.MoveToChild("Machine", this.namnrymd))
                return false;
            if (!this.xpathnavigator.MoveToChild("LocationDefinition", this.namnrymd))
                return false;
            return true;
        }

        private bool LocationDefinitionExistsInFprFile()
        {
            return this.MoveToFirstLocationDefinitionInFile();
        }

        private string GetAvleggskoordinatLatitudeInFprFile()
        {
            string latitude = null;
            if (this.IsFpr && this.MoveToFirstLocationDefinitionInFile() && (this.xpathnavigator.MoveToChild("LocationCoordinates", this.namnrymd) && this.xpathnavigator.MoveToChild("Latitude", this.namnrymd)))
                latitude = this.xpathnavigator.Value;
            return latitude;
        }

        private string GetAvleggskoordinatLongitudeInFprFile()
        {
            string longitude = null;
            if (this.IsFpr && this.MoveToFirstLocationDefinitionInFile() && (this.xpathnavigator.MoveToChild("LocationCoordinates", this.namnrymd) && this.xpathnavigator.MoveToChild("Longitude", this.namnrymd)))
                longitude = this.xpathnavigator.Value;
            return longitude;
        }

        public override Koordinater GetAvleggskoordinater()
        {
            Koordinater koordinater = new Koordinater();
            // Works as for stems, using the first LocationDefinition and its LocationCoordinates
            // in an .fpr file.
            if (this.IsFpr && this.LocationDefinitionExistsInFprFile())
            {
                koordinater.ParentExists = true;
                koordinater.Latitude = this.GetAvleggskoordinatLatitudeInFprFile();
                koordinater.Longitude = this.GetAvleggskoordinatLongitudeInFprFile();
            }
            return koordinater;
        }

        private bool MoveToFieldWithinObjectDefinition(string fieldName, int index = 0)
        {
            try
            {
                // Uses the count set during validation or listing. A negative index fails because
                // MoveToObjectDefinition never matches it.
                if (index >= this.NumberOfObjectDefinitions)
                    return false;
                if (!this.MoveToObjectDefinition(index))
                    return false;
                return this.xpathnavigator.MoveToChild(fieldName, this.namnrymd);
            }
            catch (SystemException ex)
            {
                throw;
            }
        }

        internal bool MoveToVoNum(int index = 0)
        {
            return this.MoveToFieldWithinObjectDefinition("ContractNumber", index);
        }

        internal bool MoveToObjektId(int index = 0)
        {
            return this.MoveToFieldWithinObjectDefinition("ObjectUserID", index);
        }

        internal bool MoveToObjektNamn(int index = 0)
        {
            return this.MoveToFieldWithinObjectDefinition("ObjectName", index);
        }

        internal bool MoveToDelobjektId(int index = 0)
        {
            // Only the first SubObject of the definition is looked at.
            return this.MoveToFieldWithinObjectDefinition("SubObject", index) && this.xpathnavigator.MoveToChild("SubObjectUserID", this.namnrymd);
        }

        internal bool ReplaceValue(string fieldName, string newValue, int index = 0)
        {
            // A missing field leaves the file untouched and returns false. Otherwise the new text
            // replaces the element's content and the file is saved.
            if (!this.MoveToFieldWithinObjectDefinition(fieldName, index))
                return false;
            this.xpathnavigator.SetValue(newValue);
            this.SaveDocument();
            return true;
        }

        internal bool ReplaceVonum(string newValue, int index = 0)
        {
            return this.ReplaceValue("ContractNumber", newValue, index);
        }

        internal bool ReplaceObjektId(string newValue, int index = 0)
        {
            return this.ReplaceValue("ObjectUserID", newValue, index);
        }

        public bool ReplaceDelobjektId(string newValue, int index = 0)
        {
            if (!this.MoveToDelobjektId(index))
                return false;
            this.xpathnavigator.SetValue(newValue);
            this.SaveDocument();
            return true;
        }

        public bool ReplaceOrInsertObjectDefinitionValues(string newVonum, string newObjektid, string newDelobjectid, int index = 0)
        {
            // An empty contract number is ignored. Null objektid or delobjektid leave those fields
            // as they are, but an empty string overwrites them. A field that is missing from the
            // file cannot be given a value, and the method returns false; an empty string for it,
            // as FormAtgardaFlera hands back for it, leaves it missing.
            if (!string.IsNullOrEmpty(newVonum))
            {
                // GetVonum returns null when ContractNumber is absent, which leads to an insert; a
                // present but empty number is replaced instead.
                if (this.GetVonum(index) != null)
                    this.ReplaceVonum(newVonum, index);
                else
                    this.InsertVonum(newVonum, index);
            }
            // E.g. with ObjectUserID missing and newObjektid "123", the method returns false, and
            // any contract number change above is already saved. With newObjektid "" and the field
            // missing, it continues.
            if (newObjektid != null && !this.ReplaceObjektId(newObjektid, index) && newObjektid.Length > 0)
                return false;
            if (newDelobjectid != null && !this.ReplaceDelobjektId(newDelobjectid, index) && newDelobjectid.Length > 0)
                return false;
            // Writes the file once more, even when every argument was null or empty and nothing
            // changed.
            this.SaveDocument();
            return true;
        }

        public override string GetVonum(int index = 0)
        {
            // Null means the field is absent or the index is out of range; a present but empty
            // element gives an empty string.
            if (!this.MoveToVoNum(index))
                return null;
            return this.xpathnavigator.Value;
        }

        public override string GetObjektId(int index = 0)
        {
            if (!this.MoveToObjektId(index))
                return null;
            return this.xpathnavigator.Value;
        }

        public override string GetObjektNamn(int index = 0)
        {
            if (!this.MoveToObjektNamn(index))
                return null;
            return this.xpathnavigator.Value;
        }

        public override string GetDelobjektId(int index = 0)
        {
            // Null when SubObject or SubObjectUserID is missing; an empty element gives an empty
            // string.
            return this.TraverseDelobjekt(index).Id;
        }

        internal override void Save()
        {
            this.SaveDocument();
        }

        internal override Dictionary<int, string> Get2990Extensions()
        {
            // Returns null when nothing is loaded or the first Machine/Extension is missing. An
            // Extension with no var2990_t children gives an empty dictionary.
            if (this.xmldocument == null || this.xmldocument.DocumentElement == null)
                return null;
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(this.xmldocument.NameTable);
            // The prefix x is bound to the document element's own namespace, not to namnrymd.
            nsmgr.AddNamespace("x", this.xmldocument.DocumentElement.NamespaceURI);
            XmlNode node = this.xmldocument.DocumentElement.SelectSingleNode("//x:Machine/x:Extension", nsmgr);
            if (node != null)
            {
                // Keys are the number after the prefix, e.g. var2990_t13 becomes 13. A suffix that
                // is not an integer makes int.Parse throw, and two elements with the same number
                // make ToDictionary throw.
                return XElement.Parse(node.OuterXml).Descendants()
                    .Where(a => a.Name.LocalName.StartsWith("var2990_t")).ToDictionary(a => int.Parse(a.Name.LocalName.Replace("var2990_t", String.Empty)), a => a.Value);
            }
            return null;
        }

        internal override void DeleteExtensions()
        {
            if (this.xmldocument == null || this.xmldocument.DocumentElement == null)
                return;
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(this.xmldocument.NameTable);
            nsmgr.AddNamespace("x", this.xmldocument.DocumentElement.NamespaceURI);
            // Matches the children of every Machine/Extension in the document. Removal happens
            // only in memory: the Extension element itself is kept, and nothing is written until
            // Save runs.
            XmlNodeList xmlNodeList = this.xmldocument.DocumentElement.SelectNodes("//x:Machine/x:Extension/*", nsmgr);
            for (int i = 0; i < xmlNodeList?.Count; i++)
            {
                XmlNode node = xmlNodeList[i];
                if (node.LocalName.StartsWith("var2990_t"))
                {
                    node.ParentNode?.RemoveChild(node);
                }
            }
        }

        public override bool Komplettera()
        {
            try
            {
                this.xpathnavigator.MoveToRoot();
                this.xpathnavigator.MoveToFirstChild();
                this.xpathnavigator.MoveToNext();
                this.xpathnavigator.MoveToChild("Machine", this.namnrymd);
                // Extension is placed after the last OperatorDefinition and any Tracking element
                // that follows them.
                this.xpathnavigator.MoveToChild("OperatorDefinition", this.namnrymd);
                bool movedToNext;
                // Walks past consecutive OperatorDefinition siblings. movedToNext turns false when
                // the last one has no next sibling; e.g. with Machine ending in an
                // OperatorDefinition, the navigator stays on it and the insert below goes after
                // it.
                for (movedToNext = this.xpathnavigator.MoveToNext(); this.xpathnavigator.Name == "OperatorDefinition" & movedToNext; movedToNext = this.xpathnavigator.MoveToNext())
                    ;
                if (this.xpathnavigator.Name == "Tracking")
                    movedToNext = this.xpathnavigator.MoveToNext();
                // An Extension already in this position is reused and its old var2990_t children
                // are kept; the new elements are appended after them.
                if (this.xpathnavigator.Name != "Extension")
                {
                    if (!movedToNext)
                    {
                        // With no next sibling the navigator is still on the last node, so
                        // Extension goes after it and the navigator steps onto it.
                        this.xpathnavigator.InsertElementAfter(this.xpathnavigator.Prefix, "Extension", this.namnrymd, null);
                        this.xpathnavigator.MoveToNext();
                    }
                    else
                    {
                        // Otherwise the navigator sits on the first sibling after the run, so
                        // Extension goes before it and MoveToPrevious reaches it.
                        this.xpathnavigator.InsertElementBefore(this.xpathnavigator.Prefix, "Extension", this.namnrymd, null);
                        this.xpathnavigator.MoveToPrevious();
                    }
                }
                // Appends in a fixed order. t1, t6, t7 and t12 are left out when their setting is
                // null, so those keys can be missing from Get2990Extensions rather than empty,
                // while t4 and t5 are always empty.
                if (Globals.senderInstellningar != null)
                {
                    if (Globals.senderInstellningar.ValdUppdragsgivare != null)
                    {
                        this.xpathnavigator.AppendChildElement(this.xpathnavigator.Prefix, "var2990_t1", this.namnrymd, Globals.senderInstellningar.ValdUppdragsgivare.GPXnr);
                    }
                    this.xpathnavigator.AppendChildElement(this.xpathnavigator.Prefix, "var2990_t2", this.namnrymd, Globals.senderInstellningar.Anvendarnamn);
                    this.xpathnavigator.AppendChildElement(this.xpathnavigator.Prefix, "var2990_t3", this.namnrymd, this.Guid);
                    this.xpathnavigator.AppendChildElement(this.xpathnavigator.Prefix, "var2990_t4", this.namnrymd, "");
                    this.xpathnavigator.AppendChildElement(this.xpathnavigator.Prefix, "var2990_t5", this.namnrymd, "");
                    if (Globals.senderInstellningar.ValtAggregatA != null)
                        this.xpathnavigator.AppendChildElement(this.xpathnavigator.Prefix, "var2990_t6", this.namnrymd, Globals.senderInstellningar.ValtAggregatA.Namn);
                    if (Globals.senderInstellningar.ValtAggregatB != null)
                        this.xpathnavigator.AppendChildElement(this.xpathnavigator.Prefix, "var2990_t7", this.namnrymd, Globals.senderInstellningar.ValtAggregatB.Namn);
                    string osVersion = Environment.OSVersion.Version?.ToString() + " (" + Infra.Utilities.GetOperatingSystemText(Environment.OSVersion) + " )";
                    this.xpathnavigator.AppendChildElement(this.xpathnavigator.Prefix, "var2990_t8", this.namnrymd, osVersion);
                    this.xpathnavigator.AppendChildElement(this.xpathnavigator.Prefix, "var2990_t9", this.namnrymd, VersionHelper.GetSenderBinaryVersionDisplayName());
                    this.xpathnavigator.AppendChildElement(this.xpathnavigator.Prefix, "var2990_t10", this.namnrymd, "saknas");
                    this.xpathnavigator.AppendChildElement(this.xpathnavigator.Prefix, "var2990_t11", this.namnrymd, "universell");
                    if (Globals.senderInstellningar.ValtAggregat != null)
                        this.xpathnavigator.AppendChildElement(this.xpathnavigator.Prefix, "var2990_t12", this.namnrymd, Globals.senderInstellningar.ValtAggregat.Namn);
                    this.xpathnavigator.AppendChildElement(this.xpathnavigator.Prefix, "var2990_t13", this.namnrymd, this.fi.Name);
                    this.xpathnavigator.AppendChildElement(this.xpathnavigator.Prefix, "var2990_t14", this.namnrymd, Utilities.getEpostForUppdragsgivare());
                    this.xpathnavigator.AppendChildElement(this.xpathnavigator.Prefix, "var2990_t15", this.namnrymd, "Sender XC");
                    this.xpathnavigator.AppendChildElement(this.xpathnavigator.Prefix, "var2990_t16", this.namnrymd, Globals.netFrameworkVersions);
                    this.xpathnavigator.AppendChildElement(this.xpathnavigator.Prefix, "var2990_t17", this.namnrymd, Globals.hotfixes);
                }
                // Walks back from the root to overwrite MachineUserID with the value from
                // Utilities.getMaskinIdForUppdragsgivare.
                this.xpathnavigator.MoveToRoot();
                this.xpathnavigator.MoveToFirstChild();
                this.xpathnavigator.MoveToNext();
                this.xpathnavigator.MoveToChild("Machine", this.namnrymd);
                this.xpathnavigator.MoveToChild("MachineUserID", this.namnrymd);
                this.xpathnavigator.SetValue(Utilities.getMaskinIdForUppdragsgivare());
                this.xpathnavigator.MoveToRoot();
                this.xpathnavigator.MoveToFirstChild();
                this.xpathnavigator.MoveToNext();
                this.xpathnavigator.MoveToChild("Machine", this.namnrymd);
                this.xpathnavigator.MoveToChild("LoggingContractor", this.namnrymd);
                // BusinessID under LoggingContractor is overwritten when present and appended
                // otherwise.
                if (!this.xpathnavigator.MoveToChild("BusinessID", this.namnrymd))
                    this.xpathnavigator.AppendChildElement(this.xpathnavigator.Prefix, "BusinessID", this.namnrymd, Globals.senderInstellningar.UtforandeAvverkningsforetag);
                else
                    this.xpathnavigator.SetValue(Globals.senderInstellningar.UtforandeAvverkningsforetag);
                // All changes above live only in memory until here, so an exception earlier
                // returns false with nothing written.
                this.SaveDocument();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Pairs whether the sub-object id element exists with its text, so a missing element and
        /// an empty one can be told apart.
        /// </summary>
        private class TraversedObject
        {
            public TraversedObject(bool elementExists, string id)
            {
                this.ElementExists = elementExists;
                this.Id = id;
            }

            public bool ElementExists { get; set; }

            public string Id { get; set; }
        }
    }
}
