/*
 * Loads the label templates and the customers for the selected-list condition when the form is
 * built. It shows the customers in a grid where every row starts checked, and prints one label per
 * checked row with the template picked in lstModelo. The constructor fills objClientes and
 * dtgClientes in the same order, and Imprimir pairs grid row i with objClientes[i] by position.
 * The Shown handler closes the screen when no customer was loaded and warns when no template
 * exists.
 */
using AcessoBD;
using BLL;
using CustomControls;
using Perifericos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Address labels of the customers selected in the Clientes list of frmRetaguarda
    /// (clsParametros.Condicao_selecionados). Each checked customer gets one label of the chosen
    /// back-office template, printed by Perifericos.ImpressoraEtiqueta.
    /// </summary>
    public class frmEtiquetaCliente : FormCustom
    {
        private ImpressoraEtiqueta objImpEtq;
        /// <summary>
        /// Starts empty, so a blank condition or a failed load still leaves a list that the Shown
        /// handler and Imprimir can count.
        /// </summary>
        private List<cliente> objClientes = new List<cliente>();

        private IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnImprimir;
        private Label label1;
        private ListBox lstModelo;
        private DataGridViewCustom dtgClientes;
        private DataGridViewCheckBoxColumn colImprimir;
        private DataGridViewTextBoxColumn colCodigo;
        private DataGridViewTextBoxColumn colNome;
        private DataGridViewTextBoxColumn colEndereco;
        private DataGridViewTextBoxColumn colCidade;

        public frmEtiquetaCliente()
        {
            InitializeComponent();
            // Any failure while loading the templates or the customers is shown, and the form
            // keeps whatever was loaded before it; the Shown handler then decides whether the
            // screen stays open.
            try
            {
                objImpEtq = new ImpressoraEtiqueta(true);
                lstModelo.Items.AddRange(objImpEtq.getEtiquetas());
                if (lstModelo.Items.Count > 0)
                {
                    lstModelo.SelectedIndex = 0;
                }
                if (!string.IsNullOrEmpty(clsParametros.Condicao_selecionados))
                {
                    objClientes = clienteDAO.retornaClientes(clsParametros.Condicao_selecionados);
                }
                foreach (cliente objCli in objClientes)
                {
                    // Trim drops the separator when a part is blank: street "Rua A" with an empty
                    // number gives "Rua A, ", which is shown as "Rua A", and both blank give an
                    // empty cell.
                    dtgClientes.Rows.Add(true, objCli.Cod_cli, objCli.Nome_cli, (objCli.Endereco_cli + ", " + objCli.Num_end_cli).Trim(' ', ','), objCli.Cidade_cli);
                }
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        private void frmEtiquetaCliente_Shown(object sender, EventArgs e)
        {
            // Runs after the form is displayed, so Close here ends the screen right after it
            // opens. With customers but no template the form stays open, and Imprimir refuses to
            // print.
            if (objClientes.Count == 0)
            {
                MessageBoxHelper.ShowAviso("Selecione na lista os clientes das etiquetas!");
                Close();
            }
            else if (lstModelo.Items.Count == 0)
            {
                MessageBoxHelper.ShowAviso("Nenhum modelo de etiqueta em " + System.IO.Path.Combine(Configuracao.pathData, "Etiquetas", "Retaguarda") + "!");
            }
        }

        /// <summary>
        /// Prints one label of the selected template for each checked customer and returns how
        /// many were printed.
        /// </summary>
        public int Imprimir()
        {
            if (lstModelo.SelectedIndex < 0)
            {
                throw new Exception("Selecione o modelo da etiqueta!");
            }
            // Commits a checkbox still in edit, so the value read below matches what the user
            // sees.
            dtgClientes.EndEdit();
            objImpEtq.setEtiqueta(lstModelo.Text);
            int impressas = 0;
            for (int i = 0; i < objClientes.Count; i++)
            {
                // Convert.ToBoolean turns a null cell into false, so such a row is skipped.
                if (Convert.ToBoolean(dtgClientes[colImprimir.Index, i].Value))
                {
                    objImpEtq.imprimir(objClientes[i]);
                    impressas++;
                }
            }
            return impressas;
        }

        private void btnImprimir_Click(object sender, EventArgs e)
        {
            try
            {
                // An exception from Imprimir, such as no template selected, is shown instead of
                // the count.
                MessageBoxHelper.ShowAviso(Imprimir() + " etiqueta(s) enviada(s) para a impressora.");
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tlsMenu = new ToolStrip();
            this.btnSair = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btnImprimir = new ToolStripButton();
            this.label1 = new Label();
            this.lstModelo = new ListBox();
            this.dtgClientes = new DataGridViewCustom();
            this.colImprimir = new DataGridViewCheckBoxColumn();
            this.colCodigo = new DataGridViewTextBoxColumn();
            this.colNome = new DataGridViewTextBoxColumn();
            this.colEndereco = new DataGridViewTextBoxColumn();
            this.colCidade = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)this.dtgClientes).BeginInit();
            this.tlsMenu.SuspendLayout();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[]
            {
                this.btnSair,
                this.toolStripSeparator1,
                this.btnImprimir
            });
            this.tlsMenu.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tlsMenu.Location = new Point(0, 0);
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            this.tlsMenu.Size = new Size(884, 68);
            this.tlsMenu.TabIndex = 2;
            this.btnSair.Name = "btnSair";
            this.btnSair.Overflow = ToolStripItemOverflow.Never;
            this.btnSair.Text = "&Sair";
            this.btnSair.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 68);
            this.btnImprimir.Name = "btnImprimir";
            this.btnImprimir.Text = "&Imprimir";
            this.btnImprimir.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnImprimir.Click += new EventHandler(btnImprimir_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 78);
            this.label1.Name = "label1";
            this.label1.Text = "Modelo:";
            this.lstModelo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.lstModelo.IntegralHeight = false;
            this.lstModelo.Location = new Point(12, 96);
            this.lstModelo.Name = "lstModelo";
            this.lstModelo.Size = new Size(200, 450);
            this.lstModelo.TabIndex = 0;
            this.dtgClientes.AllowUserToAddRows = false;
            this.dtgClientes.AllowUserToDeleteRows = false;
            this.dtgClientes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dtgClientes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtgClientes.Columns.AddRange(new DataGridViewColumn[]
            {
                this.colImprimir,
                this.colCodigo,
                this.colNome,
                this.colEndereco,
                this.colCidade
            });
            this.dtgClientes.Location = new Point(224, 78);
            this.dtgClientes.Name = "dtgClientes";
            this.dtgClientes.RowHeadersVisible = false;
            this.dtgClientes.Size = new Size(648, 468);
            this.dtgClientes.TabIndex = 1;
            this.colImprimir.HeaderText = "Imprimir";
            this.colImprimir.Name = "colImprimir";
            this.colImprimir.Width = 60;
            this.colCodigo.HeaderText = "Código";
            this.colCodigo.Name = "colCodigo";
            this.colCodigo.ReadOnly = true;
            this.colCodigo.Width = 70;
            this.colNome.HeaderText = "Nome";
            this.colNome.Name = "colNome";
            this.colNome.ReadOnly = true;
            this.colNome.Width = 200;
            this.colEndereco.HeaderText = "Endereço";
            this.colEndereco.Name = "colEndereco";
            this.colEndereco.ReadOnly = true;
            this.colEndereco.Width = 200;
            this.colCidade.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colCidade.HeaderText = "Cidade";
            this.colCidade.Name = "colCidade";
            this.colCidade.ReadOnly = true;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(884, 561);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lstModelo);
            this.Controls.Add(this.dtgClientes);
            this.Controls.Add(this.tlsMenu);
            this.Name = "frmEtiquetaCliente";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Etiquetas Clientes - Weltalor";
            this.Shown += new EventHandler(frmEtiquetaCliente_Shown);
            ((ISupportInitialize)this.dtgClientes).EndInit();
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
