/*
 * ShowMessage remembers the notification type, places the window 10 pixels in from the
 * bottom-right of the primary screen's working area, starts the close timer and shows the window;
 * either the timer or a click closes it. A click then goes through Navigate, which maps the type
 * with TabFor and asks FormSender to open that tab, or, for logon failures, calls its settings
 * menu handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DALTEDOR.Sender.Domain;
using static DALTEDOR.Sender.Domain.Enums;

namespace DALTEDOR.Sender.Pres
{
    /// <summary>
    /// A small notice in the corner of the screen, shown for the time given. A click on it takes
    /// the user to what the notice is about.
    /// </summary>
    public class PopUpNotifier : Form
    {
        private readonly FormSender _formSender;
        private readonly Timer _closeTimer = new Timer();
        /// <summary>
        /// ShowMessage sets this and Navigate reads it; a click before any ShowMessage uses the
        /// enum's default value.
        /// </summary>
        private NotificationType _notificationType;

        public PopUpNotifier(FormSender formSender)
        {
            _formSender = formSender;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(260, 80);
            Text = "Sender XC";

            // The label fills the form, so clicks mostly land on it; the form's own Click is wired
            // as well.
            var labelMessage = new Label { Name = "labelMessage", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Cursor = Cursors.Hand };
            labelMessage.Click += (sender, e) => Navigate();
            Controls.Add(labelMessage);
            Click += (sender, e) => Navigate();
            // Close disposes a form shown with Show, and this timer with it, so each instance
            // shows one message.
            _closeTimer.Tick += (sender, e) => Close();
        }

        public void ShowMessage(string text, NotificationType notificationType, int milliseconds)
        {
            _notificationType = notificationType;
            // The label is found by the Name given in the constructor; renaming either side turns
            // this into a null reference.
            Controls["labelMessage"].Text = text;
            var workingArea = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(workingArea.Right - Width - 10, workingArea.Bottom - Height - 10);
            // A timer interval must be positive, so zero or a negative time becomes 1 millisecond
            // and the notice closes almost at once.
            _closeTimer.Interval = Math.Max(1, milliseconds);
            _closeTimer.Start();
            Show();
        }

        /// <summary>
        /// The tab of TabPageInSender that a notice is about.
        /// </summary>
        private static int TabFor(NotificationType notificationType)
        {
            switch (notificationType)
            {
                case NotificationType.FilesToSend:
                    return TabPageInSender.Skicka;
                case NotificationType.FileReceived:
                    return TabPageInSender.Historik_Hemta;
                case NotificationType.FileNotValid:
                    return TabPageInSender.Atgarda;
                case NotificationType.FileCorrupt:
                case NotificationType.FileTooLargeAutomatic:
                case NotificationType.FileTooLargeManual:
                    return TabPageInSender.InvalidFiles;
                case NotificationType.LogonFailed:
                    return TabPageInSender.Grundinstellningar;
                case NotificationType.Felmeddelande:
                    return TabPageInSender.Felmeddelanden;
                case NotificationType.Feedback:
                    return TabPageInSender.Feedback;
                // Every type not listed above leads to Historik.
                default:
                    return TabPageInSender.Historik;
            }
        }

        private void Navigate()
        {
            Close();
            var tab = TabFor(_notificationType);
            if (tab == TabPageInSender.Grundinstellningar)
            {
                _formSender.grundinstellningarMenuItem_Click(this, EventArgs.Empty);
            }
            else
            {
                _formSender.NavigateToTab(tab);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _closeTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
