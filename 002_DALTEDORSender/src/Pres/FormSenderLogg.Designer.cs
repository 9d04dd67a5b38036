namespace DALTEDOR.Sender.Pres
{
    partial class FormSenderLogg
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBoxLogg = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBoxLogg
            // 
            this.textBoxLogg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxLogg.Multiline = true;
            this.textBoxLogg.Name = "textBoxLogg";
            this.textBoxLogg.ReadOnly = true;
            this.textBoxLogg.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxLogg.WordWrap = false;
            // 
            // FormSenderLogg
            // 
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Controls.Add(this.textBoxLogg);
            this.Name = "FormSenderLogg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sender XC - Systemhändelser";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox textBoxLogg;
    }
}
