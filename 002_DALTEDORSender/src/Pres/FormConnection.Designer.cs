namespace DALTEDOR.Sender.Pres
{
    partial class FormConnection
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConnection));
            this.phone_label = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.email_label = new System.Windows.Forms.Label();
            this.pictureFailed = new System.Windows.Forms.PictureBox();
            this.cause_label = new System.Windows.Forms.Label();
            this.header = new System.Windows.Forms.Label();
            this.info_label = new System.Windows.Forms.Label();
            this.pictureSelnera = new System.Windows.Forms.PictureBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.linkLabelEpost = new System.Windows.Forms.LinkLabel();
            this.cause_label_text = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureFailed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSelnera)).BeginInit();
            this.SuspendLayout();
            // 
            // phone_label
            // 
            this.phone_label.AutoSize = true;
            this.phone_label.Location = new System.Drawing.Point(12, 177);
            this.phone_label.Name = "phone_label";
            this.phone_label.Size = new System.Drawing.Size(189, 13);
            this.phone_label.TabIndex = 2;
            this.phone_label.Text = "Telefon: 000 - 123 45 67";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(239, 206);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // email_label
            // 
            this.email_label.AutoSize = true;
            this.email_label.Location = new System.Drawing.Point(12, 155);
            this.email_label.Name = "email_label";
            this.email_label.Size = new System.Drawing.Size(40, 13);
            this.email_label.TabIndex = 5;
            this.email_label.Text = "E-post:";
            // 
            // pictureFailed
            // 
            this.pictureFailed.Image = global::DALTEDOR.Sender.Properties.Resources.Ej_natkontakt;
            this.pictureFailed.Location = new System.Drawing.Point(255, 11);
            this.pictureFailed.Name = "pictureFailed";
            this.pictureFailed.Size = new System.Drawing.Size(44, 43);
            this.pictureFailed.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureFailed.TabIndex = 6;
            this.pictureFailed.TabStop = false;
            // 
            // cause_label
            // 
            this.cause_label.AutoSize = true;
            this.cause_label.Location = new System.Drawing.Point(13, 76);
            this.cause_label.Name = "cause_label";
            this.cause_label.Size = new System.Drawing.Size(38, 13);
            this.cause_label.TabIndex = 7;
            this.cause_label.Text = "Orsak:";
            // 
            // header
            // 
            this.header.AutoSize = true;
            this.header.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);
            this.header.Location = new System.Drawing.Point(12, 22);
            this.header.Name = "header";
            this.header.Size = new System.Drawing.Size(220, 17);
            this.header.TabIndex = 8;
            this.header.Text = "Kontakta Selneras kundsupport!";
            // 
            // info_label
            // 
            this.info_label.AutoSize = true;
            this.info_label.Location = new System.Drawing.Point(12, 52);
            this.info_label.Name = "info_label";
            this.info_label.Size = new System.Drawing.Size(167, 13);
            this.info_label.TabIndex = 9;
            this.info_label.Text = "Kommunikationsfel med Selnera.";
            // 
            // pictureSelnera
            // 
            this.pictureSelnera.Image = global::DALTEDOR.Sender.Properties.Resources.DALTEDOR_logo1;
            this.pictureSelnera.Location = new System.Drawing.Point(15, 203);
            this.pictureSelnera.Name = "pictureSelnera";
            this.pictureSelnera.Size = new System.Drawing.Size(123, 26);
            this.pictureSelnera.TabIndex = 10;
            this.pictureSelnera.TabStop = false;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(58, 155);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(0, 13);
            this.linkLabel1.TabIndex = 11;
            // 
            // linkLabelEpost
            // 
            this.linkLabelEpost.AutoSize = true;
            this.linkLabelEpost.Location = new System.Drawing.Point(57, 155);
            this.linkLabelEpost.Name = "linkLabelEpost";
            this.linkLabelEpost.Size = new System.Drawing.Size(50, 13);
            this.linkLabelEpost.TabIndex = 12;
            this.linkLabelEpost.TabStop = true;
            this.linkLabelEpost.Text = "Selnera";
            this.linkLabelEpost.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelEpost_LinkClicked);
            // 
            // cause_label_text
            // 
            this.cause_label_text.AutoSize = true;
            this.cause_label_text.Location = new System.Drawing.Point(58, 76);
            this.cause_label_text.Name = "cause_label_text";
            this.cause_label_text.Size = new System.Drawing.Size(33, 13);
            this.cause_label_text.TabIndex = 13;
            this.cause_label_text.Text = "orsak";
            // 
            // FormConnection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(329, 239);
            this.Controls.Add(this.cause_label_text);
            this.Controls.Add(this.linkLabelEpost);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.pictureSelnera);
            this.Controls.Add(this.info_label);
            this.Controls.Add(this.header);
            this.Controls.Add(this.cause_label);
            this.Controls.Add(this.pictureFailed);
            this.Controls.Add(this.email_label);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.phone_label);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormConnection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sender XC Kommunikationsfel";
            ((System.ComponentModel.ISupportInitialize)(this.pictureFailed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSelnera)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label phone_label;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label email_label;
        private System.Windows.Forms.PictureBox pictureFailed;
        private System.Windows.Forms.Label cause_label;
        private System.Windows.Forms.Label header;
        private System.Windows.Forms.Label info_label;
        private System.Windows.Forms.PictureBox pictureSelnera;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.LinkLabel linkLabelEpost;
        private System.Windows.Forms.Label cause_label_text;
    }
}
