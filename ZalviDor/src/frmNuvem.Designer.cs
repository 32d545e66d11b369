namespace ZalviDor
{
    partial class frmNuvem
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNuvem));
            this.dtgUltimos = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPendentes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSegQuery = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSegSend = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEnviouTudo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDataEnviouTudo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUltimoEnvio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblDadosSinc = new System.Windows.Forms.Label();
            this.btnInicia = new System.Windows.Forms.Button();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnMostrar = new System.Windows.Forms.ToolStripMenuItem();
            this.btnSair = new System.Windows.Forms.ToolStripMenuItem();
            this.btnReiniciarMenu = new System.Windows.Forms.Button();
            this.txtStatus = new CustomControls.TextBoxConfig();
            this.button1 = new System.Windows.Forms.Button();
            this.btnEnviarVendasBancoAtrasado = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dtgUltimos)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtgUltimos
            // 
            this.dtgUltimos.AllowUserToAddRows = false;
            this.dtgUltimos.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtgUltimos.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dtgUltimos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtgUltimos.BackgroundColor = System.Drawing.Color.White;
            this.dtgUltimos.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dtgUltimos.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtgUltimos.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dtgUltimos.ColumnHeadersHeight = 40;
            this.dtgUltimos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.colPendentes,
            this.colSegQuery,
            this.colSegSend,
            this.colEnviouTudo,
            this.colDataEnviouTudo,
            this.colUltimoEnvio});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dtgUltimos.DefaultCellStyle = dataGridViewCellStyle3;
            this.dtgUltimos.GridColor = System.Drawing.Color.Silver;
            this.dtgUltimos.Location = new System.Drawing.Point(16, 483);
            this.dtgUltimos.Name = "dtgUltimos";
            this.dtgUltimos.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtgUltimos.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dtgUltimos.RowHeadersVisible = false;
            this.dtgUltimos.RowTemplate.Height = 30;
            this.dtgUltimos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dtgUltimos.Size = new System.Drawing.Size(879, 180);
            this.dtgUltimos.TabIndex = 15;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.Frozen = true;
            this.dataGridViewTextBoxColumn1.HeaderText = "Método";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 150;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.Format = "N0";
            dataGridViewCellStyle5.NullValue = null;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewTextBoxColumn2.Frozen = true;
            this.dataGridViewTextBoxColumn2.HeaderText = "Último";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colPendentes
            // 
            this.colPendentes.Frozen = true;
            this.colPendentes.HeaderText = "Pendentes";
            this.colPendentes.Name = "colPendentes";
            this.colPendentes.ReadOnly = true;
            // 
            // colSegQuery
            // 
            this.colSegQuery.Frozen = true;
            this.colSegQuery.HeaderText = "Segundos Query";
            this.colSegQuery.Name = "colSegQuery";
            this.colSegQuery.ReadOnly = true;
            this.colSegQuery.Width = 80;
            // 
            // colSegSend
            // 
            this.colSegSend.Frozen = true;
            this.colSegSend.HeaderText = "Segundos Envio";
            this.colSegSend.Name = "colSegSend";
            this.colSegSend.ReadOnly = true;
            this.colSegSend.Width = 80;
            // 
            // colEnviouTudo
            // 
            this.colEnviouTudo.HeaderText = "Enviou Tudo";
            this.colEnviouTudo.Name = "colEnviouTudo";
            this.colEnviouTudo.ReadOnly = true;
            // 
            // colDataEnviouTudo
            // 
            this.colDataEnviouTudo.HeaderText = "Data Enviou Tudo";
            this.colDataEnviouTudo.Name = "colDataEnviouTudo";
            this.colDataEnviouTudo.ReadOnly = true;
            this.colDataEnviouTudo.Width = 150;
            // 
            // colUltimoEnvio
            // 
            this.colUltimoEnvio.HeaderText = "UltimoEnvio";
            this.colUltimoEnvio.Name = "colUltimoEnvio";
            this.colUltimoEnvio.ReadOnly = true;
            // 
            // lblDadosSinc
            // 
            this.lblDadosSinc.AutoSize = true;
            this.lblDadosSinc.Location = new System.Drawing.Point(13, 12);
            this.lblDadosSinc.Name = "lblDadosSinc";
            this.lblDadosSinc.Size = new System.Drawing.Size(58, 13);
            this.lblDadosSinc.TabIndex = 17;
            this.lblDadosSinc.Text = "A partir de:";
            // 
            // btnInicia
            // 
            this.btnInicia.Location = new System.Drawing.Point(770, 12);
            this.btnInicia.Name = "btnInicia";
            this.btnInicia.Size = new System.Drawing.Size(125, 52);
            this.btnInicia.TabIndex = 18;
            this.btnInicia.Text = "Iniciar";
            this.btnInicia.UseVisualStyleBackColor = true;
            this.btnInicia.Click += new System.EventHandler(this.btnInicia_ClickAsync);
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.contextMenu;
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "Weltalor Sinc";
            this.notifyIcon.Visible = true;
            this.notifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseClick);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnMostrar,
            this.btnSair});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(116, 48);
            // 
            // btnMostrar
            // 
            this.btnMostrar.Name = "btnMostrar";
            this.btnMostrar.Size = new System.Drawing.Size(115, 22);
            this.btnMostrar.Text = "&Mostrar";
            this.btnMostrar.Click += new System.EventHandler(this.btnMostrar_Click);
            // 
            // btnSair
            // 
            this.btnSair.Name = "btnSair";
            this.btnSair.Size = new System.Drawing.Size(115, 22);
            this.btnSair.Text = "&Sair";
            this.btnSair.Click += new System.EventHandler(this.btnSair_Click);
            // 
            // btnReiniciarMenu
            // 
            this.btnReiniciarMenu.Location = new System.Drawing.Point(457, 12);
            this.btnReiniciarMenu.Name = "btnReiniciarMenu";
            this.btnReiniciarMenu.Size = new System.Drawing.Size(125, 52);
            this.btnReiniciarMenu.TabIndex = 34;
            this.btnReiniciarMenu.Text = "Reiniciar sincronização dos produtos";
            this.btnReiniciarMenu.UseVisualStyleBackColor = true;
            this.btnReiniciarMenu.Visible = false;
            this.btnReiniciarMenu.Click += new System.EventHandler(this.btnReiniciarMenu_Click);
            // 
            // txtStatus
            // 
            this.txtStatus.AllowSpace = false;
            this.txtStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtStatus.Location = new System.Drawing.Point(16, 82);
            this.txtStatus.Multiline = true;
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.OnlyNumber = false;
            this.txtStatus.Size = new System.Drawing.Size(879, 395);
            this.txtStatus.TabIndex = 35;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(639, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(125, 52);
            this.button1.TabIndex = 39;
            this.button1.Text = "Reiniciar o Sistema";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.btnReiniciarExe_Click);
            // 
            // btnEnviarVendasBancoAtrasado
            // 
            this.btnEnviarVendasBancoAtrasado.Location = new System.Drawing.Point(271, 12);
            this.btnEnviarVendasBancoAtrasado.Name = "btnEnviarVendasBancoAtrasado";
            this.btnEnviarVendasBancoAtrasado.Size = new System.Drawing.Size(125, 52);
            this.btnEnviarVendasBancoAtrasado.TabIndex = 40;
            this.btnEnviarVendasBancoAtrasado.Text = "Enviar Vendas com banco atrasado";
            this.btnEnviarVendasBancoAtrasado.UseVisualStyleBackColor = true;
            this.btnEnviarVendasBancoAtrasado.Visible = false;
            this.btnEnviarVendasBancoAtrasado.Click += new System.EventHandler(this.btnEnviarVendasBancoAtrasado_Click);
            // 
            // frmNuvem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(907, 675);
            this.Controls.Add(this.btnEnviarVendasBancoAtrasado);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txtStatus);
            this.Controls.Add(this.btnReiniciarMenu);
            this.Controls.Add(this.btnInicia);
            this.Controls.Add(this.lblDadosSinc);
            this.Controls.Add(this.dtgUltimos);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmNuvem";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sincronizar dados - Weltalor";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Shown += new System.EventHandler(this.frmMenu_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dtgUltimos)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dtgUltimos;
        private System.Windows.Forms.Label lblDadosSinc;
        private System.Windows.Forms.Button btnInicia;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem btnMostrar;
        private System.Windows.Forms.ToolStripMenuItem btnSair;
        private System.Windows.Forms.Button btnReiniciarMenu;
        private CustomControls.TextBoxConfig txtStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPendentes;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSegQuery;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSegSend;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEnviouTudo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDataEnviouTudo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUltimoEnvio;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnEnviarVendasBancoAtrasado;
    }
}
