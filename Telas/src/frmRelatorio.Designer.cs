namespace Telas
{
    partial class frmRelatorio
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRelatorio));
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.dadosRelatBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lblDataFinal = new System.Windows.Forms.Label();
            this.dtFinal = new System.Windows.Forms.DateTimePicker();
            this.btnBuscar = new System.Windows.Forms.Button();
            this.lblDataInicial = new System.Windows.Forms.Label();
            this.dtInicial = new System.Windows.Forms.DateTimePicker();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.btnSair = new CustomControls.ButtonPDV();
            this.btnImprimirEmail = new CustomControls.ButtonPDV();
            this.btnEmail = new CustomControls.ButtonPDV();
            this.btnImprimir = new CustomControls.ButtonPDV();
            this.btnCupomControle = new CustomControls.ButtonPDV();
            ((System.ComponentModel.ISupportInitialize)(this.dadosRelatBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dadosRelatBindingSource
            // 
            this.dadosRelatBindingSource.DataSource = typeof(BLL.dadosRelat);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lblDataFinal);
            this.splitContainer1.Panel1.Controls.Add(this.dtFinal);
            this.splitContainer1.Panel1.Controls.Add(this.btnBuscar);
            this.splitContainer1.Panel1.Controls.Add(this.lblDataInicial);
            this.splitContainer1.Panel1.Controls.Add(this.dtInicial);
            this.splitContainer1.Panel1MinSize = 0;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(802, 682);
            this.splitContainer1.SplitterDistance = 68;
            this.splitContainer1.SplitterWidth = 8;
            this.splitContainer1.TabIndex = 0;
            this.splitContainer1.TabStop = false;
            // 
            // lblDataFinal
            // 
            this.lblDataFinal.AutoSize = true;
            this.lblDataFinal.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataFinal.Location = new System.Drawing.Point(330, 27);
            this.lblDataFinal.Name = "lblDataFinal";
            this.lblDataFinal.Size = new System.Drawing.Size(86, 20);
            this.lblDataFinal.TabIndex = 4;
            this.lblDataFinal.Text = "Data Final:";
            // 
            // dtFinal
            // 
            this.dtFinal.CustomFormat = "dd/MM/yyyy HH:mm:ss";
            this.dtFinal.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtFinal.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtFinal.Location = new System.Drawing.Point(422, 24);
            this.dtFinal.Name = "dtFinal";
            this.dtFinal.Size = new System.Drawing.Size(192, 26);
            this.dtFinal.TabIndex = 1;
            this.dtFinal.Value = new System.DateTime(2018, 8, 1, 15, 52, 13, 0);
            // 
            // btnBuscar
            // 
            this.btnBuscar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBuscar.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBuscar.Image = ((System.Drawing.Image)(resources.GetObject("btnBuscar.Image")));
            this.btnBuscar.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnBuscar.Location = new System.Drawing.Point(641, 7);
            this.btnBuscar.Name = "btnBuscar";
            this.btnBuscar.Size = new System.Drawing.Size(156, 55);
            this.btnBuscar.TabIndex = 2;
            this.btnBuscar.Text = "Buscar";
            this.btnBuscar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnBuscar.UseVisualStyleBackColor = true;
            this.btnBuscar.Click += new System.EventHandler(this.btnBuscar_Click);
            // 
            // lblDataInicial
            // 
            this.lblDataInicial.AutoSize = true;
            this.lblDataInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataInicial.Location = new System.Drawing.Point(12, 27);
            this.lblDataInicial.Name = "lblDataInicial";
            this.lblDataInicial.Size = new System.Drawing.Size(92, 20);
            this.lblDataInicial.TabIndex = 1;
            this.lblDataInicial.Text = "Data Inicial:";
            // 
            // dtInicial
            // 
            this.dtInicial.CustomFormat = "dd/MM/yyyy HH:mm:ss";
            this.dtInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtInicial.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtInicial.Location = new System.Drawing.Point(110, 24);
            this.dtInicial.Name = "dtInicial";
            this.dtInicial.Size = new System.Drawing.Size(192, 26);
            this.dtInicial.TabIndex = 0;
            this.dtInicial.Value = new System.DateTime(2018, 7, 1, 10, 49, 59, 0);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.reportViewer1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.btnCupomControle);
            this.splitContainer2.Panel2.Controls.Add(this.btnSair);
            this.splitContainer2.Panel2.Controls.Add(this.btnImprimirEmail);
            this.splitContainer2.Panel2.Controls.Add(this.btnEmail);
            this.splitContainer2.Panel2.Controls.Add(this.btnImprimir);
            this.splitContainer2.Panel2MinSize = 0;
            this.splitContainer2.Size = new System.Drawing.Size(802, 606);
            this.splitContainer2.SplitterDistance = 633;
            this.splitContainer2.SplitterWidth = 10;
            this.splitContainer2.TabIndex = 1;
            // 
            // reportViewer1
            // 
            this.reportViewer1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportViewer1.DocumentMapWidth = 53;
            reportDataSource1.Name = "DataSet1";
            reportDataSource1.Value = this.dadosRelatBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "Telas.relatHistoricoPorCliente.rdlc";
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.ServerReport.BearerToken = null;
            this.reportViewer1.Size = new System.Drawing.Size(633, 606);
            this.reportViewer1.TabIndex = 1;
            this.reportViewer1.WaitControlDisplayAfter = 0;
            // 
            // btnSair
            // 
            this.btnSair.Atalho = "ESC";
            this.btnSair.Codigo = "";
            this.btnSair.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSair.Location = new System.Drawing.Point(0, 512);
            this.btnSair.Name = "btnSair";
            this.btnSair.Size = new System.Drawing.Size(160, 90);
            this.btnSair.TabIndex = 115;
            this.btnSair.TabStop = false;
            this.btnSair.Text = "Sair";
            this.btnSair.UseVisualStyleBackColor = true;
            this.btnSair.Valor = null;
            this.btnSair.Click += new System.EventHandler(this.btnSair_Click);
            // 
            // btnImprimirEmail
            // 
            this.btnImprimirEmail.Atalho = "F7";
            this.btnImprimirEmail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.btnImprimirEmail.Codigo = "";
            this.btnImprimirEmail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImprimirEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImprimirEmail.ForeColor = System.Drawing.Color.White;
            this.btnImprimirEmail.Location = new System.Drawing.Point(0, 240);
            this.btnImprimirEmail.Name = "btnImprimirEmail";
            this.btnImprimirEmail.Size = new System.Drawing.Size(160, 90);
            this.btnImprimirEmail.TabIndex = 114;
            this.btnImprimirEmail.TabStop = false;
            this.btnImprimirEmail.Text = "Imprimir +\r\nEnviar email";
            this.btnImprimirEmail.UseVisualStyleBackColor = false;
            this.btnImprimirEmail.Valor = null;
            this.btnImprimirEmail.Click += new System.EventHandler(this.btnImprimirEmail_Click);
            // 
            // btnEmail
            // 
            this.btnEmail.Atalho = "F6";
            this.btnEmail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.btnEmail.Codigo = "";
            this.btnEmail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEmail.ForeColor = System.Drawing.Color.White;
            this.btnEmail.Location = new System.Drawing.Point(0, 120);
            this.btnEmail.Name = "btnEmail";
            this.btnEmail.Size = new System.Drawing.Size(160, 90);
            this.btnEmail.TabIndex = 113;
            this.btnEmail.TabStop = false;
            this.btnEmail.Text = "Enviar email";
            this.btnEmail.UseVisualStyleBackColor = false;
            this.btnEmail.Valor = null;
            this.btnEmail.Click += new System.EventHandler(this.btnEmail_Click);
            // 
            // btnImprimir
            // 
            this.btnImprimir.Atalho = "F5";
            this.btnImprimir.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.btnImprimir.Codigo = "";
            this.btnImprimir.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImprimir.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImprimir.ForeColor = System.Drawing.Color.White;
            this.btnImprimir.Location = new System.Drawing.Point(0, 0);
            this.btnImprimir.Name = "btnImprimir";
            this.btnImprimir.Size = new System.Drawing.Size(160, 90);
            this.btnImprimir.TabIndex = 112;
            this.btnImprimir.TabStop = false;
            this.btnImprimir.Text = "Imprimir";
            this.btnImprimir.UseVisualStyleBackColor = false;
            this.btnImprimir.Valor = null;
            this.btnImprimir.Click += new System.EventHandler(this.btnImprimir_Click);
            // 
            // btnCupomControle
            // 
            this.btnCupomControle.Atalho = "F8";
            this.btnCupomControle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.btnCupomControle.Codigo = "";
            this.btnCupomControle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCupomControle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCupomControle.ForeColor = System.Drawing.Color.White;
            this.btnCupomControle.Location = new System.Drawing.Point(0, 360);
            this.btnCupomControle.Name = "btnCupomControle";
            this.btnCupomControle.Size = new System.Drawing.Size(160, 90);
            this.btnCupomControle.TabIndex = 116;
            this.btnCupomControle.TabStop = false;
            this.btnCupomControle.Text = "Cupom Controle";
            this.btnCupomControle.UseVisualStyleBackColor = false;
            this.btnCupomControle.Valor = null;
            this.btnCupomControle.Click += new System.EventHandler(this.btnCupomControle_Click);
            // 
            // frmRelatorio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(802, 682);
            this.Controls.Add(this.splitContainer1);
            this.KeyPreview = true;
            this.Name = "frmRelatorio";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Relatório";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmRelatorio_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dadosRelatBindingSource)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label lblDataInicial;
        private System.Windows.Forms.DateTimePicker dtInicial;
        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private System.Windows.Forms.Button btnBuscar;
        private System.Windows.Forms.BindingSource dadosRelatBindingSource;
        private System.Windows.Forms.Label lblDataFinal;
        private System.Windows.Forms.DateTimePicker dtFinal;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private CustomControls.ButtonPDV btnSair;
        private CustomControls.ButtonPDV btnImprimirEmail;
        private CustomControls.ButtonPDV btnEmail;
        private CustomControls.ButtonPDV btnImprimir;
        private CustomControls.ButtonPDV btnCupomControle;
    }
}
