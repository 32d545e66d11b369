/*
 * Offers a period, an employee, a till number and a state for the Caixas list and turns the
 * choices into a SQL condition. The constructor fills the state texts, loads the employees and
 * then calls Limpar, which selects the first item of both lists. getFiltro reads the controls and
 * builds the condition part by part. Filtrar stores the condition and closes, while Sair closes
 * without touching the stored value. The date pickers are enabled only while the period box is
 * checked.
 */
using AcessoBD;
using CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Filter of the Caixas list of frmRetaguarda. Filtrar leaves in frmRetaguarda.filtro_add a
    /// condition over the aliases of caixaDAO.Select (c = caixas, cli = the employee), which the
    /// list applies while "Filtrado" is checked. The same instance is reopened by the Filtro
    /// button, so the choices stay as they were left.
    /// </summary>
    public class frmFiltroCaixas : FormCustom
    {
        private IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnLimpar;
        private ToolStripButton btnFiltrar;
        private CheckBox ckbPeriodo;
        private DateTimePickerCustom dtInicial;
        private DateTimePickerCustom dtFinal;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private ComboBoxCustom cbFuncionario;
        private TextBoxCustom txtCaixa;
        private ComboBoxCustom cbSituacao;

        public frmFiltroCaixas()
        {
            InitializeComponent();
            // Positions match the values of c.stt_cx minus one: 0 aberto, 1 não conferido, 2
            // conferido.
            cbSituacao.Items.AddRange(new object[] { "Todas", "Aberto", "Não conferido", "Conferido" });
            carregaFuncionarios();
            Limpar();
        }

        private void carregaFuncionarios()
        {
            try
            {
                // Key 0 is the "all employees" entry, and getFiltro adds no condition for it.
                List<KeyValuePair<int, string>> funcionarios = new List<KeyValuePair<int, string>>();
                funcionarios.Add(new KeyValuePair<int, string>(0, "Todos"));
                // Lists only rows with funcionario = 1, ordered by name. The code is read from the
                // first column and the name from the second.
                foreach (DataRow row in new clienteDAO().Select(" where funcionario = 1 order by nome_cli", string.Empty, string.Empty).Rows)
                {
                    funcionarios.Add(new KeyValuePair<int, string>(Convert.ToInt32(row[0]), row[1].ToString()));
                }
                // The names show in the list, and SelectedValue gives the code.
                cbFuncionario.DisplayMember = "Value";
                cbFuncionario.ValueMember = "Key";
                cbFuncionario.DataSource = funcionarios;
            }
            catch (Exception ex)
            {
                // On failure the combo stays without items, and Limpar's count check then skips
                // it.
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Back to no filter: today as the period (not applied), all employees, tills and states.
        /// </summary>
        public void Limpar()
        {
            ckbPeriodo.Checked = false;
            // The dates are reset even while the period is off, so checking the box later starts
            // at today.
            dtInicial.Value = dtFinal.Value = DateTime.Today;
            if (cbFuncionario.Items.Count > 0)
            {
                cbFuncionario.SelectedIndex = 0;
            }
            txtCaixa.Clear();
            cbSituacao.SelectedIndex = 0;
        }

        /// <summary>
        /// The condition of the choices made, the parts joined with AND; empty when nothing is
        /// chosen. Only dates and parsed numbers go into it.
        /// </summary>
        public string getFiltro()
        {
            List<string> condicoes = new List<string>();
            if (ckbPeriodo.Checked)
            {
                // BETWEEN includes both ends, and DATE() drops the time of opening, so a till
                // opened at any hour of the final day still matches. With the final date before
                // the initial one, nothing matches.
                condicoes.Add("DATE(c.dt_ini_cx) BETWEEN '" + BLL.FormataBD.Data(dtInicial.Value) + "' AND '" + BLL.FormataBD.Data(dtFinal.Value) + "'");
            }
            // SelectedValue is checked as an int because it is not one while the list is empty or
            // unbound; then no employee condition is added.
            int funcionario = cbFuncionario.SelectedValue is int ? (int)cbFuncionario.SelectedValue : 0;
            if (funcionario > 0)
            {
                condicoes.Add("c.cod_func = " + funcionario);
            }
            int caixa;
            // Text that is not a whole number, such as "12a" or blank, adds no till condition and
            // raises no error.
            if (int.TryParse(txtCaixa.Text.Trim(), out caixa))
            {
                condicoes.Add("c.num_cx = " + caixa);
            }
            if (cbSituacao.SelectedIndex > 0)
            {
                // For example, "Conferido" at index 3 gives c.stt_cx = 2.
                condicoes.Add("c.stt_cx = " + (cbSituacao.SelectedIndex - 1));
            }
            // Period checked with state "Aberto" gives the date condition, then " AND c.stt_cx =
            // 0". No choices give an empty string.
            return string.Join(" AND ", condicoes);
        }

        public void Filtrar()
        {
            // An empty result overwrites any earlier condition.
            frmRetaguarda.filtro_add = getFiltro();
            Close();
        }

        private void btnFiltrar_Click(object sender, EventArgs e)
        {
            Filtrar();
        }

        private void btnLimpar_Click(object sender, EventArgs e)
        {
            Limpar();
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ckbPeriodo_CheckedChanged(object sender, EventArgs e)
        {
            dtInicial.Enabled = dtFinal.Enabled = ckbPeriodo.Checked;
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
            this.btnLimpar = new ToolStripButton();
            this.btnFiltrar = new ToolStripButton();
            this.ckbPeriodo = new CheckBox();
            this.dtInicial = new DateTimePickerCustom();
            this.dtFinal = new DateTimePickerCustom();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.cbFuncionario = new ComboBoxCustom();
            this.txtCaixa = new TextBoxCustom();
            this.cbSituacao = new ComboBoxCustom();
            this.tlsMenu.SuspendLayout();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[]
            {
                this.btnSair,
                this.toolStripSeparator1,
                this.btnLimpar,
                this.btnFiltrar
            });
            this.tlsMenu.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tlsMenu.Location = new Point(0, 0);
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            this.tlsMenu.Size = new Size(404, 68);
            this.tlsMenu.TabIndex = 6;
            this.btnSair.Name = "btnSair";
            this.btnSair.Overflow = ToolStripItemOverflow.Never;
            this.btnSair.Text = "&Sair";
            this.btnSair.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 68);
            this.btnLimpar.Name = "btnLimpar";
            this.btnLimpar.Text = "&Limpar";
            this.btnLimpar.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnLimpar.Click += new EventHandler(btnLimpar_Click);
            this.btnFiltrar.Name = "btnFiltrar";
            this.btnFiltrar.Text = "&Filtrar";
            this.btnFiltrar.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnFiltrar.Click += new EventHandler(btnFiltrar_Click);
            this.ckbPeriodo.AutoSize = true;
            this.ckbPeriodo.Location = new Point(20, 90);
            this.ckbPeriodo.Name = "ckbPeriodo";
            this.ckbPeriodo.TabIndex = 0;
            this.ckbPeriodo.Text = "Abertura de:";
            this.ckbPeriodo.CheckedChanged += new EventHandler(ckbPeriodo_CheckedChanged);
            this.dtInicial.Enabled = false;
            this.dtInicial.Format = DateTimePickerFormat.Short;
            this.dtInicial.Location = new Point(120, 88);
            this.dtInicial.Name = "dtInicial";
            this.dtInicial.Size = new Size(100, 20);
            this.dtInicial.TabIndex = 1;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(230, 92);
            this.label1.Name = "label1";
            this.label1.Text = "até:";
            this.dtFinal.Enabled = false;
            this.dtFinal.Format = DateTimePickerFormat.Short;
            this.dtFinal.Location = new Point(260, 88);
            this.dtFinal.Name = "dtFinal";
            this.dtFinal.Size = new Size(100, 20);
            this.dtFinal.TabIndex = 2;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(20, 127);
            this.label2.Name = "label2";
            this.label2.Text = "Funcionário:";
            this.cbFuncionario.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFuncionario.Location = new Point(120, 123);
            this.cbFuncionario.Name = "cbFuncionario";
            this.cbFuncionario.Size = new Size(240, 21);
            this.cbFuncionario.TabIndex = 3;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(20, 162);
            this.label3.Name = "label3";
            this.label3.Text = "Caixa nº:";
            this.txtCaixa.Location = new Point(120, 158);
            this.txtCaixa.Name = "txtCaixa";
            this.txtCaixa.Size = new Size(80, 20);
            this.txtCaixa.TabIndex = 4;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(20, 197);
            this.label4.Name = "label4";
            this.label4.Text = "Situação:";
            this.cbSituacao.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbSituacao.Location = new Point(120, 193);
            this.cbSituacao.Name = "cbSituacao";
            this.cbSituacao.Size = new Size(160, 21);
            this.cbSituacao.TabIndex = 5;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(404, 240);
            this.Controls.Add(this.ckbPeriodo);
            this.Controls.Add(this.dtInicial);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dtFinal);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbFuncionario);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtCaixa);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbSituacao);
            this.Controls.Add(this.tlsMenu);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFiltroCaixas";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Filtro Caixas - Weltalor";
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
