namespace DALTEDOR.Sender.Pres
{
    partial class FormEnvironment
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEnvironment));
            this.senderVersionTextLabel = new System.Windows.Forms.Label();
            this.pfTextLabel = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.senderVersionValueLabel = new System.Windows.Forms.Label();
            this.pfValueLabel = new System.Windows.Forms.Label();
            this.configVersionTextLabel = new System.Windows.Forms.Label();
            this.configVersionValueLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // senderVersionTextLabel
            // 
            this.senderVersionTextLabel.AutoSize = true;
            this.senderVersionTextLabel.Location = new System.Drawing.Point(15, 13);
            this.senderVersionTextLabel.Name = "senderVersionTextLabel";
            this.senderVersionTextLabel.Size = new System.Drawing.Size(44, 13);
            this.senderVersionTextLabel.TabIndex = 0;
            this.senderVersionTextLabel.Text = "Sender:";
            // 
            // pfTextLabel
            // 
            this.pfTextLabel.AutoSize = true;
            this.pfTextLabel.Location = new System.Drawing.Point(15, 38);
            this.pfTextLabel.Name = "pfTextLabel";
            this.pfTextLabel.Size = new System.Drawing.Size(23, 13);
            this.pfTextLabel.TabIndex = 1;
            this.pfTextLabel.Text = "PF:";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(254, 97);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::DALTEDOR.Sender.Properties.Resources.DALTEDOR_logo1;
            this.pictureBox1.Location = new System.Drawing.Point(10, 97);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(123, 26);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // senderVersionValueLabel
            // 
            this.senderVersionValueLabel.AutoSize = true;
            this.senderVersionValueLabel.Location = new System.Drawing.Point(99, 13);
            this.senderVersionValueLabel.Name = "senderVersionValueLabel";
            this.senderVersionValueLabel.Size = new System.Drawing.Size(62, 13);
            this.senderVersionValueLabel.TabIndex = 6;
            this.senderVersionValueLabel.Text = "placeholder";
            // 
            // pfValueLabel
            // 
            this.pfValueLabel.AutoSize = true;
            this.pfValueLabel.Location = new System.Drawing.Point(99, 38);
            this.pfValueLabel.Name = "pfValueLabel";
            this.pfValueLabel.Size = new System.Drawing.Size(62, 13);
            this.pfValueLabel.TabIndex = 7;
            this.pfValueLabel.Text = "placeholder";
            // 
            // configVersionTextLabel
            // 
            this.configVersionTextLabel.AutoSize = true;
            this.configVersionTextLabel.Location = new System.Drawing.Point(15, 67);
            this.configVersionTextLabel.Name = "configVersionTextLabel";
            this.configVersionTextLabel.Size = new System.Drawing.Size(40, 13);
            this.configVersionTextLabel.TabIndex = 8;
            this.configVersionTextLabel.Text = "Config:";
            // 
            // configVersionValueLabel
            // 
            this.configVersionValueLabel.AutoSize = true;
            this.configVersionValueLabel.Location = new System.Drawing.Point(99, 67);
            this.configVersionValueLabel.Name = "configVersionValueLabel";
            this.configVersionValueLabel.Size = new System.Drawing.Size(62, 13);
            this.configVersionValueLabel.TabIndex = 9;
            this.configVersionValueLabel.Text = "placeholder";
            // 
            // FormEnvironment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(338, 133);
            this.Controls.Add(this.configVersionValueLabel);
            this.Controls.Add(this.configVersionTextLabel);
            this.Controls.Add(this.pfValueLabel);
            this.Controls.Add(this.senderVersionValueLabel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.pfTextLabel);
            this.Controls.Add(this.senderVersionTextLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEnvironment";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sender XC Konfiguration";
            this.Load += new System.EventHandler(this.FormEnvironment_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label senderVersionTextLabel;
        private System.Windows.Forms.Label pfTextLabel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label senderVersionValueLabel;
        private System.Windows.Forms.Label pfValueLabel;
        private System.Windows.Forms.Label configVersionTextLabel;
        private System.Windows.Forms.Label configVersionValueLabel;
    }
}
