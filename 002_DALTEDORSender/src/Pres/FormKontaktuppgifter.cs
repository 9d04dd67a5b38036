using System.Drawing;
using System.Windows.Forms;
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Pres
{
    /// <summary>
    /// Hjälp › Kontaktuppgifter: the support contact from SenderApplicationSettings.
    /// </summary>
    public class FormKontaktuppgifter : Form
    {
        public FormKontaktuppgifter()
        {
            Text = "Sender XC - Kontaktuppgifter";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(360, 110);

            var labelSupport = new Label
            {
                Name = "labelSupport",
                AutoSize = true,
                Location = new Point(15, 15),
                Text = "Support för Sender XC" + "\r\n\r\n" + "E-post: " + Globals.senderApplicationSettings.SupportEmail
            };
            var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(270, 75) };
            Controls.Add(labelSupport);
            Controls.Add(buttonOk);
            AcceptButton = buttonOk;
        }
    }
}
