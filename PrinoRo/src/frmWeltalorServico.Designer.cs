namespace PrinoRo
{
    partial class frmWeltalorServico
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        private void InitializeComponent()
        {
            this.lblServicos = new System.Windows.Forms.Label();
            this.ckbLog = new System.Windows.Forms.CheckBox();
            this.lvEventos = new System.Windows.Forms.ListView();
            this.colHora = new System.Windows.Forms.ColumnHeader();
            this.colOrigem = new System.Windows.Forms.ColumnHeader();
            this.colEvento = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lblServicos
            // 
            this.lblServicos.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblServicos.Location = new System.Drawing.Point(0, 0);
            this.lblServicos.Name = "lblServicos";
            this.lblServicos.Padding = new System.Windows.Forms.Padding(6);
            this.lblServicos.Size = new System.Drawing.Size(784, 80);
            this.lblServicos.TabIndex = 0;
            this.lblServicos.Text = "Carregando...";
            // 
            // ckbLog
            // 
            this.ckbLog.Dock = System.Windows.Forms.DockStyle.Top;
            this.ckbLog.Location = new System.Drawing.Point(0, 80);
            this.ckbLog.Name = "ckbLog";
            this.ckbLog.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.ckbLog.Size = new System.Drawing.Size(784, 24);
            this.ckbLog.TabIndex = 1;
            this.ckbLog.Text = "Gravar as mensagens do Weltalor de bolso na pasta LOG";
            this.ckbLog.UseVisualStyleBackColor = true;
            this.ckbLog.CheckedChanged += new System.EventHandler(this.ckbLog_CheckedChanged);
            // 
            // lvEventos
            // 
            this.lvEventos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colHora,
            this.colOrigem,
            this.colEvento});
            this.lvEventos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvEventos.FullRowSelect = true;
            this.lvEventos.GridLines = true;
            this.lvEventos.HideSelection = false;
            this.lvEventos.Location = new System.Drawing.Point(0, 104);
            this.lvEventos.Name = "lvEventos";
            this.lvEventos.Size = new System.Drawing.Size(784, 357);
            this.lvEventos.TabIndex = 2;
            this.lvEventos.UseCompatibleStateImageBehavior = false;
            this.lvEventos.View = System.Windows.Forms.View.Details;
            // 
            // colHora
            // 
            this.colHora.Text = "Hora";
            this.colHora.Width = 130;
            // 
            // colOrigem
            // 
            this.colOrigem.Text = "Origem";
            this.colOrigem.Width = 130;
            // 
            // colEvento
            // 
            this.colEvento.Text = "Evento";
            this.colEvento.Width = 500;
            // 
            // frmWeltalorServico
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 461);
            this.Controls.Add(this.lvEventos);
            this.Controls.Add(this.ckbLog);
            this.Controls.Add(this.lblServicos);
            this.Name = "frmWeltalorServico";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Weltalor - Serviço";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblServicos;
        private System.Windows.Forms.CheckBox ckbLog;
        private System.Windows.Forms.ListView lvEventos;
        private System.Windows.Forms.ColumnHeader colHora;
        private System.Windows.Forms.ColumnHeader colOrigem;
        private System.Windows.Forms.ColumnHeader colEvento;
    }
}
