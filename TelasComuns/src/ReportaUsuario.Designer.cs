namespace TelasComuns
{
    partial class ReportaUsuario
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblMensagem;
        private System.Windows.Forms.PictureBox pbImage;
        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel panelMensagem;
        private System.Windows.Forms.PictureBox pbGif;
        private System.Windows.Forms.Label lblVersao;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required by the Windows Form Designer.
        /// Do not edit using the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportaUsuario));
            this.label4 = new System.Windows.Forms.Label();
            this.lblMensagem = new System.Windows.Forms.Label();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.lblTitulo = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelMensagem = new System.Windows.Forms.Panel();
            this.lblVersao = new System.Windows.Forms.Label();
            this.pbGif = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.panelMensagem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbGif)).BeginInit();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(49)))), ((int)(((byte)(59)))));
            this.label4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label4.Location = new System.Drawing.Point(0, 228);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(504, 85);
            this.label4.TabIndex = 16;
            // 
            // lblMensagem
            // 
            this.lblMensagem.AutoSize = true;
            this.lblMensagem.BackColor = System.Drawing.Color.Transparent;
            this.lblMensagem.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMensagem.ForeColor = System.Drawing.Color.White;
            this.lblMensagem.Location = new System.Drawing.Point(12, 20);
            this.lblMensagem.MaximumSize = new System.Drawing.Size(800, 600);
            this.lblMensagem.Name = "lblMensagem";
            this.lblMensagem.Size = new System.Drawing.Size(88, 20);
            this.lblMensagem.TabIndex = 19;
            this.lblMensagem.Text = "mensagem";
            // 
            // pbImage
            // 
            this.pbImage.Location = new System.Drawing.Point(30, 22);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(96, 96);
            this.pbImage.TabIndex = 20;
            this.pbImage.TabStop = false;
            // 
            // lblTitulo
            // 
            this.lblTitulo.AutoSize = true;
            this.lblTitulo.BackColor = System.Drawing.Color.Transparent;
            this.lblTitulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = System.Drawing.Color.White;
            this.lblTitulo.Location = new System.Drawing.Point(139, 12);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(124, 55);
            this.lblTitulo.TabIndex = 21;
            this.lblTitulo.Text = "titulo";
            this.lblTitulo.Click += new System.EventHandler(this.lblTitulo_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Help-Support-icon96.png");
            this.imageList1.Images.SetKeyName(1, "warning-icon96.png");
            this.imageList1.Images.SetKeyName(2, "delete-icon96.png");
            this.imageList1.Images.SetKeyName(3, "Actions-dialog-ok-apply-icon.png");
            // 
            // panelMensagem
            // 
            this.panelMensagem.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMensagem.AutoScroll = true;
            this.panelMensagem.Controls.Add(this.lblVersao);
            this.panelMensagem.Controls.Add(this.lblMensagem);
            this.panelMensagem.Location = new System.Drawing.Point(132, 78);
            this.panelMensagem.Name = "panelMensagem";
            this.panelMensagem.Size = new System.Drawing.Size(360, 138);
            this.panelMensagem.TabIndex = 22;
            // 
            // lblVersao
            // 
            this.lblVersao.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblVersao.AutoSize = true;
            this.lblVersao.BackColor = System.Drawing.Color.Transparent;
            this.lblVersao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersao.ForeColor = System.Drawing.Color.White;
            this.lblVersao.Location = new System.Drawing.Point(14, 112);
            this.lblVersao.Name = "lblVersao";
            this.lblVersao.Size = new System.Drawing.Size(49, 16);
            this.lblVersao.TabIndex = 20;
            this.lblVersao.Text = "versao";
            // 
            // pbGif
            // 
            this.pbGif.Image = ((System.Drawing.Image)(resources.GetObject("pbGif.Image")));
            this.pbGif.Location = new System.Drawing.Point(49, 39);
            this.pbGif.Name = "pbGif";
            this.pbGif.Size = new System.Drawing.Size(58, 61);
            this.pbGif.TabIndex = 23;
            this.pbGif.TabStop = false;
            // 
            // ReportaUsuario
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(36)))), ((int)(((byte)(44)))));
            this.ClientSize = new System.Drawing.Size(504, 313);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.pbGif);
            this.Controls.Add(this.panelMensagem);
            this.Controls.Add(this.pbImage);
            this.Controls.Add(this.label4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimumSize = new System.Drawing.Size(504, 313);
            this.Name = "ReportaUsuario";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmReportaUsuario";
            this.Shown += new System.EventHandler(this.ReportaUsuario_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.panelMensagem.ResumeLayout(false);
            this.panelMensagem.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbGif)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
