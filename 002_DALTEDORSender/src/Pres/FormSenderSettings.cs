/*
 * Lets the user edit the sender settings held in Globals.senderInstellningar and write them back
 * to storage. On load, the combo boxes are filled from the global lists, the stored values are
 * copied into the controls, and the password area is switched to its verified look if the stored
 * connection is valid. While the form is open, changing the client or the A/B units updates the
 * dependent fields and rebuilds the list of selectable units; these handlers only read the global
 * settings. Pressing OK runs ValidateForm and, only if every check passes, copies the controls
 * into the global object, saves it and reloads all settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DALTEDOR.Sender.Domain;
using DALTEDOR.Sender.Infra;

namespace DALTEDOR.Sender.Pres;

public partial class FormSenderSettings : Form
{
    /// <summary>
    /// Shared by ValidateForm and the per-field Validating handlers. Because ValidateForm clears it
    /// first, markers set while typing are replaced by the result of the full check.
    /// </summary>
    private readonly ErrorProvider _errorProvider = new();
    /// <summary>
    /// True while Load binds and selects items, so the client-change handler does not run for
    /// selections made by code during setup.
    /// </summary>
    private bool                   _loadingForm = true;

    /// <summary>
    /// Backing list for comboBoxValtAggregat. It is rebuilt, and the field replaced with a new
    /// list, each time A or B changes.
    /// </summary>
    public List<Aggregat> aggregatAttVelja = new();

    public FormSenderSettings()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The order matters: RenderSenderInstellningar selects items by name, so the lists must be
    /// bound first. LoadForm runs after Render and overwrites the password box that Render filled
    /// with FormHelper.PasswordValue, so the box ends up holding the stored password.
    /// </summary>
    private void formSenderSettingsProt_Load(object sender, EventArgs e)
    {
        _loadingForm = true;
        FillComboBoxes();
        RenderSenderInstellningar();
        LoadForm();
        _loadingForm = false;

        // Refills the lists whenever the configuration is updated. The FormClosed handler removes
        // the subscription so the static event stops calling into a closed form.
        Globals.ConfigUpdatedEvent += FillComboBoxes;
        FormClosed += (s, e) => Globals.ConfigUpdatedEvent -= FillComboBoxes;
    }

    private void FillComboBoxes()
    {
        FillComboBoxUppdragsgivare();
        FillComboBoxAggregatA();
        FillComboBoxAggregatB();
    }

    /// <summary>
    /// Changes nothing when the connection string is not valid, so the unverified look set by
    /// LoadForm stays in place. Controls.Find is called with true so it also searches inside the
    /// group boxes; First throws if a control with that name is missing.
    /// </summary>
    public void SetPinVerified()
    {
        var label1              = Controls.Find("label1", true).First();
        var textBoxLosenord     = Controls.Find("textBoxLosenord", true).First();
        var buttonVerifiera     = Controls.Find("buttonVerifiera", true).First();
        var textBoxAnvendarnamn = Controls.Find("textBoxAnvendarnamn", true).First();
        if ( Globals.iotHubConnectionStringRepository.IsValid() )
        {
            FormHelper.SetControlPropertyThreadSafe(label1, "Text", FormHelper.PasswordField + " är verifierad.");
            FormHelper.SetControlPropertyThreadSafe(label1, "ForeColor", Color.ForestGreen);
            FormHelper.SetControlPropertyThreadSafe(textBoxLosenord, "Visible", false);
            FormHelper.SetControlPropertyThreadSafe(buttonVerifiera, "Visible", false);
            FormHelper.SetControlPropertyThreadSafe(textBoxAnvendarnamn, "Enabled", false); // Användarnamn får ej ändras på formuläret om verifiering lyckats.
        }
    }

    /// <summary>
    /// Resets the password area to its unverified state (label text plus asterisk, black text,
    /// editable user name, password box and button visible), then lets SetPinVerified switch it
    /// over if verification has already succeeded.
    /// </summary>
    public void LoadForm()
    {
        var label1                    = Controls.Find("label1", true).First();
        var textBoxLosenord           = Controls.Find("textBoxLosenord", true).First();
        var buttonVerifiera           = Controls.Find("buttonVerifiera", true).First();
        var textBoxAnvendarnamn       = Controls.Find("textBoxAnvendarnamn", true).First();
        var checkBoxKontrolleraVoNumm = Controls.Find("checkBoxKontrolleraVoNummer", true).First();

        FormHelper.SetControlPropertyThreadSafe(label1, "Text", FormHelper.PasswordField + "*");
        FormHelper.SetControlPropertyThreadSafe(checkBoxKontrolleraVoNumm, "Text", "Kontrollera " + FormHelper.VirkesorderAvtalsobjekt + " för mom-filer");
        FormHelper.SetControlPropertyThreadSafe(label1, "ForeColor", Color.Black);
        FormHelper.SetControlPropertyThreadSafe(textBoxAnvendarnamn, "Enabled", true);
        FormHelper.SetControlPropertyThreadSafe(textBoxLosenord, "Visible", true);
        FormHelper.SetControlPropertyThreadSafe(buttonVerifiera, "Visible", true);

        FormHelper.SetControlPropertyThreadSafe(textBoxLosenord, "Text", Globals.senderInstellningar.Losenord);

        SetPinVerified();
    }

    /// <summary>
    /// Inserts or updates the entry for the chosen client, matched by GPXnr, in
    /// MaskinensIdHosUppdragsgivarna. Does nothing if no client is chosen, so ValdUppdragsgivare
    /// must be assigned before this is called.
    /// </summary>
    private void SaveTextBoxMaskinensIdHosUppdr()
    {
        if ( Globals.senderInstellningar.ValdUppdragsgivare != null )
        {
            var    hittadesIListan = false;
            string gpxNr;
            gpxNr = Globals.senderInstellningar.ValdUppdragsgivare.GPXnr;
            for ( var index1 = 0; index1 < Globals.senderInstellningar.MaskinensIdHosUppdragsgivarna.Count; index1++ )
            {
                if ( Globals.senderInstellningar.MaskinensIdHosUppdragsgivarna[index1].GPXnr == gpxNr )
                {
                    // Finns redan
                    Globals.senderInstellningar.MaskinensIdHosUppdragsgivarna[index1].MaskinensId = textBoxMaskinensIdHosUppdr.Text;
                    hittadesIListan                                                                = true;
                    break;
                }
            }

            // Example: the list is empty and the client has GPXnr "7". A new entry {GPXnr "7",
            // MaskinensId from the box} is added, and the e-mail save that follows finds this
            // entry and fills in Epost.
            if ( !hittadesIListan )
            {
                // Finns inte - skapa
                var maskinensIdHosUppdragsgivaren = new MaskinensIdHosUppdragsgivaren();
                maskinensIdHosUppdragsgivaren.GPXnr        = Globals.senderInstellningar.ValdUppdragsgivare.GPXnr;
                maskinensIdHosUppdragsgivaren.MaskinensId  = textBoxMaskinensIdHosUppdr.Text;
                Globals.senderInstellningar.MaskinensIdHosUppdragsgivarna.Add(maskinensIdHosUppdragsgivaren);
            }
        }
    }

    /// <summary>
    /// Works on the same list and the same GPXnr key as the machine-id save, so both values end up
    /// in one entry for each client.
    /// </summary>
    private void SaveTextBoxEpostHosUppdr()
    {
        if ( Globals.senderInstellningar.ValdUppdragsgivare != null )
        {
            var    hittadesIListan = false;
            string gpxNr;
            gpxNr = Globals.senderInstellningar.ValdUppdragsgivare.GPXnr;
            for ( var index1 = 0; index1 < Globals.senderInstellningar.MaskinensIdHosUppdragsgivarna.Count; index1++ )
            {
                if ( Globals.senderInstellningar.MaskinensIdHosUppdragsgivarna[index1].GPXnr == gpxNr )
                {
                    // Finns redan
                    Globals.senderInstellningar.MaskinensIdHosUppdragsgivarna[index1].Epost = textBoxEpostHosUppdr.Text;
                    hittadesIListan                                                         = true;
                    break;
                }
            }

            if ( !hittadesIListan )
            {
                // Finns inte - skapa
                var maskinensIdHosUppdragsgivaren = new MaskinensIdHosUppdragsgivaren
                {
                    GPXnr                                 = Globals.senderInstellningar.ValdUppdragsgivare.GPXnr,
                    Epost                                 = textBoxEpostHosUppdr.Text
                };
                Globals.senderInstellningar.MaskinensIdHosUppdragsgivarna.Add(maskinensIdHosUppdragsgivaren);
            }
        }
    }

    /// <summary>
    /// Runs every check without stopping at the first failure, so every invalid field gets its own
    /// error marker in a single pass. It returns false if any check fails.
    /// </summary>
    private bool ValidateForm()
    {
        _errorProvider.Clear();
        var valid = true;

        // Validera användarnamn
        try
        {
            Validators.ValidateMandatoryTextfield(textBoxAnvendarnamn.Text);
        }
        catch ( Exception err )
        {
            _errorProvider.SetError(textBoxAnvendarnamn, err.Message);
            valid = false;
        }

        // Validera Lösenord
        try
        {
            Validators.ValidateMandatoryTextfield(textBoxLosenord.Text);
        }
        catch ( Exception err )
        {
            _errorProvider.SetError(textBoxLosenord, err.Message);
            valid = false;
        }

        // Validera Utförande avverkningsföretag
        textBoxUtforandeAvverkningsforetagHkod.Text = textBoxUtforandeAvverkningsforetagHkod.Text.Trim();
        string msg;
        // Unlike the try/catch checks, these two validators report a problem by returning a
        // non-empty message.
        msg = Validators.ValidateUtforandeAvverkningsforetagHkod(textBoxUtforandeAvverkningsforetagHkod.Text);
        if ( msg != "" )
        {
            _errorProvider.SetError(textBoxUtforandeAvverkningsforetagHkod, msg);
            valid = false;
        }

        textBoxUtforandeAvverkningsforetagIntnr.Text = textBoxUtforandeAvverkningsforetagIntnr.Text.Trim();
        msg = Validators.ValidateUtforandeAvverkningsforetagInterntNummer(textBoxUtforandeAvverkningsforetagIntnr.Text);
        if ( msg != "" )
        {
            _errorProvider.SetError(textBoxUtforandeAvverkningsforetagIntnr, msg);
            valid = false;
        }

        // Validera Maskinens id hos uppdragsgivaren
        try
        {
            Validators.ValidateMandatoryNumericTextfield(textBoxMaskinensIdHosUppdr.Text);
        }
        catch ( Exception )
        {
            // The validator's own message is ignored, and this fixed text is shown in its place.
            _errorProvider.SetError(textBoxMaskinensIdHosUppdr, "Maskinens id får endast innehålla siffror.");
            valid = false;
        }

        // Validera E-post hos uppdragsgivaren
        try
        {
            Validators.ValidateEpost(textBoxEpostHosUppdr.Text);
        }
        catch ( Exception err )
        {
            _errorProvider.SetError(textBoxEpostHosUppdr, err.Message);
            valid = false;
        }

        // Validera Uppdragsgivare
        if ( string.IsNullOrWhiteSpace(((Uppdragsgivare)comboBoxUppdragsgivare.SelectedValue)?.GPXnr) )
        {
            _errorProvider.SetError(comboBoxUppdragsgivare, "En uppdragsgivare måste väljas");
            valid = false;
        }

        // Validera Aggregat
        if ( string.IsNullOrWhiteSpace(((Aggregat)comboBoxValtAggregat.SelectedItem)?.Namn) )
        {
            _errorProvider.SetError(comboBoxValtAggregat, "Ett aggregat måste väljas");
            valid = false;
        }

        // Antal dagar som filer sparas i historikmappen
        try
        {
            Validators.ValidateDaysSavedInHistory(textBoxAntalDagarSomFilerSparasIHistorikfliken.Text);
        }
        catch ( Exception e )
        {
            _errorProvider.SetError(textBoxAntalDagarSomFilerSparasIHistorikfliken, e.Message);
            valid = false;
        }

        // Antal vänteminuter vid autostart
        try
        {
            Validators.ValidateWaitMinutes(textboxVantaMinuter.Text);
        }
        catch ( Exception e )
        {
            _errorProvider.SetError(textboxVantaMinuter, e.Message);
            valid = false;
        }

        return valid;
    }

    /// <summary>
    /// Nothing is saved unless validation passes; on failure the form stays open with the error
    /// markers showing. The saved settings are then reloaded into Globals before the form closes.
    /// </summary>
    private void buttonOK_Click(object sender, EventArgs e)
    {
        if ( ValidateForm() )
        {
            DialogResult = DialogResult.OK;
            UpdateSenderInstellningarFromGui();
            Globals.senderInstellningarRepository.Save(Globals.senderInstellningar);
            Globals.LoadAllSettings();
            Close();
        }
    }

    /// <summary>
    /// The two numeric conversions rely on ValidateForm having accepted the text.
    /// ValdUppdragsgivare is assigned before the two list saves at the end, which look up their
    /// entry through it.
    /// </summary>
    private void UpdateSenderInstellningarFromGui()
    {
        Globals.senderInstellningar.Anvendarnamn                      = textBoxAnvendarnamn.Text;
        Globals.senderInstellningar.Losenord                          = textBoxLosenord.Text;
        Globals.senderInstellningar.SkickaAutomatiskt                 = checkBoxSkickaAutomatiskt.Checked;
        Globals.senderInstellningar.HamtaAutomatiskt                  = checkBoxHamtaAutomatiskt.Checked;
        Globals.senderInstellningar.AntalDagarSomFilerSparasIHistorikmappen = Convert.ToInt32(textBoxAntalDagarSomFilerSparasIHistorikfliken.Text);
        Globals.senderInstellningar.AntalVantaMinuter                 = Convert.ToInt32(textboxVantaMinuter.Text);
        // The two boxes are stored as one string made by joining them. For example, "23456" and
        // "34567" give "2345634567".
        Globals.senderInstellningar.UtforandeAvverkningsforetag       = textBoxUtforandeAvverkningsforetagHkod.Text + textBoxUtforandeAvverkningsforetagIntnr.Text;
        Globals.senderInstellningar.ValtAggregatA                     = (Aggregat)comboBoxAggregatA.SelectedItem;
        Globals.senderInstellningar.ValtAggregatB                     = (Aggregat)comboBoxAggregatB.SelectedItem;
        Globals.senderInstellningar.ValtAggregat                      = (Aggregat)comboBoxValtAggregat.SelectedItem;
        Globals.senderInstellningar.ValdUppdragsgivare                = (Uppdragsgivare)comboBoxUppdragsgivare.SelectedValue;
        Globals.senderInstellningar.KontrolleraVoNummerForMomFiler    = checkBoxKontrolleraVoNummer.Checked;
        Globals.senderInstellningar.KontrolleraObjektId               = checkBoxKontrolleraObjectId.Checked;
        Globals.senderInstellningar.KontrolleraDelobjektId            = checkBoxKontrolleraDelObjectId.Checked;
        Globals.senderInstellningar.ValideraStamkoordinat             = checkBoxMeddelaStamkoordinatSaknas.Checked;
        Globals.senderInstellningar.ValideraAvleggskoordinat          = checkBoxMeddelaAvleggskoordinatSaknas.Checked;
        Globals.senderInstellningar.KontrolleraOmAktivtAvtalsobjektFinns = checkBoxKontrolleraAktivtAvtalsobjekt.Checked;

        SaveTextBoxMaskinensIdHosUppdr();
        SaveTextBoxEpostHosUppdr();
    }

    /// <summary>
    /// Copies the global settings into the controls. FindStringExact returns -1 when no item has
    /// the stored name, and that leaves the combo box with no selection.
    /// </summary>
    private void RenderSenderInstellningar()
    {
        textBoxAnvendarnamn.Text                            = Globals.senderInstellningar.Anvendarnamn;
        textBoxLosenord.Text                                = FormHelper.PasswordValue;
        checkBoxSkickaAutomatiskt.Checked                   = Globals.senderInstellningar.SkickaAutomatiskt;
        checkBoxHamtaAutomatiskt.Checked                    = Globals.senderInstellningar.HamtaAutomatiskt;
        textBoxAntalDagarSomFilerSparasIHistorikfliken.Text = Globals.senderInstellningar.AntalDagarSomFilerSparasIHistorikmappen.ToString();
        textboxVantaMinuter.Text                            = Globals.senderInstellningar.AntalVantaMinuter.ToString();
        textBoxUtforandeAvverkningsforetagHkod.Text         = Globals.senderInstellningar.UtforandeAvverkningsforetagsHuvudkod();
        textBoxUtforandeAvverkningsforetagIntnr.Text        = Globals.senderInstellningar.UtforandeAvverkningsforetagsInterntNr();
        if ( Globals.senderInstellningar.ValdUppdragsgivare != null )
        {
            comboBoxUppdragsgivare.SelectedIndex = comboBoxUppdragsgivare.FindStringExact(Globals.senderInstellningar.ValdUppdragsgivare.Namn);
        }

        if ( Globals.senderInstellningar.ValtAggregatA != null )
        {
            comboBoxAggregatA.SelectedIndex = comboBoxAggregatA.FindStringExact(Globals.senderInstellningar.ValtAggregatA.Namn);
        }

        if ( Globals.senderInstellningar.ValtAggregatB != null )
        {
            comboBoxAggregatB.SelectedIndex = comboBoxAggregatB.FindStringExact(Globals.senderInstellningar.ValtAggregatB.Namn);
        }

        // Needed because B's handler is wired to SelectionChangeCommitted, which fires only on a
        // user's choice, so setting B's index above does not rebuild the unit list.
        SetValtAggregatListinnehallUtifranValdaAggretatAochB();

        checkBoxKontrolleraVoNummer.Checked = Globals.senderInstellningar.KontrolleraVoNummerForMomFiler;
        checkBoxKontrolleraObjectId.Checked = Globals.senderInstellningar.KontrolleraObjektId;
        checkBoxKontrolleraDelObjectId.Checked = Globals.senderInstellningar.KontrolleraDelobjektId;
        checkBoxMeddelaStamkoordinatSaknas.Checked = Globals.senderInstellningar.ValideraStamkoordinat;
        checkBoxMeddelaAvleggskoordinatSaknas.Checked = Globals.senderInstellningar.ValideraAvleggskoordinat;
        checkBoxKontrolleraAktivtAvtalsobjekt.Checked = Globals.senderInstellningar.KontrolleraOmAktivtAvtalsobjektFinns;
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
        Close();
    }


    /// <summary>
    /// InitializeComponent wires this to SelectionChangeCommitted, and it is also reached through
    /// SelectedValueChanged. The lookups take no arguments, so the combo's choice is placed in the
    /// global while they run and the earlier value is put back afterwards. The stored client
    /// therefore changes only when OK is pressed.
    /// </summary>
    private void comboBoxUppdragsgivare_SelectedIndexChanged(object sender, EventArgs e)
    {
        if ( !_loadingForm )
        {
            var tmpUppdr = Globals.senderInstellningar.ValdUppdragsgivare;

            // forceParse
            Globals.senderInstellningar.ValdUppdragsgivare = (Uppdragsgivare)comboBoxUppdragsgivare.SelectedValue;

            textBoxMaskinensIdHosUppdr.Text = Domain.Utilities.getMaskinIdForUppdragsgivare();
            textBoxEpostHosUppdr.Text       = Domain.Utilities.getEpostForUppdragsgivare();

            Globals.senderInstellningar.ValdUppdragsgivare = tmpUppdr;
        }
    }

    /// <summary>
    /// Also fills the machine-id and e-mail boxes for the currently stored client.
    /// </summary>
    private void FillComboBoxUppdragsgivare()
    {
        SetComboBoxDataSource(comboBoxUppdragsgivare,
                              Globals.valbaraUppdragsgivare?.Uppdragsgivarna);
        textBoxMaskinensIdHosUppdr.Text = Domain.Utilities.getMaskinIdForUppdragsgivare();
        textBoxEpostHosUppdr.Text       = Domain.Utilities.getEpostForUppdragsgivare();
    }

    private void FillComboBoxAggregatA()
    {
        SetComboBoxDataSource(comboBoxAggregatA,
                              Globals.valbaraAggregatA?.Aggregaten);
    }

    private void FillComboBoxAggregatB()
    {
        SetComboBoxDataSource(comboBoxAggregatB,
                              Globals.valbaraAggregatB?.Aggregaten);
    }

    /// <summary>
    /// Does nothing if either argument is null, so the combo keeps its earlier items. The default
    /// index of -1 leaves nothing selected until a caller selects an item by name.
    /// </summary>
    private void SetComboBoxDataSource(ComboBox comboBox, 
                                       object   datasource,
                                       string   displayMember = "Namn",
                                       int      selectedIndex = -1)
    {
        if ( comboBox    == null
             || datasource == null
        )
        {
            return;
        }

        // Note: Must be on ui thread not a background thread: that's why Invoke is used.
        comboBox.Invoke(new Action(() =>
                                   {
                                       comboBox.DataSource    = datasource;
                                       comboBox.DisplayMember = displayMember;
                                       comboBox.SelectedIndex = selectedIndex;
                                   }));
    }

    /// <summary>
    /// Wired only to comboBoxValtAggregat, so that box can take only items from its list.
    /// </summary>
    private void comboBox_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Hindrar att man skriver i comboboxen
        e.Handled = true;
    }

    private void comboBoxUppdragsgivare_SelectedValueChanged(object sender, EventArgs e)
    {
        comboBoxUppdragsgivare_SelectedIndexChanged(sender, e);
    }

    /// <summary>
    /// The PIN attempt comes first, and because of the short-circuit, the SFTP credentials are
    /// tried only if it fails. On failure, the connection is checked again to tell wrong
    /// credentials apart from a lost connection.
    /// </summary>
    private void buttonVerifiera_Click(object sender, EventArgs e)
    {
        Cursor.Current = Cursors.WaitCursor;

        var s = textBoxAnvendarnamn.Text;
        var p = textBoxLosenord.Text;
        if ( Globals.hostContactDetector.IsConnectedToApi() )
        {
            if ( string.IsNullOrEmpty(s)
                 || string.IsNullOrEmpty(p)
            )
            {
                MessageBox.Show("Användarnamn och lösenord måste fyllas i innan\r\n du kan verifiera dina inloggningsuppgifter hos Selnera",
                                "Sender XC",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Stop);
                return;
            }

            Cursor.Current = Cursors.Default;
            if ( IotHelper.TrySetConnectionStringByPinCode(s,
                                                           p) // PIN-kod-variant - första försöket
                 || IotHelper.TrySetConnectionStringBySftpCredentials(s,
                                                                      p) // SFTP-variant - andra försöket
            )
            {
                SetPinVerified();
                MessageBox.Show("Verifiering lyckades",
                                "Sender XC - Verifiera",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
            }
            else
            {
                if ( Globals.hostContactDetector.IsConnectedToApi() )
                {
                    MessageBox.Show("Felaktigt användarnamn eller " + FormHelper.PasswordField.ToLower(),
                                    "Sender XC - Verifiera",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Stop);
                }
                else
                {
                    MessageBox.Show("Ingen internetuppkoppling",
                                    "Sender XC - Verifiera",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Stop);
                }
            }
        }
        else
        {
            MessageBox.Show("Ingen internetuppkoppling",
                            "Sender XC - Verifiera",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Stop);
        }
    }


    /// <summary>
    /// Starts the help file by a relative name. Any exception, such as the file not being found, is
    /// turned into a message box.
    /// </summary>
    private void button1_Click(object sender, EventArgs e)
    {
        try
        {
            System.Diagnostics.Process.Start("senderxc.pdf");
        }
        catch ( Exception )
        {
            MessageBox.Show("Misslyckades med att starta hjälp", "Sender XC", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }
    }

    /// <summary>
    /// Leave fires before Validating, so the pattern check sees the lowercased text. For example,
    /// "SDCGPX1234" becomes "sdcgpx1234".
    /// </summary>
    private void textBoxAnvendarnamn_Leave(object sender, EventArgs e)
    {
        textBoxAnvendarnamn.Text = textBoxAnvendarnamn.Text.ToLower();
    }

    /// <summary>
    /// Only for the four control systems named in StyrsystemUtanAggregatValt: both unit boxes are
    /// reset to their first item, and the list of selectable units is rebuilt from them.
    /// </summary>
    private void comboBoxStyrsystem_SelectedIndexChanged(object sender, EventArgs e)
    {
        if ( comboBoxStyrsystemXXX.SelectedItem != null )
        {
            if ( StyrsystemUtanAggregatValt() )
            {
                if ( comboBoxAggregatA != null )
                {
                    comboBoxAggregatA.SelectedIndex = 0;
                }

                if ( comboBoxAggregatB != null )
                {
                    comboBoxAggregatB.SelectedIndex = 0;
                }

                if ( comboBoxAggregatA != null
                     && comboBoxAggregatB != null
                )
                {
                    SetValtAggregatListinnehallUtifranValdaAggretatAochB();
                }
            }
        }
    }

    private bool StyrsystemUtanAggregatValt()
    {
        var styrsystem = (Styrsystem)comboBoxStyrsystemXXX.SelectedItem;
        if ( styrsystem == null )
        {
            return false;
        }

        // The comparison ignores case. For example, "TIMBERMATICF" matches "TimbermaticF".
        var styrsystemAsLower = styrsystem.Namn.ToLower();
        if ( styrsystemAsLower == "DasaForwarderVolume".ToLower()
             || styrsystemAsLower == "TimbermaticF".ToLower()
             || styrsystemAsLower == "MaxiForwarder".ToLower()
             || styrsystemAsLower == "WQP".ToLower()
        )
        {
            return true;
        }

        return false;
    }


    private void comboBoxAggregatA_SelectedIndexChanged_1(object sender, EventArgs e)
    {
        SetValtAggregatListinnehallUtifranValdaAggretatAochB();
    }

    private void comboBoxAggregatB_SelectedIndexChanged_1(object sender, EventArgs e)
    {
        SetValtAggregatListinnehallUtifranValdaAggretatAochB();
    }

    /// <summary>
    /// The list always begins with the "{Används ej}" placeholder. A and B are added after it if
    /// they have a name that is not the placeholder, and duplicates are removed by Aggregat's
    /// equality. Example: A = "X" and B unused give [placeholder, X]. If the saved unit name is not
    /// found, nothing is selected.
    /// </summary>
    private void SetValtAggregatListinnehallUtifranValdaAggretatAochB()
    {
        aggregatAttVelja.Clear();
        aggregatAttVelja.Add(new Aggregat("{Används ej}"));
        var aggregatA = (Aggregat)comboBoxAggregatA.SelectedValue;
        if ( aggregatA?.Namn != null
             && !aggregatA.Namn.Equals("")
             && aggregatA.Namn != "{Används ej}"
        )
        {
            aggregatAttVelja.Add(aggregatA);
        }

        var aggregatB = (Aggregat)comboBoxAggregatB.SelectedValue;
        if ( aggregatB?.Namn != null
             && !aggregatB.Namn.Equals("")
             && aggregatB.Namn != "{Används ej}"
        )
        {
            aggregatAttVelja.Add(aggregatB);
        }

        aggregatAttVelja = aggregatAttVelja.Distinct().ToList();
        comboBoxValtAggregat.DataSource = null;
        comboBoxValtAggregat.DataSource = new List<Aggregat>(); // Denna kastar inte felmeddelande
        comboBoxValtAggregat.DataSource = aggregatAttVelja;
        comboBoxValtAggregat.DisplayMember = "Namn";
        if ( Globals.senderInstellningar.ValtAggregat != null )
        {
            comboBoxValtAggregat.SelectedIndex = comboBoxValtAggregat.FindStringExact(Globals.senderInstellningar.ValtAggregat.Namn);
        }

        // Only the placeholder is left when neither A nor B is in use, and it is then selected so
        // the box is not left empty.
        if ( comboBoxValtAggregat.Items.Count == 1 )
        {
            comboBoxValtAggregat.SelectedIndex = 0;
        }
    }

    /// <summary>
    /// Any character that is not a digit fails this check; empty text passes it. With AutoValidate
    /// set to EnableAllowFocusChange, the error marker stays but focus can still move away.
    /// </summary>
    private void textBoxMaskinensIdHosUppdr_Validating(object sender, CancelEventArgs e)
    {
        if ( Regex.IsMatch(textBoxMaskinensIdHosUppdr.Text, @"[^0-9]") )
        {
            e.Cancel = true;
            _errorProvider.SetError(textBoxMaskinensIdHosUppdr,
                                    "Maskinens id får endast innehålla siffror.");
            textBoxMaskinensIdHosUppdr.SelectAll();
        }
        else
        {
            _errorProvider.SetError(textBoxMaskinensIdHosUppdr,
                                    string.Empty);
        }
    }

    private void textBoxAnvendarnamn_Validating(object sender, CancelEventArgs e)
    {
        // The text must be "sdcgpx", ignoring case, followed by exactly 4 or 6 digits. For
        // example, "sdcgpx123456" passes, but "sdcgpx12345" fails.
        if ( !Regex.IsMatch(textBoxAnvendarnamn.Text, @"^sdcgpx(\d{4}|\d{6})$", RegexOptions.IgnoreCase) )
        {
            e.Cancel = true;
            _errorProvider.SetError(textBoxAnvendarnamn,
                                    "Sdcid måste börja med 'sdcgpx' följt av 4 eller 6 siffror. Ex sdcgpx1234");
            textBoxAnvendarnamn.SelectAll();
        }
        else
        {
            _errorProvider.SetError(textBoxAnvendarnamn,
                                    string.Empty);
        }
    }
}
