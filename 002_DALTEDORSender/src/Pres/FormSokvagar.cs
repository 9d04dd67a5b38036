/*
 * Builds a dialog with one row per file pair and lets the user pick, clear and enable a folder for
 * each pair, either for sending or for fetching files. The caller sets riktning and filpardata
 * before the form is shown. On load, RenderSokvagar creates the row controls, and each row's click
 * handlers are bound to that row's index. OK runs validera and then SaveToModel, which writes the
 * choices back into filpardata and builds filparetsSokvegar. It then hands the result to
 * Globals.filparOchSokvegarHandler and saves it. For sending, the file watchers are also reset.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;

using DALTEDOR.Sender.Domain;
using static DALTEDOR.Sender.Domain.Enums;


namespace DALTEDOR.Sender.Pres
{
	/// <summary>
	/// Formuläret hanterar Sökvägar för att skicka andler och sökvägar för att hämta.
	/// Sökvägarna är funktionalitet som används av Sender XC. 
	/// </summary>
	public partial class FormSokvagar : Form
	{
		/// <summary>
		/// Skicka kommer från menyval "Sökvägar för att skicka filer", Hamta kommer från menyval "Sökvägar för att hämta-filer"
		/// </summary>
		public Kommunikationsriktning riktning;
		/// <summary>
		/// Input and output list: one entry per row, read when the rows are built and overwritten
		/// by SaveToModel. Each entry's Sokvegar must hold at least two paths, because
		/// RenderSokvagarRow reads indexes 0 and 1.
		/// </summary>
		public List<Filpardata> filpardata;
		/// <summary>
		/// Result list that SaveToModel creates fresh on every OK, with one entry per filpardata
		/// item in the same order.
		/// </summary>
		public List<FilparetsSokvegar> filparetsSokvegar;
		/// <summary>
		/// The control arrays below are parallel: index i in every array belongs to row i and to
		/// filpardata[i]. All of them are sized in RenderSokvagar.
		/// </summary>
		private CheckBox [] checkboxClassic;
		private CheckBox [] checkbox2010;
		/// <summary>
		/// textbox0 holds the StanForD Classic path (Sokvegar[0]) and textbox1 holds the
		/// StanForD2010 path (Sokvegar[1]).
		/// </summary>
		private TextBox [] textbox0;
		private TextBox [] textbox1;
		private Button [] buttonClassic;
		private Button [] button2010;
		private Button [] buttonDeleteClassic;
		private Button [] buttonDelete2010;
		/// <summary>
		/// Shown instead of the checkboxes when fetching. It sits at the same spot as checkbox2010
		/// and displays the 2010 extension.
		/// </summary>
		private Label[] labelExtensionHamta;




		public FormSokvagar(  )
		{
			InitializeComponent(  );
		}



		#region FormSokvagar_Load()
		/// <summary>
		/// riktning and filpardata must already be set here, because this handler and
		/// RenderSokvagar read them.
		/// </summary>
		private void FormSokvagar_Load( object sender, EventArgs e )
		{
			if ( riktning == Kommunikationsriktning.Skicka )
			{
				this.Text = "Sender XC - Sökvägar för att skicka filer";
				groupBoxFilpar.Text = "StanForD StanForD2010";
			}

			else
			{
				this.Text = "Sender XC - Sökvägar för att hämta filer";
				// When fetching, the group box has no caption, since the standard checkboxes are
				// hidden in that mode.
				groupBoxFilpar.Text = "";
			}


			RenderSokvagar();
		}
		#endregion



		/// <summary>
		/// Allocates every control array with length filpardata.Count, creates one control of each
		/// kind per row, and then lays out and wires each row. An empty filpardata gives empty
		/// arrays and no rows.
		/// </summary>
		private void RenderSokvagar()
		{
			int i;
			int totalNoOfFileTypesToShow = filpardata.Count;


			checkboxClassic = new CheckBox[totalNoOfFileTypesToShow];
			checkbox2010 = new CheckBox[totalNoOfFileTypesToShow];
			labelExtensionHamta = new Label[totalNoOfFileTypesToShow];
			textbox0 = new TextBox[totalNoOfFileTypesToShow];
			textbox1 = new TextBox[totalNoOfFileTypesToShow];
			buttonClassic = new Button[totalNoOfFileTypesToShow];
			button2010 = new Button[totalNoOfFileTypesToShow];
			buttonDeleteClassic = new Button[totalNoOfFileTypesToShow];
			buttonDelete2010 = new Button[totalNoOfFileTypesToShow];


			for ( i = 0; i <= totalNoOfFileTypesToShow - 1; i++ )
			{
				checkboxClassic[i] = new System.Windows.Forms.CheckBox();
				checkbox2010[i] = new System.Windows.Forms.CheckBox();
				labelExtensionHamta[i] = new System.Windows.Forms.Label();
				textbox0[i] = new System.Windows.Forms.TextBox();
				textbox1[i] = new System.Windows.Forms.TextBox();
				buttonClassic[i] = new System.Windows.Forms.Button();
				button2010[i] = new System.Windows.Forms.Button();
				buttonDeleteClassic[i] = new System.Windows.Forms.Button();
				buttonDelete2010[i] = new System.Windows.Forms.Button();

			}


			// All controls exist before any row is rendered, so RenderSokvagarRow only indexes
			// into arrays that are already filled.
			for ( i = 0; i < totalNoOfFileTypesToShow; i++ )
			{
				RenderSokvagarRow( groupBoxFilpar, i );
			}
		}




		#region RenderSokvagarRow()
		/// <summary>
		/// Sets size, position, text, checked state, name, handlers and visibility for row
		/// pairindex, then adds the row's controls to gp. Visibility depends on riktning and on
		/// whether the row is the last one in filpardata.
		/// </summary>
		private void RenderSokvagarRow( GroupBox gp, int pairindex )
		{

			try
			{
				// The path boxes are read-only to the user. A path changes only through the "..."
				// folder dialog or the "Töm" button.
				textbox0[pairindex].Enabled = false;
				textbox1[pairindex].Enabled = false;

				// Size
				checkboxClassic[pairindex].AutoSize = true;
				checkbox2010[pairindex].AutoSize = true;
				labelExtensionHamta[pairindex].Size = new System.Drawing.Size( 40, 17 );
				textbox0[pairindex].Size = new System.Drawing.Size( 200, 17 );
				textbox1[pairindex].Size = new System.Drawing.Size( 200, 17 );
				buttonClassic[pairindex].Size = new System.Drawing.Size( 35, 20 );
				button2010[pairindex].Size = new System.Drawing.Size( 35, 20 );
				buttonDeleteClassic[pairindex].Size = new System.Drawing.Size( 45, 20 );
				buttonDelete2010[pairindex].Size = new System.Drawing.Size( 45, 20 );

				// Position
				checkboxClassic[pairindex].Location = new System.Drawing.Point( 10, 20 + ( pairindex * 28 ) );
				// Every control in a row shares y = 20 + pairindex * 28. For example, row 0 sits
				// at y = 20 and row 3 at y = 104.
				checkbox2010[pairindex].Location = new System.Drawing.Point( 60, 20 + ( pairindex * 28 ) );
				labelExtensionHamta[pairindex].Location = checkbox2010[pairindex].Location;
				textbox0[pairindex].Location = new System.Drawing.Point( 120, 20 + ( pairindex * 28 ) );
				buttonClassic[pairindex].Location = new System.Drawing.Point( 330, 20 + ( pairindex * 28 ) );
				buttonDeleteClassic[pairindex].Location = new System.Drawing.Point( 370, 20 + ( pairindex * 28 ) );
				textbox1[pairindex].Location = new System.Drawing.Point( 440, 20 + ( pairindex * 28 ) );
				button2010[pairindex].Location = new System.Drawing.Point( 650, 20 + ( pairindex * 28 ) );
				buttonDelete2010[pairindex].Location = new System.Drawing.Point( 690, 20 + ( pairindex * 28 ) );

				// Knapptext
				buttonClassic[pairindex].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				button2010[pairindex].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				buttonDeleteClassic[pairindex].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				buttonDelete2010[pairindex].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;


				// Even rows get white path boxes and odd rows light gray, so row 0 is white and
				// row 1 is gray.
				if ( ( ( pairindex % 2 ) == 0 ) )		// Växlande bakgrundsfärg
				{
					textbox0[pairindex].BackColor = System.Drawing.Color.White;
					textbox1[pairindex].BackColor = System.Drawing.Color.White;
				}

				else
				{
					textbox0[pairindex].BackColor = System.Drawing.Color.FromArgb( 246, 246, 246 );		// Vitaktig färg
					textbox1[pairindex].BackColor = System.Drawing.Color.FromArgb( 246, 246, 246 );		// Vitaktig färg
				}


				// Texter för extensions i checkboxar
				checkboxClassic[pairindex].Text = filpardata[pairindex].ExtensionStanfordClassic;
				checkbox2010[pairindex].Text = filpardata[pairindex].ExtensionStanford2010;
				labelExtensionHamta[pairindex].Text = filpardata[pairindex].ExtensionStanford2010;
				labelExtensionHamta[pairindex].TextAlign = System.Drawing.ContentAlignment.MiddleRight;

				// Loads the saved Classic and 2010 paths into the two boxes of the row.
				textbox0[pairindex].Text = filpardata[pairindex].Sokvegar[0];
				textbox1[pairindex].Text = filpardata[pairindex].Sokvegar[1];
				buttonClassic[pairindex].Text = "...";
				button2010[pairindex].Text = "...";
				buttonDeleteClassic[pairindex].Text = "Töm";
				buttonDelete2010[pairindex].Text = "Töm";


				// At most one checkbox starts checked, because ValdStandard holds a single value.
				// Any other value, such as Ingen, leaves both boxes unchecked.
				if ( filpardata[pairindex].ValdStandard == Standards.StanForDClassic )
				{
					checkboxClassic[pairindex].Checked = true;
				}

				else
				{
					checkboxClassic[pairindex].Checked = false;
				}


				if ( filpardata[pairindex].ValdStandard == Standards.StanForD2010 )
				{
					checkbox2010[pairindex].Checked = true;
				}

				else
				{
					checkbox2010[pairindex].Checked = false;
				}


				// Namn
				checkboxClassic[pairindex].Name = "Checkbox" + pairindex + "0";
				checkbox2010[pairindex].Name = "Checkbox" + pairindex + "1";
				labelExtensionHamta[pairindex].Name = "labelExtensionHamta" + pairindex + "0";
				buttonClassic[pairindex].Name = "Button" + pairindex + "0";
				button2010[pairindex].Name = "Button" + pairindex + "1";
				buttonDeleteClassic[pairindex].Name = "ButtonDelete" + pairindex + "0";
				buttonDelete2010[pairindex].Name = "ButtonDelete" + pairindex + "1";
				textbox0[pairindex].Name = "Textbox" + pairindex + "0";
				textbox1[pairindex].Name = "Textbox" + pairindex + "1";


				// Knapphantering
				buttonClassic[pairindex].Click += new System.EventHandler( ( sender, e ) => DynamicButtonClickEventHandler( sender, e, Standards.StanForDClassic, pairindex ) );

				// Each lambda captures the pairindex of this call, so a click always acts on the
				// row it was built for, with the standard fixed per control.
				button2010[pairindex].Click += new System.EventHandler( ( sender, e ) => DynamicButtonClickEventHandler( sender, e, Standards.StanForD2010, pairindex ) );

				buttonDeleteClassic[pairindex].Click += new System.EventHandler( ( sender, e ) => DynamicDeleteButtonClickEventHandler( sender, e, Standards.StanForDClassic, pairindex ) );

				buttonDelete2010[pairindex].Click += new System.EventHandler( ( sender, e ) => DynamicDeleteButtonClickEventHandler( sender, e, Standards.StanForD2010, pairindex ) );

				// Checkboxhantering
				checkboxClassic[pairindex].Click += new System.EventHandler( ( sender, e ) => DynamicCheckboxClickEventHandler( sender, e, Standards.StanForDClassic, pairindex ) );

				checkbox2010[pairindex].Click += new System.EventHandler( ( sender, e ) => DynamicCheckboxClickEventHandler( sender, e, Standards.StanForD2010, pairindex ) );


				// Lägg till grupp
				gp.Controls.Add( checkboxClassic[pairindex] );
				gp.Controls.Add( checkbox2010[pairindex] );
				gp.Controls.Add( labelExtensionHamta[pairindex] );
				gp.Controls.Add( textbox0[pairindex] );
				gp.Controls.Add( textbox1[pairindex] );
				gp.Controls.Add( buttonClassic[pairindex] );
				gp.Controls.Add( button2010[pairindex] );
				gp.Controls.Add( buttonDeleteClassic[pairindex] );
				gp.Controls.Add( buttonDelete2010[pairindex] );


				// Checkbox sektion
				if ( filpardata[pairindex].ExtensionStanfordClassic.Trim() == "" )
				{
					checkboxClassic[pairindex].Visible = false;
				}

				else
				{
					checkboxClassic[pairindex].Visible = true;
				}


				// A checkbox whose extension is blank or whitespace is hidden, so that standard
				// cannot be chosen for the pair. A hidden checkbox still keeps its Checked value
				// from the model.
				if ( filpardata[pairindex].ExtensionStanford2010.Trim() == "" )
				{
					checkbox2010[pairindex].Visible = false;
				}

				else
				{
					checkbox2010[pairindex].Visible = true;
				}


				// Visible eller inte ?
				bool visaChecker = true;

				// When fetching, the whole 2010 column is hidden: its path box, its "..." button
				// and its "Töm" button. Only the Classic path is used.
				if ( riktning == Kommunikationsriktning.Hamta )
				{
					visaChecker = false;
				}

				button2010[pairindex].Visible = visaChecker;
				button2010[pairindex].Visible = visaChecker;
				textbox1[pairindex].Visible = visaChecker;
				buttonDelete2010[pairindex].Visible = visaChecker;


				// Inaktivera checkboxar och göra ostade för "Hämta-dialogen", då det alltid endast är en sökväg som ska väljas
				if ( riktning == Kommunikationsriktning.Hamta )
				{
					// Fetch mode forces the 2010 box off, so SaveToModel can only record Classic
					// or Ingen for fetching.
					checkbox2010[pairindex].Enabled = false;
					checkbox2010[pairindex].Checked = false;
				}


				// För sökvägen för KAP-datan har bara en sökväg ska kunna fyllas i, den för STANFORD_FILTYP Classic
				if ( ( pairindex == ( filpardata.Count - 1 ) ) )
				{
					// For the last filpardata entry in fetch mode, the Classic buttons are hidden
					// too. That row's path can then no longer be changed in this dialog.
					if ( riktning == Kommunikationsriktning.Hamta )
					{
						buttonClassic[pairindex].Visible = false;
						buttonDeleteClassic[pairindex].Visible = false;
					}

					else
					{
						buttonClassic[pairindex].Visible = true;
						buttonDeleteClassic[pairindex].Visible = true;
					}
				}


				// Visning för Hämta
				if ( riktning == Kommunikationsriktning.Hamta )
				{
					// This overrides the extension-based checkbox visibility set earlier. When
					// fetching, only the label shows, but the Classic checkbox's hidden Checked
					// state still counts in validera and SaveToModel.
					labelExtensionHamta[pairindex].Visible = true;
					checkboxClassic[pairindex].Visible = false;
					checkbox2010[pairindex].Visible = false;
				}

				else
				{
					labelExtensionHamta[pairindex].Visible = false;
				}
			}

			catch ( Exception ex )
			{
				throw ex;
			}

		}
		#endregion RenderSokvagarRow()









		#region Event Handlers - Knapphantering för sökvägar


		#region DynamicButtonClickEventHandler()
		/// <summary>
		/// Target of the "..." buttons. It forwards the row's standard and index that the lambda
		/// captured.
		/// </summary>
		private void DynamicButtonClickEventHandler( object sender, EventArgs e, Standards standard, int pairindex )
		{
			HandleDynamicButton( standard, pairindex );
		}
		#endregion



		#region HandleDynamicButton()
		/// <summary>
		/// Opens the folder dialog and writes the checked path into the Classic or 2010 box of the
		/// row. A cancelled or rejected choice clears that box.
		/// </summary>
		private void HandleDynamicButton( Standards standard, int pairindex )
		{
			if ( standard == Standards.StanForDClassic )
			{
				string path = Utilities.OpenFolderSelectionDialog();

				textbox0[pairindex].Text = validatedSokveg( path );	// Sökvägen FÅR bara vara av formatet C:\temp... (Ingen Unc)
			}

			else if ( standard == Standards.StanForD2010 )
			{
				string path = Utilities.OpenFolderSelectionDialog();

				textbox1[pairindex].Text = validatedSokveg( path );	// Sökvägen FÅR bara vara av formatet C:\temp... (Ingen Unc)
			}
		}



		/// <summary>
		/// Returns the original path when Validators.ValidateSokveg gives back a non-empty string.
		/// An empty result makes it show an error and return "". A null or empty input returns ""
		/// with no message.
		/// </summary>
		private string validatedSokveg( string path )
		{
			// Sökvägen FÅR bara vara av formatet C:\temp... (Ingen Unc)
			if ( ( !string.IsNullOrEmpty( path ) ) )
			{
				string pathValidated = Validators.ValidateSokveg( path );

				if ( pathValidated != "" )
				{
					return path;
				}

				else
				{
					MessageBox.Show( "Ogiltig sökväg. Välj en annan.", "Sender XC" );

					// Returning "" clears the box, so the old path is lost after a rejected
					// choice.
					return "";
				}
			}

			else
			{
				return "";
			}
		}
		#endregion HandleDynamicButton()




		#region DynamicDeleteButtonClickEventHandler()
		private void DynamicDeleteButtonClickEventHandler( object sender, EventArgs e, Standards standard, int pairindex )
		{
			HandleDynamicDeleteButton( standard, pairindex );
		}
		#endregion



		#region HandleDynamicDeleteButton()
		/// <summary>
		/// Clears only the path box for the given standard. The model is not changed until
		/// SaveToModel runs on OK.
		/// </summary>
		private void HandleDynamicDeleteButton( Standards standard, int pairindex )
		{
			if ( standard == Standards.StanForDClassic )
			{
				textbox0[pairindex].Text = "";
			}

			else if ( standard == Standards.StanForD2010 )
			{
				textbox1[pairindex].Text = "";
			}
		}
		#endregion

		#endregion






		#region Event Handlers - Checkars hantering
		private void DynamicCheckboxClickEventHandler( object sender, EventArgs e, Standards standard, int pairindex )
		{
			HandleDynamicCheckboxPair( standard, pairindex );
		}



		#region HandleDynamicCheckboxPair()
		/// <summary>
		/// Makes the two checkboxes of a row act as an exclusive pair. Checking one unchecks the
		/// other, while unchecking one leaves the other alone, so both may end up unchecked.
		/// </summary>
		private void HandleDynamicCheckboxPair( Standards standard, int pairindex )
		{
			if ( standard == Standards.StanForDClassic )
			{
				if ( checkboxClassic[pairindex].Checked == true )
				{
					checkbox2010[pairindex].Checked = false;
				}
			}

			else if ( standard == Standards.StanForD2010 )
			{
				if ( checkbox2010[pairindex].Checked == true )
				{
					checkboxClassic[pairindex].Checked = false;
				}
			}
		}
		#endregion

		#endregion





		#region validera()

		/// <summary>
		/// Rows with neither checkbox checked are skipped. A checked row passes if either path box
		/// has text. The first failing row stops the check with a message, and nothing is saved.
		/// </summary>
		private bool validera()
		{
			string st;

			for ( int i = 0; i < filpardata.Count; i++ )
			{
				if ( checkboxClassic[i].Checked || checkbox2010[i].Checked )
				{
					// Either path is enough, whichever standard is checked. For example, Classic
					// checked with only the 2010 path filled still passes.
					if ( ( ( textbox0[i].Text.Trim().Length == 0 ) && ( textbox1[i].Text.Trim().Length == 0 ) ) )
					{
						st = filpardata[i].Namn;

						// Sätt in ett snedstreck innan filändelsen
						if ( st.Length > 3 )
						{
							// For display, a slash goes after the third character of the pair's
							// name, so "ABCDEF" appears as "ABC/DEF". Names of three characters or
							// fewer are shown unchanged.
							st = st.Insert( 3, "/" );
						}

						MessageBox.Show( "Sökväg saknas till filtyp: " + st, "Sender XC", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1 ); ;

						return false;
					}

				}
			}


			return true;
		}


		#endregion validera()



		#region SaveToModel()
		/// <summary>
		/// Copies the form state into filpardata[i] and into a new FilparetsSokvegar entry per row,
		/// in row order. Cancel never calls this, so closing without OK leaves filpardata as it
		/// was.
		/// </summary>
		private void SaveToModel()
		{
			filparetsSokvegar = new List<FilparetsSokvegar>();
			filparetsSokvegar.Clear();

			for ( int i = 0; i < filpardata.Count; i++ )
			{
				// Classic takes priority if both boxes are checked. No box checked maps to
				// Standards.Ingen.
				if ( checkboxClassic[i].Checked )
				{
					filpardata[i].ValdStandard = Standards.StanForDClassic;					// Spara config
				}

				else if ( checkbox2010[i].Checked )
				{
					filpardata[i].ValdStandard = Standards.StanForD2010;					// Spara config
				}

				else
				{
					filpardata[i].ValdStandard = Standards.Ingen;							// Spara config
				}


				// Replaces the list with the two box texts in a fixed order: index 0 is Classic
				// and index 1 is 2010. Empty boxes are saved as "".
				filpardata[i].Sokvegar = new List<string>();
				filpardata[i].Sokvegar.Add( textbox0[i].Text );	// Spara config
				filpardata[i].Sokvegar.Add( textbox1[i].Text );	// Spara config

				FilparetsSokvegar filparetsSokvegarClone = new FilparetsSokvegar();
				filparetsSokvegarClone.FilparetsNamn = filpardata[i].Namn;
				filparetsSokvegarClone.ValdStandard = filpardata[i].ValdStandard;
				// This entry and filpardata[i] refer to the same List object.
				filparetsSokvegarClone.Sokvegar = filpardata[i].Sokvegar;

				filparetsSokvegar.Add( filparetsSokvegarClone );

			}
		}
		#endregion





		/// <summary>
		/// Closes the form without validating or writing anything back.
		/// </summary>
		private void buttonCancel_Click( object sender, EventArgs e )
		{
			this.Close();
		}


		/// <summary>
		/// Nothing is saved unless validera passes. If it fails, the form stays open so the user
		/// can fix the missing path.
		/// </summary>
		private void buttonOK_Click( object sender, EventArgs e )
		{
			if ( validera() == true )
			{
				SaveToModel();

				// For sending, the order matters: store the paths, persist them, move the files
				// already being watched, and only then rebuild the watchers for the new paths.
				if ( riktning == Kommunikationsriktning.Skicka )
				{
					Globals.filparOchSokvegarHandler.filparensSokvegarSkicka = filparetsSokvegar;

					// Spara alla sökvägar som ska skickas
					Globals.filparOchSokvegarHandler.SaveSokvegarSkicka();


					Globals.stanfordFiltypFileWatcherManager.FlyttaAllaBevakadeFiler();	// Måste flytta alla automatiskt upptäckta filer pga att sökvägarna ändrats.
																						// Om filerna flyttas får klienten ibland en falsk error, men filen skickas ändå
																						// iväg, endast popup blir lite fel (mindre allvarligt)

					Globals.stanfordFiltypFileWatcherManager.SetUpFilewatchersForBevakadeFiltyper();	// Sätt upp FileWatchers som fångar upp vad som ska skickas med Automatiska klienten
				}

				else
				{
					// For fetching, the paths are only stored and persisted. No watchers are
					// touched.
					Globals.filparOchSokvegarHandler.filparensSokvegarHamta = filparetsSokvegar;

					// Spara alla sökvägar som ska hämtas
					Globals.filparOchSokvegarHandler.SaveSokvegarHamta();
				}

				Close();
			}
		}


		#region buttonHelp_Click()
		private void buttonHelp_Click( object sender, EventArgs e )
		{
			try
			{
				// Opens the help PDF by a relative file name. Any exception, for example a missing
				// file or no associated viewer, ends in the error message below.
				Process.Start("senderxc.pdf");
			}

			catch ( Exception )
			{
				MessageBox.Show( "Misslyckades med att starta hjälp", "Sender XC", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1 );
			}
		}
		#endregion




	}
}
