namespace DALTEDOR.Sender.Pres;

partial class FormSenderSettings
{
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
        if ( disposing && components != null )
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSenderSettings));
        this.textBoxUtforandeAvverkningsforetagHkod = new System.Windows.Forms.TextBox();
        this.label5 = new System.Windows.Forms.Label();
        this.textBoxAnvendarnamn = new System.Windows.Forms.TextBox();
        this.label3 = new System.Windows.Forms.Label();
        this.groupBox2 = new System.Windows.Forms.GroupBox();
        this.buttonVerifiera = new System.Windows.Forms.Button();
        this.textBoxLosenord = new System.Windows.Forms.TextBox();
        this.label1 = new System.Windows.Forms.Label();
        this.label8 = new System.Windows.Forms.Label();
        this.comboBoxUppdragsgivare = new System.Windows.Forms.ComboBox();
        this.label12 = new System.Windows.Forms.Label();
        this.textBoxMaskinensIdHosUppdr = new System.Windows.Forms.TextBox();
        this.groupBox3 = new System.Windows.Forms.GroupBox();
        this.comboBoxValtAggregat = new System.Windows.Forms.ComboBox();
        this.label2 = new System.Windows.Forms.Label();
        this.label6 = new System.Windows.Forms.Label();
        this.label9 = new System.Windows.Forms.Label();
        this.comboBoxAggregatB = new System.Windows.Forms.ComboBox();
        this.comboBoxAggregatA = new System.Windows.Forms.ComboBox();
        this.label7 = new System.Windows.Forms.Label();
        this.label10 = new System.Windows.Forms.Label();
        this.comboBoxMaskintillverkareXXX = new System.Windows.Forms.ComboBox();
        this.comboBoxStyrsystemXXX = new System.Windows.Forms.ComboBox();
        this.checkBoxSkickaAutomatiskt = new System.Windows.Forms.CheckBox();
        this.checkBoxHamtaAutomatiskt = new System.Windows.Forms.CheckBox();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.textBoxEpostHosUppdr = new System.Windows.Forms.TextBox();
        this.label13 = new System.Windows.Forms.Label();
        this.textBoxUtforandeAvverkningsforetagIntnr = new System.Windows.Forms.TextBox();
        this.groupBox4 = new System.Windows.Forms.GroupBox();
        this.label11 = new System.Windows.Forms.Label();
        this.textboxVantaMinuter = new System.Windows.Forms.TextBox();
        this.buttonOK = new System.Windows.Forms.Button();
        this.buttonCancel = new System.Windows.Forms.Button();
        this.groupBox6 = new System.Windows.Forms.GroupBox();
        this.groupBox7 = new System.Windows.Forms.GroupBox();
        this.checkBox1 = new System.Windows.Forms.CheckBox();
        this.checkBoxKontrolleraAktivtAvtalsobjekt = new System.Windows.Forms.CheckBox();
        this.checkBoxMeddelaAvleggskoordinatSaknas = new System.Windows.Forms.CheckBox();
        this.checkBoxMeddelaStamkoordinatSaknas = new System.Windows.Forms.CheckBox();
        this.checkBoxKontrolleraVoNummer = new System.Windows.Forms.CheckBox();
        this.checkBoxKontrolleraDelObjectId = new System.Windows.Forms.CheckBox();
        this.checkBoxKontrolleraObjectId = new System.Windows.Forms.CheckBox();
        this.textBoxAntalDagarSomFilerSparasIHistorikfliken = new System.Windows.Forms.TextBox();
        this.label4 = new System.Windows.Forms.Label();
        this.button1 = new System.Windows.Forms.Button();
        this.groupBox2.SuspendLayout();
        this.groupBox3.SuspendLayout();
        this.groupBox1.SuspendLayout();
        this.groupBox4.SuspendLayout();
        this.groupBox6.SuspendLayout();
        this.groupBox7.SuspendLayout();
        this.SuspendLayout();
        // 
        // textBoxUtforandeAvverkningsforetagHkod
        // 
        this.textBoxUtforandeAvverkningsforetagHkod.Location = new System.Drawing.Point(199, 108);
        this.textBoxUtforandeAvverkningsforetagHkod.MaxLength = 5;
        this.textBoxUtforandeAvverkningsforetagHkod.Name = "textBoxUtforandeAvverkningsforetagHkod";
        this.textBoxUtforandeAvverkningsforetagHkod.Size = new System.Drawing.Size(37, 20);
        this.textBoxUtforandeAvverkningsforetagHkod.TabIndex = 6;
        this.textBoxUtforandeAvverkningsforetagHkod.Text = "23456";
        this.textBoxUtforandeAvverkningsforetagHkod.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new System.Drawing.Point(9, 112);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(152, 13);
        this.label5.TabIndex = 40;
        this.label5.Text = "Utförande avverkningsföretag*";
        // 
        // textBoxAnvendarnamn
        // 
        this.textBoxAnvendarnamn.Location = new System.Drawing.Point(101, 17);
        this.textBoxAnvendarnamn.MaxLength = 100;
        this.textBoxAnvendarnamn.Name = "textBoxAnvendarnamn";
        this.textBoxAnvendarnamn.Size = new System.Drawing.Size(106, 20);
        this.textBoxAnvendarnamn.TabIndex = 0;
        this.textBoxAnvendarnamn.Text = "";
        this.textBoxAnvendarnamn.Leave += new System.EventHandler(this.textBoxAnvendarnamn_Leave);
        this.textBoxAnvendarnamn.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxAnvendarnamn_Validating);
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(12, 21);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(44, 13);
        this.label3.TabIndex = 36;
        this.label3.Text = "SDCID*";
        // 
        // groupBox2
        // 
        this.groupBox2.Controls.Add(this.buttonVerifiera);
        this.groupBox2.Controls.Add(this.textBoxLosenord);
        this.groupBox2.Controls.Add(this.label1);
        this.groupBox2.Controls.Add(this.textBoxAnvendarnamn);
        this.groupBox2.Controls.Add(this.label3);
        this.groupBox2.Location = new System.Drawing.Point(12, 13);
        this.groupBox2.Name = "groupBox2";
        this.groupBox2.Size = new System.Drawing.Size(327, 76);
        this.groupBox2.TabIndex = 0;
        this.groupBox2.TabStop = false;
        this.groupBox2.Text = "Inloggningsuppgifter";
        // 
        // buttonVerifiera
        // 
        this.buttonVerifiera.Location = new System.Drawing.Point(229, 17);
        this.buttonVerifiera.Name = "buttonVerifiera";
        this.buttonVerifiera.Size = new System.Drawing.Size(78, 23);
        this.buttonVerifiera.TabIndex = 2;
        this.buttonVerifiera.Text = "Verifiera";
        this.buttonVerifiera.UseVisualStyleBackColor = true;
        this.buttonVerifiera.Click += new System.EventHandler(this.buttonVerifiera_Click);
        // 
        // textBoxLosenord
        // 
        this.textBoxLosenord.Location = new System.Drawing.Point(101, 41);
        this.textBoxLosenord.MaxLength = 200;
        this.textBoxLosenord.Name = "textBoxLosenord";
        this.textBoxLosenord.PasswordChar = '*';
        this.textBoxLosenord.Size = new System.Drawing.Size(106, 20);
        this.textBoxLosenord.TabIndex = 1;
        this.textBoxLosenord.Text = "";
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(10, 44);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(55, 13);
        this.label1.TabIndex = 38;
        this.label1.Text = "Lösenord*";
        // 
        // label8
        // 
        this.label8.AutoSize = true;
        this.label8.Location = new System.Drawing.Point(8, 23);
        this.label8.Name = "label8";
        this.label8.Size = new System.Drawing.Size(86, 13);
        this.label8.TabIndex = 55;
        this.label8.Text = "Uppdragsgivare*";
        // 
        // comboBoxUppdragsgivare
        // 
        this.comboBoxUppdragsgivare.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
        this.comboBoxUppdragsgivare.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.comboBoxUppdragsgivare.FormattingEnabled = true;
        this.comboBoxUppdragsgivare.Location = new System.Drawing.Point(104, 18);
        this.comboBoxUppdragsgivare.Name = "comboBoxUppdragsgivare";
        this.comboBoxUppdragsgivare.Size = new System.Drawing.Size(187, 21);
        this.comboBoxUppdragsgivare.TabIndex = 3;
        this.comboBoxUppdragsgivare.SelectionChangeCommitted += new System.EventHandler(this.comboBoxUppdragsgivare_SelectedIndexChanged);
        this.comboBoxUppdragsgivare.SelectedValueChanged += new System.EventHandler(this.comboBoxUppdragsgivare_SelectedValueChanged);
        // 
        // label12
        // 
        this.label12.AutoSize = true;
        this.label12.Location = new System.Drawing.Point(8, 52);
        this.label12.Name = "label12";
        this.label12.Size = new System.Drawing.Size(184, 13);
        this.label12.TabIndex = 57;
        this.label12.Text = "Maskinnummer hos uppdragsgivaren*";
        // 
        // textBoxMaskinensIdHosUppdr
        // 
        this.textBoxMaskinensIdHosUppdr.Location = new System.Drawing.Point(198, 49);
        this.textBoxMaskinensIdHosUppdr.MaxLength = 8;
        this.textBoxMaskinensIdHosUppdr.Name = "textBoxMaskinensIdHosUppdr";
        this.textBoxMaskinensIdHosUppdr.Size = new System.Drawing.Size(93, 20);
        this.textBoxMaskinensIdHosUppdr.TabIndex = 4;
        this.textBoxMaskinensIdHosUppdr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.textBoxMaskinensIdHosUppdr.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxMaskinensIdHosUppdr_Validating);
        // 
        // groupBox3
        // 
        this.groupBox3.Controls.Add(this.comboBoxValtAggregat);
        this.groupBox3.Controls.Add(this.label2);
        this.groupBox3.Controls.Add(this.label6);
        this.groupBox3.Controls.Add(this.label9);
        this.groupBox3.Controls.Add(this.comboBoxAggregatB);
        this.groupBox3.Controls.Add(this.comboBoxAggregatA);
        this.groupBox3.Location = new System.Drawing.Point(12, 246);
        this.groupBox3.Name = "groupBox3";
        this.groupBox3.Size = new System.Drawing.Size(327, 113);
        this.groupBox3.TabIndex = 2;
        this.groupBox3.TabStop = false;
        this.groupBox3.Text = "Maskinuppgifter";
        // 
        // comboBoxValtAggregat
        // 
        this.comboBoxValtAggregat.FormattingEnabled = true;
        this.comboBoxValtAggregat.Location = new System.Drawing.Point(110, 81);
        this.comboBoxValtAggregat.Name = "comboBoxValtAggregat";
        this.comboBoxValtAggregat.Size = new System.Drawing.Size(184, 21);
        this.comboBoxValtAggregat.TabIndex = 10;
        this.comboBoxValtAggregat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox_KeyPress);
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(8, 81);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(86, 13);
        this.label2.TabIndex = 47;
        this.label2.Text = "Använt aggregat";
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Location = new System.Drawing.Point(8, 53);
        this.label6.Name = "label6";
        this.label6.Size = new System.Drawing.Size(60, 13);
        this.label6.TabIndex = 42;
        this.label6.Text = "Aggregat B";
        // 
        // label9
        // 
        this.label9.AutoSize = true;
        this.label9.Location = new System.Drawing.Point(8, 24);
        this.label9.Name = "label9";
        this.label9.Size = new System.Drawing.Size(60, 13);
        this.label9.TabIndex = 45;
        this.label9.Text = "Aggregat A";
        // 
        // comboBoxAggregatB
        // 
        this.comboBoxAggregatB.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
        this.comboBoxAggregatB.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.comboBoxAggregatB.FormattingEnabled = true;
        this.comboBoxAggregatB.Location = new System.Drawing.Point(110, 49);
        this.comboBoxAggregatB.Name = "comboBoxAggregatB";
        this.comboBoxAggregatB.Size = new System.Drawing.Size(184, 21);
        this.comboBoxAggregatB.TabIndex = 9;
        this.comboBoxAggregatB.SelectionChangeCommitted += new System.EventHandler(this.comboBoxAggregatB_SelectedIndexChanged_1);
        // 
        // comboBoxAggregatA
        // 
        this.comboBoxAggregatA.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
        this.comboBoxAggregatA.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.comboBoxAggregatA.FormattingEnabled = true;
        this.comboBoxAggregatA.Location = new System.Drawing.Point(110, 21);
        this.comboBoxAggregatA.Name = "comboBoxAggregatA";
        this.comboBoxAggregatA.Size = new System.Drawing.Size(184, 21);
        this.comboBoxAggregatA.TabIndex = 8;
        this.comboBoxAggregatA.SelectedIndexChanged += new System.EventHandler(this.comboBoxAggregatA_SelectedIndexChanged_1);
        // 
        // label7
        // 
        this.label7.AutoSize = true;
        this.label7.Location = new System.Drawing.Point(96, 450);
        this.label7.Name = "label7";
        this.label7.Size = new System.Drawing.Size(61, 13);
        this.label7.TabIndex = 43;
        this.label7.Text = "Styrsystem*";
        // 
        // label10
        // 
        this.label10.AutoSize = true;
        this.label10.Location = new System.Drawing.Point(96, 423);
        this.label10.Name = "label10";
        this.label10.Size = new System.Drawing.Size(90, 13);
        this.label10.TabIndex = 46;
        this.label10.Text = "Maskintillverkare*";
        // 
        // comboBoxMaskintillverkareXXX
        // 
        this.comboBoxMaskintillverkareXXX.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
        this.comboBoxMaskintillverkareXXX.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.comboBoxMaskintillverkareXXX.FormattingEnabled = true;
        this.comboBoxMaskintillverkareXXX.Location = new System.Drawing.Point(201, 415);
        this.comboBoxMaskintillverkareXXX.Name = "comboBoxMaskintillverkareXXX";
        this.comboBoxMaskintillverkareXXX.Size = new System.Drawing.Size(184, 21);
        this.comboBoxMaskintillverkareXXX.TabIndex = 2;
        this.comboBoxMaskintillverkareXXX.TabStop = false;
        // 
        // comboBoxStyrsystemXXX
        // 
        this.comboBoxStyrsystemXXX.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
        this.comboBoxStyrsystemXXX.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.comboBoxStyrsystemXXX.FormattingEnabled = true;
        this.comboBoxStyrsystemXXX.Location = new System.Drawing.Point(201, 442);
        this.comboBoxStyrsystemXXX.Name = "comboBoxStyrsystemXXX";
        this.comboBoxStyrsystemXXX.Size = new System.Drawing.Size(184, 21);
        this.comboBoxStyrsystemXXX.TabIndex = 3;
        this.comboBoxStyrsystemXXX.TabStop = false;
        this.comboBoxStyrsystemXXX.SelectedIndexChanged += new System.EventHandler(this.comboBoxStyrsystem_SelectedIndexChanged);
        // 
        // checkBoxSkickaAutomatiskt
        // 
        this.checkBoxSkickaAutomatiskt.AutoSize = true;
        this.checkBoxSkickaAutomatiskt.Location = new System.Drawing.Point(10, 19);
        this.checkBoxSkickaAutomatiskt.Name = "checkBoxSkickaAutomatiskt";
        this.checkBoxSkickaAutomatiskt.Size = new System.Drawing.Size(116, 17);
        this.checkBoxSkickaAutomatiskt.TabIndex = 12;
        this.checkBoxSkickaAutomatiskt.Text = "Skicka automatiskt";
        this.checkBoxSkickaAutomatiskt.UseVisualStyleBackColor = true;
        // 
        // checkBoxHamtaAutomatiskt
        // 
        this.checkBoxHamtaAutomatiskt.AutoSize = true;
        this.checkBoxHamtaAutomatiskt.Location = new System.Drawing.Point(152, 19);
        this.checkBoxHamtaAutomatiskt.Name = "checkBoxHamtaAutomatiskt";
        this.checkBoxHamtaAutomatiskt.Size = new System.Drawing.Size(114, 17);
        this.checkBoxHamtaAutomatiskt.TabIndex = 13;
        this.checkBoxHamtaAutomatiskt.Text = "Hämta automatiskt";
        this.checkBoxHamtaAutomatiskt.UseVisualStyleBackColor = true;
        this.checkBoxHamtaAutomatiskt.Visible = false;
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.textBoxEpostHosUppdr);
        this.groupBox1.Controls.Add(this.label13);
        this.groupBox1.Controls.Add(this.textBoxUtforandeAvverkningsforetagIntnr);
        this.groupBox1.Controls.Add(this.textBoxUtforandeAvverkningsforetagHkod);
        this.groupBox1.Controls.Add(this.label5);
        this.groupBox1.Controls.Add(this.textBoxMaskinensIdHosUppdr);
        this.groupBox1.Controls.Add(this.label8);
        this.groupBox1.Controls.Add(this.label12);
        this.groupBox1.Controls.Add(this.comboBoxUppdragsgivare);
        this.groupBox1.Location = new System.Drawing.Point(12, 98);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(327, 138);
        this.groupBox1.TabIndex = 1;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "Identiteter";
        // 
        // textBoxEpostHosUppdr
        // 
        this.textBoxEpostHosUppdr.Location = new System.Drawing.Point(147, 79);
        this.textBoxEpostHosUppdr.MaxLength = 200;
        this.textBoxEpostHosUppdr.Name = "textBoxEpostHosUppdr";
        this.textBoxEpostHosUppdr.Size = new System.Drawing.Size(144, 20);
        this.textBoxEpostHosUppdr.TabIndex = 5;
        // 
        // label13
        // 
        this.label13.AutoSize = true;
        this.label13.Location = new System.Drawing.Point(8, 82);
        this.label13.Name = "label13";
        this.label13.Size = new System.Drawing.Size(131, 13);
        this.label13.TabIndex = 60;
        this.label13.Text = "E-post till uppdragsgivaren";
        // 
        // textBoxUtforandeAvverkningsforetagIntnr
        // 
        this.textBoxUtforandeAvverkningsforetagIntnr.Location = new System.Drawing.Point(254, 108);
        this.textBoxUtforandeAvverkningsforetagIntnr.MaxLength = 5;
        this.textBoxUtforandeAvverkningsforetagIntnr.Name = "textBoxUtforandeAvverkningsforetagIntnr";
        this.textBoxUtforandeAvverkningsforetagIntnr.Size = new System.Drawing.Size(37, 20);
        this.textBoxUtforandeAvverkningsforetagIntnr.TabIndex = 7;
        this.textBoxUtforandeAvverkningsforetagIntnr.Text = "34567";
        this.textBoxUtforandeAvverkningsforetagIntnr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // groupBox4
        // 
        this.groupBox4.Controls.Add(this.label11);
        this.groupBox4.Controls.Add(this.textboxVantaMinuter);
        this.groupBox4.Controls.Add(this.checkBoxSkickaAutomatiskt);
        this.groupBox4.Controls.Add(this.checkBoxHamtaAutomatiskt);
        this.groupBox4.Location = new System.Drawing.Point(10, 17);
        this.groupBox4.Name = "groupBox4";
        this.groupBox4.Size = new System.Drawing.Size(287, 71);
        this.groupBox4.TabIndex = 0;
        this.groupBox4.TabStop = false;
        this.groupBox4.Text = "Kommunikation";
        // 
        // label11
        // 
        this.label11.AutoSize = true;
        this.label11.Location = new System.Drawing.Point(6, 45);
        this.label11.Name = "label11";
        this.label11.Size = new System.Drawing.Size(156, 13);
        this.label11.TabIndex = 22;
        this.label11.Text = "Antal vänteminuter vid autostart";
        // 
        // textboxVantaMinuter
        // 
        this.textboxVantaMinuter.Location = new System.Drawing.Point(168, 42);
        this.textboxVantaMinuter.Name = "textboxVantaMinuter";
        this.textboxVantaMinuter.Size = new System.Drawing.Size(53, 20);
        this.textboxVantaMinuter.TabIndex = 21;
        // 
        // buttonOK
        // 
        this.buttonOK.Location = new System.Drawing.Point(420, 372);
        this.buttonOK.Name = "buttonOK";
        this.buttonOK.Size = new System.Drawing.Size(117, 23);
        this.buttonOK.TabIndex = 5;
        this.buttonOK.Text = "OK";
        this.buttonOK.UseVisualStyleBackColor = true;
        this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
        // 
        // buttonCancel
        // 
        this.buttonCancel.Location = new System.Drawing.Point(558, 372);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new System.Drawing.Size(117, 23);
        this.buttonCancel.TabIndex = 6;
        this.buttonCancel.Text = "Avbryt";
        this.buttonCancel.UseVisualStyleBackColor = true;
        this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
        // 
        // groupBox6
        // 
        this.groupBox6.Controls.Add(this.groupBox7);
        this.groupBox6.Controls.Add(this.textBoxAntalDagarSomFilerSparasIHistorikfliken);
        this.groupBox6.Controls.Add(this.groupBox4);
        this.groupBox6.Controls.Add(this.label4);
        this.groupBox6.Location = new System.Drawing.Point(358, 17);
        this.groupBox6.Name = "groupBox6";
        this.groupBox6.Size = new System.Drawing.Size(317, 342);
        this.groupBox6.TabIndex = 3;
        this.groupBox6.TabStop = false;
        this.groupBox6.Text = "Aktuella inställningar";
        // 
        // groupBox7
        // 
        this.groupBox7.Controls.Add(this.checkBox1);
        this.groupBox7.Controls.Add(this.checkBoxKontrolleraAktivtAvtalsobjekt);
        this.groupBox7.Controls.Add(this.checkBoxMeddelaAvleggskoordinatSaknas);
        this.groupBox7.Controls.Add(this.checkBoxMeddelaStamkoordinatSaknas);
        this.groupBox7.Controls.Add(this.checkBoxKontrolleraVoNummer);
        this.groupBox7.Controls.Add(this.checkBoxKontrolleraDelObjectId);
        this.groupBox7.Controls.Add(this.checkBoxKontrolleraObjectId);
        this.groupBox7.Location = new System.Drawing.Point(8, 94);
        this.groupBox7.Name = "groupBox7";
        this.groupBox7.Size = new System.Drawing.Size(288, 209);
        this.groupBox7.TabIndex = 8;
        this.groupBox7.TabStop = false;
        this.groupBox7.Text = "Kontroller";
        // 
        // checkBox1
        // 
        this.checkBox1.AutoSize = true;
        this.checkBox1.Location = new System.Drawing.Point(12, 186);
        this.checkBox1.Name = "checkBox1";
        this.checkBox1.Size = new System.Drawing.Size(188, 17);
        this.checkBox1.TabIndex = 20;
        this.checkBox1.Text = "ovanstående val gäller ej mom-filer";
        this.checkBox1.UseVisualStyleBackColor = true;
        this.checkBox1.Visible = false;
        // 
        // checkBoxKontrolleraAktivtAvtalsobjekt
        // 
        this.checkBoxKontrolleraAktivtAvtalsobjekt.AutoSize = true;
        this.checkBoxKontrolleraAktivtAvtalsobjekt.Location = new System.Drawing.Point(12, 164);
        this.checkBoxKontrolleraAktivtAvtalsobjekt.Name = "checkBoxKontrolleraAktivtAvtalsobjekt";
        this.checkBoxKontrolleraAktivtAvtalsobjekt.Size = new System.Drawing.Size(205, 17);
        this.checkBoxKontrolleraAktivtAvtalsobjekt.TabIndex = 19;
        this.checkBoxKontrolleraAktivtAvtalsobjekt.Text = "Kontrollera att aktivt avtalsobjekt finns";
        this.checkBoxKontrolleraAktivtAvtalsobjekt.UseVisualStyleBackColor = true;
        this.checkBoxKontrolleraAktivtAvtalsobjekt.Visible = false;
        // 
        // checkBoxMeddelaAvleggskoordinatSaknas
        // 
        this.checkBoxMeddelaAvleggskoordinatSaknas.AutoSize = true;
        this.checkBoxMeddelaAvleggskoordinatSaknas.Location = new System.Drawing.Point(12, 130);
        this.checkBoxMeddelaAvleggskoordinatSaknas.Name = "checkBoxMeddelaAvleggskoordinatSaknas";
        this.checkBoxMeddelaAvleggskoordinatSaknas.Size = new System.Drawing.Size(256, 17);
        this.checkBoxMeddelaAvleggskoordinatSaknas.TabIndex = 18;
        this.checkBoxMeddelaAvleggskoordinatSaknas.Text = "Meddela om koordinat saknas på första avlägget";
        this.checkBoxMeddelaAvleggskoordinatSaknas.UseVisualStyleBackColor = true;
        // 
        // checkBoxMeddelaStamkoordinatSaknas
        // 
        this.checkBoxMeddelaStamkoordinatSaknas.AutoSize = true;
        this.checkBoxMeddelaStamkoordinatSaknas.Location = new System.Drawing.Point(12, 107);
        this.checkBoxMeddelaStamkoordinatSaknas.Name = "checkBoxMeddelaStamkoordinatSaknas";
        this.checkBoxMeddelaStamkoordinatSaknas.Size = new System.Drawing.Size(190, 17);
        this.checkBoxMeddelaStamkoordinatSaknas.TabIndex = 17;
        this.checkBoxMeddelaStamkoordinatSaknas.Text = "Meddela om stamkoordinat saknas";
        this.checkBoxMeddelaStamkoordinatSaknas.UseVisualStyleBackColor = true;
        // 
        // checkBoxKontrolleraVoNummer
        // 
        this.checkBoxKontrolleraVoNummer.AutoSize = true;
        this.checkBoxKontrolleraVoNummer.Location = new System.Drawing.Point(12, 19);
        this.checkBoxKontrolleraVoNummer.Name = "checkBoxKontrolleraVoNummer";
        this.checkBoxKontrolleraVoNummer.Size = new System.Drawing.Size(227, 17);
        this.checkBoxKontrolleraVoNummer.TabIndex = 14;
        this.checkBoxKontrolleraVoNummer.Text = "Kontrollera virkesordernummer för mom-filer";
        this.checkBoxKontrolleraVoNummer.UseVisualStyleBackColor = true;
        // 
        // checkBoxKontrolleraDelObjectId
        // 
        this.checkBoxKontrolleraDelObjectId.AutoSize = true;
        this.checkBoxKontrolleraDelObjectId.Location = new System.Drawing.Point(12, 66);
        this.checkBoxKontrolleraDelObjectId.Name = "checkBoxKontrolleraDelObjectId";
        this.checkBoxKontrolleraDelObjectId.Size = new System.Drawing.Size(159, 17);
        this.checkBoxKontrolleraDelObjectId.TabIndex = 16;
        this.checkBoxKontrolleraDelObjectId.Text = "Kontrollera delobjektidentitet";
        this.checkBoxKontrolleraDelObjectId.UseVisualStyleBackColor = true;
        // 
        // checkBoxKontrolleraObjectId
        // 
        this.checkBoxKontrolleraObjectId.AutoSize = true;
        this.checkBoxKontrolleraObjectId.Location = new System.Drawing.Point(12, 43);
        this.checkBoxKontrolleraObjectId.Name = "checkBoxKontrolleraObjectId";
        this.checkBoxKontrolleraObjectId.Size = new System.Drawing.Size(145, 17);
        this.checkBoxKontrolleraObjectId.TabIndex = 15;
        this.checkBoxKontrolleraObjectId.Text = "Kontrollera objektidentitet";
        this.checkBoxKontrolleraObjectId.UseVisualStyleBackColor = true;
        // 
        // textBoxAntalDagarSomFilerSparasIHistorikfliken
        // 
        this.textBoxAntalDagarSomFilerSparasIHistorikfliken.Location = new System.Drawing.Point(246, 318);
        this.textBoxAntalDagarSomFilerSparasIHistorikfliken.Name = "textBoxAntalDagarSomFilerSparasIHistorikfliken";
        this.textBoxAntalDagarSomFilerSparasIHistorikfliken.Size = new System.Drawing.Size(53, 20);
        this.textBoxAntalDagarSomFilerSparasIHistorikfliken.TabIndex = 20;
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(6, 321);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(239, 13);
        this.label4.TabIndex = 1;
        this.label4.Text = "Antal dagar som filer sparas i mappen Originalfiler:";
        // 
        // button1
        // 
        this.button1.Location = new System.Drawing.Point(12, 372);
        this.button1.Name = "button1";
        this.button1.Size = new System.Drawing.Size(117, 23);
        this.button1.TabIndex = 4;
        this.button1.Text = "Hjälp";
        this.button1.UseVisualStyleBackColor = true;
        this.button1.Click += new System.EventHandler(this.button1_Click);
        // 
        // FormSenderSettings
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
        this.BackColor = System.Drawing.SystemColors.Window;
        this.ClientSize = new System.Drawing.Size(687, 406);
        this.Controls.Add(this.button1);
        this.Controls.Add(this.groupBox6);
        this.Controls.Add(this.buttonCancel);
        this.Controls.Add(this.label7);
        this.Controls.Add(this.buttonOK);
        this.Controls.Add(this.groupBox1);
        this.Controls.Add(this.comboBoxStyrsystemXXX);
        this.Controls.Add(this.comboBoxMaskintillverkareXXX);
        this.Controls.Add(this.groupBox3);
        this.Controls.Add(this.groupBox2);
        this.Controls.Add(this.label10);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FormSenderSettings";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Sender XC - Grundinställningar";
        this.Load += new System.EventHandler(this.formSenderSettingsProt_Load);
        this.groupBox2.ResumeLayout(false);
        this.groupBox2.PerformLayout();
        this.groupBox3.ResumeLayout(false);
        this.groupBox3.PerformLayout();
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.groupBox4.ResumeLayout(false);
        this.groupBox4.PerformLayout();
        this.groupBox6.ResumeLayout(false);
        this.groupBox6.PerformLayout();
        this.groupBox7.ResumeLayout(false);
        this.groupBox7.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private System.Windows.Forms.TextBox textBoxUtforandeAvverkningsforetagHkod;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.TextBox textBoxAnvendarnamn;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.ComboBox comboBoxUppdragsgivare;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.TextBox textBoxMaskinensIdHosUppdr;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.ComboBox comboBoxAggregatB;
    private System.Windows.Forms.ComboBox comboBoxAggregatA;
    private System.Windows.Forms.ComboBox comboBoxStyrsystemXXX;
    private System.Windows.Forms.ComboBox comboBoxMaskintillverkareXXX;
    private System.Windows.Forms.CheckBox checkBoxSkickaAutomatiskt;
    private System.Windows.Forms.CheckBox checkBoxHamtaAutomatiskt;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.GroupBox groupBox4;
    private System.Windows.Forms.GroupBox groupBox6;
    private System.Windows.Forms.TextBox textBoxLosenord;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button buttonVerifiera;
    private System.Windows.Forms.ComboBox comboBoxValtAggregat;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.TextBox textBoxAntalDagarSomFilerSparasIHistorikfliken;
    private System.Windows.Forms.TextBox textBoxUtforandeAvverkningsforetagIntnr;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.TextBox textBoxEpostHosUppdr;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.CheckBox checkBoxKontrolleraVoNummer;
    private System.Windows.Forms.CheckBox checkBoxKontrolleraObjectId;
    private System.Windows.Forms.CheckBox checkBoxKontrolleraDelObjectId;
    private System.Windows.Forms.GroupBox groupBox7;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.CheckBox checkBoxKontrolleraAktivtAvtalsobjekt;
    private System.Windows.Forms.CheckBox checkBoxMeddelaAvleggskoordinatSaknas;
    private System.Windows.Forms.CheckBox checkBoxMeddelaStamkoordinatSaknas;
    private System.Windows.Forms.CheckBox checkBox1;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.TextBox textboxVantaMinuter;
}
