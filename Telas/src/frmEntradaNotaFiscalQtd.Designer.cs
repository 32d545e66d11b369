namespace Telas {
    partial class frmEntradaNotaFiscalQtd {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEntradaNotaFiscalQtd));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tlsMenu = new System.Windows.Forms.ToolStrip();
            this.btnConfirma = new System.Windows.Forms.ToolStripButton();
            this.btnEditar = new System.Windows.Forms.ToolStripButton();
            this.btnProxProd = new System.Windows.Forms.ToolStripButton();
            this.btnEANNota = new System.Windows.Forms.ToolStripButton();
            this.cbGrupos = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.dtgItens = new CustomControls.DataGridViewCustom();
            this.colCodEmb = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescForn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colProduto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCodAux = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescProd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colQtdComprada = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUnForn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colQtd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colQtdEntrada = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUnEntrada = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGrupo = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colCFOP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colICMS = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tlsMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtgItens)).BeginInit();
            this.SuspendLayout();
            // 
            // tlsMenu
            // 
            this.tlsMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tlsMenu.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tlsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnConfirma,
            this.btnEditar,
            this.btnProxProd,
            this.btnEANNota,
            this.cbGrupos,
            this.toolStripLabel1});
            this.tlsMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tlsMenu.Location = new System.Drawing.Point(0, 0);
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.tlsMenu.Size = new System.Drawing.Size(1137, 68);
            this.tlsMenu.TabIndex = 41;
            // 
            // btnConfirma
            // 
            this.btnConfirma.Image = ((System.Drawing.Image)(resources.GetObject("btnConfirma.Image")));
            this.btnConfirma.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnConfirma.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnConfirma.Name = "btnConfirma";
            this.btnConfirma.Size = new System.Drawing.Size(58, 65);
            this.btnConfirma.Text = "&Confirmar";
            this.btnConfirma.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnConfirma.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnConfirma.Click += new System.EventHandler(this.btnConfirma_Click);
            // 
            // btnEditar
            // 
            this.btnEditar.Image = ((System.Drawing.Image)(resources.GetObject("btnEditar.Image")));
            this.btnEditar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnEditar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditar.Name = "btnEditar";
            this.btnEditar.Size = new System.Drawing.Size(85, 65);
            this.btnEditar.Text = "&Editar produtos";
            this.btnEditar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnEditar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnEditar.Click += new System.EventHandler(this.btnEditar_Click);
            // 
            // btnProxProd
            // 
            this.btnProxProd.Image = ((System.Drawing.Image)(resources.GetObject("btnProxProd.Image")));
            this.btnProxProd.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnProxProd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnProxProd.Name = "btnProxProd";
            this.btnProxProd.Size = new System.Drawing.Size(85, 65);
            this.btnProxProd.Text = "&Proximo Código";
            this.btnProxProd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnProxProd.Click += new System.EventHandler(this.btnProxProd_Click);
            // 
            // btnEANNota
            // 
            this.btnEANNota.Image = ((System.Drawing.Image)(resources.GetObject("btnEANNota.Image")));
            this.btnEANNota.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnEANNota.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEANNota.Name = "btnEANNota";
            this.btnEANNota.Size = new System.Drawing.Size(72, 65);
            this.btnEANNota.Text = "&EAN da Nota";
            this.btnEANNota.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnEANNota.Click += new System.EventHandler(this.btnEANNota_Click);
            // 
            // cbGrupos
            // 
            this.cbGrupos.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cbGrupos.AutoSize = false;
            this.cbGrupos.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.cbGrupos.Name = "cbGrupos";
            this.cbGrupos.Size = new System.Drawing.Size(150, 33);
            this.cbGrupos.ToolTipText = "Grupo usado no cadastro automático dos produtos.";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabel1.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(69, 65);
            this.toolStripLabel1.Text = "Grupo:";
            this.toolStripLabel1.ToolTipText = "Grupo usado no cadastro automático dos produtos.";
            // 
            // dtgItens
            // 
            this.dtgItens.AllowUserToAddRows = false;
            this.dtgItens.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.NullValue = null;
            this.dtgItens.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dtgItens.BackgroundColor = System.Drawing.Color.White;
            this.dtgItens.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtgItens.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dtgItens.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtgItens.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCodEmb,
            this.colDescForn,
            this.colProduto,
            this.colCodAux,
            this.colDescProd,
            this.colQtdComprada,
            this.colUnForn,
            this.colQtd,
            this.colQtdEntrada,
            this.colUnEntrada,
            this.colItem,
            this.colGrupo,
            this.colCFOP,
            this.colICMS});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dtgItens.DefaultCellStyle = dataGridViewCellStyle3;
            this.dtgItens.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtgItens.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.dtgItens.GridColor = System.Drawing.Color.Silver;
            this.dtgItens.Location = new System.Drawing.Point(0, 68);
            this.dtgItens.Name = "dtgItens";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtgItens.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dtgItens.RowHeadersVisible = false;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.NullValue = null;
            this.dtgItens.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dtgItens.RowTemplate.Height = 30;
            this.dtgItens.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dtgItens.Size = new System.Drawing.Size(1137, 413);
            this.dtgItens.StandardTab = true;
            this.dtgItens.TabIndex = 0;
            this.dtgItens.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtgItens_CellEndEdit);
            // 
            // colCodEmb
            // 
            this.colCodEmb.HeaderText = "Código Embalagem";
            this.colCodEmb.MaxInputLength = 14;
            this.colCodEmb.Name = "colCodEmb";
            this.colCodEmb.ReadOnly = true;
            this.colCodEmb.Visible = false;
            this.colCodEmb.Width = 155;
            // 
            // colDescForn
            // 
            this.colDescForn.HeaderText = "Descrição Fornecedor";
            this.colDescForn.Name = "colDescForn";
            this.colDescForn.ReadOnly = true;
            this.colDescForn.Width = 150;
            // 
            // colProduto
            // 
            this.colProduto.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colProduto.HeaderText = "Código";
            this.colProduto.Name = "colProduto";
            this.colProduto.Width = 82;
            // 
            // colCodAux
            // 
            this.colCodAux.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colCodAux.HeaderText = "Código Auxiliar";
            this.colCodAux.Name = "colCodAux";
            this.colCodAux.Width = 125;
            // 
            // colDescProd
            // 
            this.colDescProd.HeaderText = "Descrição Produto";
            this.colDescProd.Name = "colDescProd";
            this.colDescProd.ReadOnly = true;
            this.colDescProd.Width = 150;
            // 
            // colQtdComprada
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.Format = "0.###";
            this.colQtdComprada.DefaultCellStyle = dataGridViewCellStyle6;
            this.colQtdComprada.HeaderText = "QTD";
            this.colQtdComprada.Name = "colQtdComprada";
            this.colQtdComprada.ReadOnly = true;
            this.colQtdComprada.Width = 60;
            // 
            // colUnForn
            // 
            this.colUnForn.HeaderText = "Und. Forn.";
            this.colUnForn.Name = "colUnForn";
            this.colUnForn.Width = 50;
            // 
            // colQtd
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.Format = "0.###";
            dataGridViewCellStyle7.NullValue = null;
            this.colQtd.DefaultCellStyle = dataGridViewCellStyle7;
            this.colQtd.HeaderText = "Fator";
            this.colQtd.Name = "colQtd";
            this.colQtd.Width = 60;
            // 
            // colQtdEntrada
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.Format = "0.###";
            dataGridViewCellStyle8.NullValue = null;
            this.colQtdEntrada.DefaultCellStyle = dataGridViewCellStyle8;
            this.colQtdEntrada.HeaderText = "Entrada Estoque";
            this.colQtdEntrada.Name = "colQtdEntrada";
            this.colQtdEntrada.Width = 70;
            // 
            // colUnEntrada
            // 
            this.colUnEntrada.HeaderText = "Und. Estoque";
            this.colUnEntrada.Name = "colUnEntrada";
            this.colUnEntrada.Width = 50;
            // 
            // colItem
            // 
            this.colItem.HeaderText = "Column1";
            this.colItem.Name = "colItem";
            this.colItem.Visible = false;
            // 
            // colGrupo
            // 
            this.colGrupo.HeaderText = "Grupo";
            this.colGrupo.Name = "colGrupo";
            this.colGrupo.Width = 140;
            // 
            // colCFOP
            // 
            this.colCFOP.HeaderText = "CFOP";
            this.colCFOP.Name = "colCFOP";
            this.colCFOP.Width = 60;
            // 
            // colICMS
            // 
            this.colICMS.HeaderText = "ICMS";
            this.colICMS.Name = "colICMS";
            this.colICMS.Width = 60;
            // 
            // frmEntradaNotaFiscalQtd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1137, 481);
            this.Controls.Add(this.dtgItens);
            this.Controls.Add(this.tlsMenu);
            this.KeyPreview = true;
            this.Name = "frmEntradaNotaFiscalQtd";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ajusta Quantidade NFe - Weltalor";
            this.Load += new System.EventHandler(this.frmAjustaQtdNFe_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmAjustaQtdNFe_KeyDown);
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtgItens)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip tlsMenu;
        private System.Windows.Forms.ToolStripButton btnConfirma;
        private CustomControls.DataGridViewCustom dtgItens;
        private System.Windows.Forms.ToolStripButton btnEditar;
        private System.Windows.Forms.ToolStripButton btnProxProd;
        private System.Windows.Forms.ToolStripButton btnEANNota;
        private System.Windows.Forms.ToolStripComboBox cbGrupos;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCodEmb;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescForn;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProduto;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCodAux;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescProd;
        private System.Windows.Forms.DataGridViewTextBoxColumn colQtdComprada;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUnForn;
        private System.Windows.Forms.DataGridViewTextBoxColumn colQtd;
        private System.Windows.Forms.DataGridViewTextBoxColumn colQtdEntrada;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUnEntrada;
        private System.Windows.Forms.DataGridViewTextBoxColumn colItem;
        private System.Windows.Forms.DataGridViewComboBoxColumn colGrupo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCFOP;
        private System.Windows.Forms.DataGridViewComboBoxColumn colICMS;
    }
}
