namespace DALTEDOR.Sender.Pres
{
    partial class FormKontaktuppgifter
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
            this.labelSupport = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelSupport
            // 
            this.labelSupport.AutoSize = true;
            this.labelSupport.Location = new System.Drawing.Point(15, 15);
            this.labelSupport.Name = "labelSupport";
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(270, 75);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Text = "OK";
            // 
            // FormKontaktuppgifter
            // 
            this.AcceptButton = this.buttonOk;
            this.ClientSize = new System.Drawing.Size(360, 110);
            this.Controls.Add(this.labelSupport);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormKontaktuppgifter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sender XC - Kontaktuppgifter";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelSupport;
        private System.Windows.Forms.Button buttonOk;
    }
}
