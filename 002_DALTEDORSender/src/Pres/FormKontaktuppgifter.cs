/*
 * Builds the form's support label from a fixed heading and the support e-mail address in the
 * application settings.
 */
using System.Windows.Forms;
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Pres
{
    /// <summary>
    /// Hjälp › Kontaktuppgifter: the support contact from SenderApplicationSettings.
    /// </summary>
    public partial class FormKontaktuppgifter : Form
    {
        public FormKontaktuppgifter()
        {
            InitializeComponent();
            // The "\r\n\r\n" puts one blank line between the heading and the e-mail line.
            labelSupport.Text = "Support för Sender XC" + "\r\n\r\n" + "E-post: " + Globals.senderApplicationSettings.SupportEmail;
        }
    }
}
