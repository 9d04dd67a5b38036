using System.IO;
using System.Windows.Forms;
using DALTEDOR.Sender.Infra;

namespace DALTEDOR.Sender.Pres
{
    /// <summary>
    /// Loggar › Systemhändelser: the content of SenderXC.log.
    /// </summary>
    public partial class FormSenderLogg : Form
    {
        public FormSenderLogg()
        {
            InitializeComponent();
            textBoxLogg.Text = ReadLog();
        }

        /// <summary>
        /// The log stays open for writing while the program runs, so it is read with shared access.
        /// </summary>
        internal static string ReadLog()
        {
            var path = Path.Combine(Folders.Log, LoggerForSender.LogFileBaseName + ".log");
            if (!File.Exists(path))
            {
                return "";
            }
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
