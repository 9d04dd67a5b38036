using System;
using System.Linq;
using System.Windows.Forms;
using DALTEDOR.Sender.Infra;

namespace DALTEDOR.Sender.Pres
{
    /// <summary>
    /// Implementerar formuläret FormEnvironment.
    /// </summary>
    public partial class FormEnvironment : Form
    {
        /// <summary>
        /// Initialiserar nya instanser av formuläret FormEnvironment.
        /// </summary>
        public FormEnvironment()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Utför händelse vid laddning av formuläret FormEnvironment.
        /// </summary>
        private void FormEnvironment_Load(object sender, EventArgs e)
        {
            LoadForm();
        }

        /// <summary>
        /// Laddar aktuellt formulär med rätt information från olika tjänster.
        /// </summary>
        public void LoadForm()
        {
            // Labels are looked up by their designer names, searching child controls too. First()
            // throws if a label is renamed.
            var senderversion = Controls.Find("senderVersionValueLabel", true).First();
            var cimversion = Controls.Find("pfValueLabel", true).First();
            var configversion = Controls.Find("configVersionValueLabel", true).First();

            // Overwrites the "placeholder" texts set by the designer. LoadForm is public, so
            // callers can run it again to refresh the values.
            FormHelper.SetControlPropertyThreadSafe(senderversion, "Text", VersionHelper.GetSenderBinaryVersion());
            FormHelper.SetControlPropertyThreadSafe(configversion, "Text", VersionHelper.GetCurrentConfigVersion());
            FormHelper.SetControlPropertyThreadSafe(cimversion, "Text", EnvironmentHelper.PF);
        }

        /// <summary>
        /// Utför händelse då användaren klickar på knappen 'OK'.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
