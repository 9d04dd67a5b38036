using System;
using System.Diagnostics;
using System.Windows.Forms;
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Pres
{
    /// <summary>
    /// Implementerar formuläret FormConnection.
    /// </summary>
    public partial class FormConnection : Form
    {
        /// <summary>
        /// Initialiserar nya instanser av formuläret FormConnection.
        /// </summary>
        /// <param name="reason">Meddelandetext, som beskriver orsaken till kommunikationsproblemet.</param>
        public FormConnection(string reason)
        {
            InitializeComponent();
            cause_label_text.Text = reason;
            // The link shows the configured support address, and clicking it uses the same
            // address.
            linkLabelEpost.Text = Globals.senderApplicationSettings.SupportEmail;
        }

        /// <summary>
        /// Utför händelse då användaren klickar på knappen 'OK'.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void linkLabelEpost_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // A mailto target is opened by the shell's default mail handler, with a fixed
                // subject and an empty body.
                using (Process client = new Process())
                {
                    client.StartInfo.FileName = "mailto:" + Globals.senderApplicationSettings.SupportEmail + "?subject=Sender XC&body=";
                    client.Start();
                }
            }
            catch (Exception)
            {
                // Any failure to start the handler is reduced to this message.
                MessageBox.Show("Kan inte starta mailklient");
            }
        }
    }
}
