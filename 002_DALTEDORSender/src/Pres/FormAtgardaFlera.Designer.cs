namespace DALTEDOR.Sender.Pres
{
    partial class FormAtgardaFlera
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
            this.panelAtgardaFlera = new System.Windows.Forms.Panel();
            this.buttonAvbryt = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.dgvAtgardaFlera = new System.Windows.Forms.DataGridView();
            this.viol3InfoText = new System.Windows.Forms.Label();
            this.panelAtgardaFlera.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAtgardaFlera)).BeginInit();
            this.SuspendLayout();
            // 
            // panelAtgardaFlera
            // 
            this.panelAtgardaFlera.AutoScroll = true;
            this.panelAtgardaFlera.Controls.Add(this.buttonAvbryt);
            this.panelAtgardaFlera.Controls.Add(this.buttonOK);
            this.panelAtgardaFlera.Controls.Add(this.dgvAtgardaFlera);
            this.panelAtgardaFlera.Location = new System.Drawing.Point(13, 20);
            this.panelAtgardaFlera.Name = "panelAtgardaFlera";
            this.panelAtgardaFlera.Size = new System.Drawing.Size(624, 183);
            this.panelAtgardaFlera.TabIndex = 0;
            // 
            // buttonAvbryt
            // 
            this.buttonAvbryt.Location = new System.Drawing.Point(490, 146);
            this.buttonAvbryt.Name = "buttonAvbryt";
            this.buttonAvbryt.Size = new System.Drawing.Size(116, 23);
            this.buttonAvbryt.TabIndex = 6;
            this.buttonAvbryt.Text = "Avbryt";
            this.buttonAvbryt.UseVisualStyleBackColor = true;
            this.buttonAvbryt.Click += new System.EventHandler(this.buttonAvbryt_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(14, 143);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(115, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // dgvAtgardaFlera
            // 
            this.dgvAtgardaFlera.AllowUserToAddRows = false;
            this.dgvAtgardaFlera.AllowUserToDeleteRows = false;
            this.dgvAtgardaFlera.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAtgardaFlera.Location = new System.Drawing.Point(14, 16);
            this.dgvAtgardaFlera.Name = "dgvAtgardaFlera";
            this.dgvAtgardaFlera.Size = new System.Drawing.Size(592, 109);
            this.dgvAtgardaFlera.TabIndex = 0;
            this.dgvAtgardaFlera.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAtgardaFlera_CellClick);
            // 
            // viol3InfoText
            // 
            this.viol3InfoText.AutoSize = true;
            this.viol3InfoText.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.viol3InfoText.ForeColor = System.Drawing.Color.Red;
            this.viol3InfoText.Location = new System.Drawing.Point(24, 9);
            this.viol3InfoText.Name = "viol3InfoText";
            this.viol3InfoText.Size = new System.Drawing.Size(0, 20);
            this.viol3InfoText.TabIndex = 1;
            this.viol3InfoText.Visible = false;
            // 
            // FormAtgardaFlera
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(654, 204);
            this.Controls.Add(this.viol3InfoText);
            this.Controls.Add(this.panelAtgardaFlera);
            this.Name = "FormAtgardaFlera";
            this.Text = "Åtgärda";
            this.Load += new System.EventHandler(this.FormAtgarda2_Load);
            this.panelAtgardaFlera.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAtgardaFlera)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panelAtgardaFlera;
        private System.Windows.Forms.DataGridView dgvAtgardaFlera;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonAvbryt;
        private System.Windows.Forms.Label viol3InfoText;
    }
}
