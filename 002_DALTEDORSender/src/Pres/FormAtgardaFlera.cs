/*
 * Shows a dialog where the user corrects object identifiers for several records of one file at
 * once. The constructor replaces null text fields in the records with empty strings and loads the
 * stored validation result for the file name. That result decides what the red info label and the
 * Vonum column header show. On Load the grid is filled from the records, and validateForm colours
 * the cells. The code reads grid row i as record i throughout. Pressing OK validates again and,
 * only when the form is valid, builds newValues from the grid and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Selnera.Produktion.SenderFrontendApi.Contracts.Models.Enums;
using DALTEDOR.Sender.Domain;
using DALTEDOR.Sender.Infra;

namespace DALTEDOR.Sender.Pres
{
    public partial class FormAtgardaFlera : Form
    {
        /// <summary>
        /// File extension taken from the path; the Valideringsbeslutare checks in validateForm use
        /// it to decide which fields are checked at all.
        /// </summary>
        public string _extension;
        /// <summary>
        /// Holds the caller's list itself, not a copy, so the constructor's empty-string
        /// replacements are visible to the caller.
        /// </summary>
        List<ObjectDefinitionValues> _objectDefinitionValues = new List<ObjectDefinitionValues>();

        /// <summary>
        /// Column positions shared by FyllDataGridView, validateForm and buttonOK_Click; the grid
        /// is given exactly six columns, so these run 0 to 5.
        /// </summary>
        private const int kolIndex = 0;
        private const int kolObjektnamn = 1;
        private const int kolObjektId = 2;
        private const int kolDelobjektId = 3;
        private const int kolVonum = 4;
        private const int kolUppdragsgivare = 5;

        /// <summary>
        /// Stored validation result for this file, or null when none was found; null skips the
        /// stored-result match in the Vonum check.
        /// </summary>
        private AonumValidationResult Validering;

        /// <summary>
        /// True when any stored result row has VonumError; it only chooses the header text of the
        /// Vonum column.
        /// </summary>
        private bool IsViol2;

        public List<ObjectDefinitionValues> currentValues = new List<ObjectDefinitionValues>();
        /// <summary>
        /// Filled only by a successful OK; it stays the empty initial list if the dialog is closed
        /// with Avbryt.
        /// </summary>
        public List<ObjectDefinitionValues> newValues = new List<ObjectDefinitionValues>();

        public FormAtgardaFlera(string fullPath, List<ObjectDefinitionValues> objectDefinitionValues)
        {
            var extension = fullPath.GetFileExtensionFromFilename();
            foreach (ObjectDefinitionValues objDef in objectDefinitionValues)
            {
                // Null fields become empty strings, so grid cells and the later ToString calls in
                // validateForm get text instead of null.
                if (objDef.Objektnamn == null)
                {
                    objDef.Objektnamn = "";
                }
                if (objDef.ObjektId == null)
                {
                    objDef.ObjektId = "";
                }
                if (objDef.DelobjektId == null)
                {
                    objDef.DelobjektId = "";
                }
                if (objDef.Vonum == null)
                {
                    objDef.Vonum = "";
                }
            }
            _objectDefinitionValues = objectDefinitionValues;
            _extension = extension;
                        
            InitializeComponent();

            // Looked up by file name only, with the directory part of fullPath dropped.
            Validering = new AonumValidationResultRepository().LoadByFilename(
                System.IO.Path.GetFileName(fullPath));
            if (Validering != null)
            {
                // Only the first row with either client-mismatch status is shown, even when
                // several rows have one.
                var firstViol3 = 
                    Validering.ResultRows.FirstOrDefault(x => x.Status == SenderXCValidationResult.UppdragsgivareMismatchar || x.Status == SenderXCValidationResult.AvtalsobjektetsUppdragsgivareSaknasIPF);
                if (firstViol3 != null)
                {
                    viol3InfoText.Visible = true;
                    viol3InfoText.Text = firstViol3.ResultText;
                }
                IsViol2 = Validering.ResultRows.Any(x => x.Status == SenderXCValidationResult.VonumError);
            }
        }

        /// <summary>
        /// Filling must come first, because validateForm reads and colours the cells that
        /// FyllDataGridView creates.
        /// </summary>
        private void FormAtgarda2_Load(object sender, EventArgs e)
        {
            FyllDataGridView(dgvAtgardaFlera);
            validateForm();
        }

        private void FyllDataGridView(DataGridView dgv)
        {
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.AutoSize = false;
            // Clearing first means a repeated fill does not stack rows on top of old ones.
            dgv.Rows.Clear();
            dgv.RowHeadersVisible = false;
            dgv.ColumnCount = 6;

            dgv.Columns[kolIndex].HeaderText = "Index";
            dgv.Columns[kolObjektnamn].HeaderText = "Objektnamn";
            dgv.Columns[kolObjektId].HeaderText = "Objekt id";
            dgv.Columns[kolDelobjektId].HeaderText = "Delobjekt id";
            if (IsViol2)
            {
                dgv.Columns[kolVonum].HeaderText = "Virkesordersnummer";
            }
            else
            {
                dgv.Columns[kolVonum].HeaderText = "Avtalsobjekt";
            }
            dgv.Columns[kolUppdragsgivare].HeaderText = "Uppdragsgivare";

            // The index column is hidden but kept, because buttonOK_Click reads the record Index
            // back from it.
            // Hidden columns keep their minimum width; a width below it is refused on Mono.
            dgv.Columns[kolIndex].Visible = false;
            dgv.Columns[kolObjektnamn].Width = 250;
            dgv.Columns[kolObjektId].Width = 100;
            dgv.Columns[kolDelobjektId].Width = 100;
            dgv.Columns[kolVonum].Width = 120;
            dgv.Columns[kolUppdragsgivare].Visible = false;

            // Example: with three records the grid gets rows 0 to 2, and each hidden Index cell
            // holds its record's Index as text, such as "7".
            for (int i = 0; i < _objectDefinitionValues.Count; i++)
            {
                dgv.Rows.Add();
                dgv.Rows[i].Cells[kolIndex].Value = _objectDefinitionValues[i].Index.ToString();
                dgv.Rows[i].Cells[kolObjektnamn].Value = _objectDefinitionValues[i].Objektnamn;
                dgv.Rows[i].Cells[kolObjektId].Value = _objectDefinitionValues[i].ObjektId;
                dgv.Rows[i].Cells[kolDelobjektId].Value = _objectDefinitionValues[i].DelobjektId;
                dgv.Rows[i].Cells[kolVonum].Value = _objectDefinitionValues[i].Vonum;
                dgv.Rows[i].Cells[kolUppdragsgivare].Value = Globals.senderInstellningar.ValdUppdragsgivare.Namn;
            }

            // ObjektId is editable only when KontrolleraObjektId is set, and DelobjektId only when
            // KontrolleraDelobjektId is set and the record has the element. Vonum is always
            // editable.
            for (int i = 0; i < _objectDefinitionValues.Count; i++)
            {
                dgv.Rows.Add();
                dgv.Rows[i].Cells[kolIndex].ReadOnly = true;
                dgv.Rows[i].Cells[kolObjektnamn].ReadOnly = true;

                if (Globals.senderInstellningar.KontrolleraObjektId)
                {
                    dgv.Rows[i].Cells[kolObjektId].ReadOnly = false;
                }
                else
                {
                    dgv.Rows[i].Cells[kolObjektId].ReadOnly = true;
                }

                if (!_objectDefinitionValues[i].DelobjektIdElementSaknas && Globals.senderInstellningar.KontrolleraDelobjektId)
                {
                    dgv.Rows[i].Cells[kolDelobjektId].ReadOnly = false;
                }
                else
                {
                    dgv.Rows[i].Cells[kolDelobjektId].ReadOnly = true;
                }
                dgv.Rows[i].Cells[kolVonum].ReadOnly = false;
                dgv.Rows[i].Cells[kolUppdragsgivare].ReadOnly = true;
            }
            // Sets the grid back to exactly one row per record, removing the rows that Rows.Add in
            // the loop above appended after the filled ones.
            dgv.RowCount = _objectDefinitionValues.Count;
            dgv.RowHeadersVisible = false;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Validation recolours the cells as a side effect, so a refused OK leaves the failing
            // cells yellow for the user to correct.
            if (validateForm())
            {
                newValues = new List<ObjectDefinitionValues>();
                for (int i = 0; i < _objectDefinitionValues.Count; i++)
                {
                    // Convert.ToInt32 turns the hidden Index text back into a number, so "7" gives
                    // 7; DelobjektIdElementSaknas is not shown in the grid and is copied from the
                    // original record.
                    var newValue = new ObjectDefinitionValues
                    {
                        Index = Convert.ToInt32(dgvAtgardaFlera.Rows[i].Cells[kolIndex].Value),
                        Objektnamn = dgvAtgardaFlera.Rows[i].Cells[kolObjektnamn].Value?.ToString(),
                        ObjektId = dgvAtgardaFlera.Rows[i].Cells[kolObjektId].Value?.ToString(),
                        DelobjektId = dgvAtgardaFlera.Rows[i].Cells[kolDelobjektId].Value?.ToString(),
                        Vonum = dgvAtgardaFlera.Rows[i].Cells[kolVonum].Value?.ToString(),
                        DelobjektIdElementSaknas = _objectDefinitionValues[i].DelobjektIdElementSaknas
                    };
                    newValues.Add(newValue);
                }

                // Setting DialogResult before Close lets a caller see OK and then read newValues.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private bool validateForm()
        {
            // Only ObjektId and DelobjektId failures set isValid to false; a yellow Vonum cell is
            // a marking that does not block OK.
            var isValid = true;
            for (int i = 0; i < _objectDefinitionValues.Count; i++)
            {
                var vonum = dgvAtgardaFlera.Rows[i].Cells[kolVonum]?.Value?.ToString() ?? string.Empty;

                var objektId = dgvAtgardaFlera.Rows[i].Cells[kolObjektId]?.Value?.ToString() ?? string.Empty;

                var delobjektId = dgvAtgardaFlera.Rows[i].Cells[kolDelobjektId]?.Value?.ToString() ?? string.Empty;

                // Each checked cell is first reset to white so colours from an earlier run do not
                // linger. A gray DelobjektId marks a record without that element, and such a
                // record is never checked.
                dgvAtgardaFlera.Rows[i].Cells[kolDelobjektId].Style.BackColor = System.Drawing.Color.White;
                if (_objectDefinitionValues[i].DelobjektIdElementSaknas)
                {
                    dgvAtgardaFlera.Rows[i].Cells[kolDelobjektId].Style.BackColor = System.Drawing.Color.Gray;
                }
                if (Domain.Valideringsbeslutare.SkallDelobjektIdValideras(_extension) && !_objectDefinitionValues[i].DelobjektIdElementSaknas)
                {
                    if (!delobjektId.ValidateDelobjektId())
                    {
                        dgvAtgardaFlera.Rows[i].Cells[kolDelobjektId].Style.BackColor = System.Drawing.Color.Yellow;
                        isValid = false;
                    }
                }
                dgvAtgardaFlera.Rows[i].Cells[kolObjektId].Style.BackColor = System.Drawing.Color.White;
                if (Domain.Valideringsbeslutare.SkallObjektIdValideras(_extension) && !objektId.ValidateObjektId())
                {
                    dgvAtgardaFlera.Rows[i].Cells[kolObjektId].Style.BackColor = System.Drawing.Color.Yellow;
                    isValid = false;
                }
                dgvAtgardaFlera.Rows[i].Cells[kolVonum].Style.BackColor = System.Drawing.Color.White;

                if (Domain.Valideringsbeslutare.SkallVonumValideras(_extension))
                {
                    
                    // A non-empty text from VonumValidationText means the format check failed; the
                    // stored-result match is then not tried.
                    if (vonum.VonumValidationText() != "")
                    {
                        dgvAtgardaFlera.Rows[i].Cells[kolVonum].Style.BackColor = System.Drawing.Color.Yellow;
                    }
                    else if (Validering != null)
                    {
                        // Matched against the numbers in the stored result. If there is no match,
                        // or the first match is AktivtAvtalsobjektSaknas or VonumError, the cell is marked.
                        var firstMatch = Validering.ResultRows.FirstOrDefault(x => x.SentAvtalsobjektnummer == vonum);
                        
                        if (firstMatch == null || firstMatch.Status == SenderXCValidationResult.AktivtAvtalsobjektSaknas || firstMatch.Status == SenderXCValidationResult.VonumError)
                        {
                            dgvAtgardaFlera.Rows[i].Cells[kolVonum].Style.BackColor = System.Drawing.Color.Yellow;
                        }
                    }

                }
            }
            
          
            return isValid;
        }

        /// <summary>
        /// Closes without setting DialogResult or touching newValues.
        /// </summary>
        private void buttonAvbryt_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void dgvAtgardaFlera_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 5 is kolUppdragsgivare; a click there only shows instructions, because the
            // client is changed in the basic settings and not in this grid.
            if (e.ColumnIndex == 5)
            {
                MessageBox.Show("Gör så här för att ändra uppdragsgivare...\r\n" +
                    "Klicka på knappen Avbryt för att stänga Åtgärda-fönstret.\r\n" +
                    "Välj i menyn Inställningar, Grundinställningar. Ändra uppdragsgivaren och klicka OK.\r\n" +
                    "Gå tillbaks hit och välj att Åtgärda filen ifråga pånytt. Om inget längre lyser gult kan du klicka OK så valideras filen pånytt.\r\n",
                    "Anvisning");
            }
        }
    }
}
