using CustomControls;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Caixa
{
    partial class frmMudaPagamentos
    {
        private IContainer components = null;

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
            this.label6 = new Label();
            this.label5 = new Label();
            this.lblTitulo = new Label();
            this.btnOk = new ButtonPDVTouch();
            this.btnCancelar = new ButtonPDVTouch();
            this.label4 = new Label();
            this.splitContainer1 = new SplitContainer();
            this.lblPago = new Label();
            this.lblTroco = new Label();
            this.lblTotal = new Label();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label6
            // 
            this.label6.BackColor = Color.Black;
            this.label6.Dock = DockStyle.Right;
            this.label6.Location = new Point(790, 28);
            this.label6.Name = "label6";
            this.label6.Size = new Size(10, 572);
            this.label6.TabIndex = 59;
            // 
            // label5
            // 
            this.label5.BackColor = Color.Black;
            this.label5.Dock = DockStyle.Left;
            this.label5.Location = new Point(0, 28);
            this.label5.Name = "label5";
            this.label5.Size = new Size(10, 572);
            this.label5.TabIndex = 58;
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Black;
            this.lblTitulo.Dock = DockStyle.Top;
            this.lblTitulo.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(800, 28);
            this.lblTitulo.TabIndex = 56;
            this.lblTitulo.Text = "Muda Pagamentos";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOk.Arredondamento = 0;
            this.btnOk.Atalho = "F5";
            this.btnOk.BackColor = Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.btnOk.Codigo = "";
            this.btnOk.EncontraFonte = false;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatStyle = FlatStyle.Flat;
            this.btnOk.Font = new Font("Microsoft Sans Serif", 26.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.FontAtalho = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.ForeColor = Color.White;
            this.btnOk.Location = new Point(527, 533);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(120, 55);
            this.btnOk.TabIndex = 79;
            this.btnOk.TabStop = false;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Valor = null;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancelar.Arredondamento = 0;
            this.btnCancelar.Atalho = null;
            this.btnCancelar.BackColor = Color.Red;
            this.btnCancelar.Codigo = "";
            this.btnCancelar.EncontraFonte = false;
            this.btnCancelar.FlatAppearance.BorderSize = 0;
            this.btnCancelar.FlatStyle = FlatStyle.Flat;
            this.btnCancelar.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnCancelar.FontAtalho = null;
            this.btnCancelar.ForeColor = Color.White;
            this.btnCancelar.Location = new Point(670, 533);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(120, 55);
            this.btnCancelar.TabIndex = 78;
            this.btnCancelar.TabStop = false;
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = false;
            this.btnCancelar.Valor = null;
            this.btnCancelar.Click += new System.EventHandler(this.btnCancelar_Click);
            // 
            // label4
            // 
            this.label4.BackColor = Color.Black;
            this.label4.Dock = DockStyle.Bottom;
            this.label4.Location = new Point(10, 518);
            this.label4.Name = "label4";
            this.label4.Size = new Size(780, 82);
            this.label4.TabIndex = 77;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = Color.Transparent;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new Point(10, 28);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lblPago);
            this.splitContainer1.Panel1.Controls.Add(this.lblTroco);
            this.splitContainer1.Panel1.Controls.Add(this.lblTotal);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.BackColor = Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(36)))), ((int)(((byte)(44)))));
            this.splitContainer1.Size = new Size(780, 490);
            this.splitContainer1.SplitterDistance = 361;
            this.splitContainer1.SplitterWidth = 10;
            this.splitContainer1.TabIndex = 80;
            this.splitContainer1.TabStop = false;
            // 
            // lblPago
            // 
            this.lblPago.Dock = DockStyle.Fill;
            this.lblPago.Font = new Font("Microsoft Sans Serif", 36F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblPago.ForeColor = Color.Black;
            this.lblPago.Location = new Point(0, 100);
            this.lblPago.Name = "lblPago";
            this.lblPago.Size = new Size(361, 290);
            this.lblPago.TabIndex = 2;
            this.lblPago.Text = "Total: 123,45";
            this.lblPago.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblTroco
            // 
            this.lblTroco.Dock = DockStyle.Bottom;
            this.lblTroco.Font = new Font("Microsoft Sans Serif", 36F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTroco.ForeColor = Color.White;
            this.lblTroco.Location = new Point(0, 390);
            this.lblTroco.Name = "lblTroco";
            this.lblTroco.Size = new Size(361, 100);
            this.lblTroco.TabIndex = 1;
            this.lblTroco.Text = "Troco: 4,56";
            this.lblTroco.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblTotal
            // 
            this.lblTotal.Dock = DockStyle.Top;
            this.lblTotal.Font = new Font("Microsoft Sans Serif", 36F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTotal.ForeColor = Color.Red;
            this.lblTotal.Location = new Point(0, 0);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new Size(361, 100);
            this.lblTotal.TabIndex = 0;
            this.lblTotal.Text = "Total: 123,45";
            this.lblTotal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // frmMudaPagamentos
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Silver;
            this.ClientSize = new Size(800, 600);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblTitulo);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "frmMudaPagamentos";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "frmPDVValor";
            this.Shown += new System.EventHandler(this.frmMudaPagamentos_Shown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private Label label6;
        private Label label5;
        private Label lblTitulo;
        private ButtonPDVTouch btnOk;
        private ButtonPDVTouch btnCancelar;
        private Label label4;
        private SplitContainer splitContainer1;
        private Label lblTotal;
        private Label lblTroco;
        private Label lblPago;
    }
}
