namespace Telas
{
    partial class frmFromExcel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStripButton btnSair;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnGravar;
        protected CustomControls.DataGridViewCustom dtgCSV;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        protected System.Windows.Forms.ToolStripComboBox cbConfig;
        private System.Windows.Forms.ToolStripButton btnBuscarArquivo;
        protected System.Windows.Forms.ToolStrip tlsMenu;
        private System.Windows.Forms.ToolStripButton btnExportaExcel;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFromExcel));
            this.dtgCSV = new CustomControls.DataGridViewCustom();
            this.tlsMenu = new System.Windows.Forms.ToolStrip();
            this.btnSair = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnBuscarArquivo = new System.Windows.Forms.ToolStripButton();
            this.btnGravar = new System.Windows.Forms.ToolStripButton();
            this.btnExportaExcel = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.cbConfig = new System.Windows.Forms.ToolStripComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.dtgCSV)).BeginInit();
            this.tlsMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtgCSV
            // 
            this.dtgCSV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtgCSV.ColumnHeadersVisible = false;
            this.dtgCSV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtgCSV.Location = new System.Drawing.Point(0, 70);
            this.dtgCSV.Name = "dtgCSV";
            this.dtgCSV.Size = new System.Drawing.Size(1107, 612);
            this.dtgCSV.TabIndex = 5;
            this.dtgCSV.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtgCSV_CellEndEdit);
            // 
            // tlsMenu
            // 
            this.tlsMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tlsMenu.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tlsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSair,
            this.toolStripSeparator1,
            this.btnBuscarArquivo,
            this.btnGravar,
            this.btnExportaExcel,
            this.toolStripLabel1,
            this.cbConfig});
            this.tlsMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tlsMenu.Location = new System.Drawing.Point(0, 0);
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.tlsMenu.Size = new System.Drawing.Size(1107, 70);
            this.tlsMenu.TabIndex = 4;
            // 
            // btnSair
            // 
            this.btnSair.Image = ((System.Drawing.Image)(resources.GetObject("btnSair.Image")));
            this.btnSair.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnSair.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSair.Name = "btnSair";
            this.btnSair.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.btnSair.Size = new System.Drawing.Size(52, 67);
            this.btnSair.Text = "&Sair";
            this.btnSair.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnSair.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnSair.Click += new System.EventHandler(this.btnSair_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 70);
            // 
            // btnBuscarArquivo
            // 
            this.btnBuscarArquivo.Image = ((System.Drawing.Image)(resources.GetObject("btnBuscarArquivo.Image")));
            this.btnBuscarArquivo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnBuscarArquivo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnBuscarArquivo.Name = "btnBuscarArquivo";
            this.btnBuscarArquivo.Size = new System.Drawing.Size(86, 67);
            this.btnBuscarArquivo.Text = "&Bucar Arquivo";
            this.btnBuscarArquivo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnBuscarArquivo.Click += new System.EventHandler(this.btnBuscarArquivo_Click);
            // 
            // btnGravar
            // 
            this.btnGravar.Image = ((System.Drawing.Image)(resources.GetObject("btnGravar.Image")));
            this.btnGravar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnGravar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnGravar.Name = "btnGravar";
            this.btnGravar.Size = new System.Drawing.Size(52, 67);
            this.btnGravar.Text = "&Gravar";
            this.btnGravar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnGravar.Click += new System.EventHandler(this.btnGravar_Click);
            // 
            // btnExportaExcel
            // 
            this.btnExportaExcel.Image = ((System.Drawing.Image)(resources.GetObject("btnExportaExcel.Image")));
            this.btnExportaExcel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnExportaExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExportaExcel.Name = "btnExportaExcel";
            this.btnExportaExcel.Size = new System.Drawing.Size(85, 67);
            this.btnExportaExcel.Text = "&Exportar Excel";
            this.btnExportaExcel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnExportaExcel.Click += new System.EventHandler(this.btnExportaExcel_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(92, 67);
            this.toolStripLabel1.Text = "Config Colunas:";
            // 
            // cbConfig
            // 
            this.cbConfig.Name = "cbConfig";
            this.cbConfig.Size = new System.Drawing.Size(121, 70);
            this.cbConfig.SelectedIndexChanged += new System.EventHandler(this.cbConfig_SelectedIndexChanged);
            // 
            // frmFromExcel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1107, 682);
            this.Controls.Add(this.dtgCSV);
            this.Controls.Add(this.tlsMenu);
            this.Name = "frmFromExcel";
            this.Text = "Cadastro Excel";
            this.Shown += new System.EventHandler(this.frmFromExcel_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dtgCSV)).EndInit();
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
