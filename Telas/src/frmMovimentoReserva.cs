/*
 * Records one manual movement on a cash reserve and shows that reserve's current balance to users
 * whose privilege allows it. The constructor fills the reserve, destination and type combos, then
 * wires their change handlers. Changing the reserve refreshes the balance label through
 * exibeSaldo, and changing the type shows the destination combo only for a transfer. Gravar checks
 * the input and turns the chosen type into one ReservaMovimento.GravaMovimento call. The form
 * closes only after that call succeeds.
 */
using AcessoBD;
using BLL;
using CustomControls;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Manual entry on a cash reserve (movimento_reserva): money put in, money taken out, or a
    /// transfer from one reserve to another (two rows through ReservaMovimento.GravaMovimento).
    /// The running balance of each row is kept by the database.
    /// </summary>
    public class frmMovimentoReserva : FormCustom
    {
        /// <summary>
        /// These texts are both the items of cbTipo and the case labels in Gravar, so a change here
        /// changes both at once.
        /// </summary>
        private const string ENTRADA = "Entrada", SAIDA = "Saída", TRANSFERENCIA = "Transferência";

        /// <summary>
        /// This single instance serves both the balance query in exibeSaldo and the write in
        /// Gravar.
        /// </summary>
        private ReservaMovimento objReservaMov = new ReservaMovimento();

        private IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnGravar;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label lblDestino;
        private ComboBoxCustom cbReserva;
        private ComboBoxCustom cbTipo;
        private ComboBoxCustom cbDestino;
        private TextBoxCustom txtValor;
        private TextBoxCustom txtDescricao;
        private Label lblSaldo;

        public frmMovimentoReserva()
        {
            InitializeComponent();
            cbTipo.Items.AddRange(new object[] { ENTRADA, SAIDA, TRANSFERENCIA });
            // Each combo gets its own getAll() result: two combos bound to one list object would
            // share a position under WinForms binding and move together.
            cbReserva.DataSource = Reserva.getAll();
            cbReserva.DisplayMember = "desc_reserva";
            cbReserva.ValueMember = "cod_reserva";
            cbDestino.DataSource = Reserva.getAll();
            cbDestino.DisplayMember = "desc_reserva";
            cbDestino.ValueMember = "cod_reserva";
            // Handlers are attached only after both DataSources are set, so binding the first row
            // does not run exibeSaldo before the form is ready.
            cbReserva.SelectedIndexChanged += new EventHandler(cbReserva_SelectedIndexChanged);
            cbTipo.SelectedIndexChanged += new EventHandler(cbTipo_SelectedIndexChanged);
            // Selecting "Entrada" fires cbTipo_SelectedIndexChanged, which hides the destination
            // controls from the start.
            cbTipo.SelectedIndex = 0;
            // This is called explicitly because the reserve combo already selected its first row
            // before its handler was attached.
            exibeSaldo();
        }

        private void cbTipo_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblDestino.Visible = cbDestino.Visible = cbTipo.Text == TRANSFERENCIA;
        }

        private void cbReserva_SelectedIndexChanged(object sender, EventArgs e)
        {
            exibeSaldo();
        }

        /// <summary>
        /// Reserve 1 (the central cash) shows its balance only to users with
        /// senha_pagar_caixa_central, the others only with senha_pagar_conta_reserva, as when paying
        /// a bill from a reserve.
        /// </summary>
        private void exibeSaldo()
        {
            // While binding is still being set up, SelectedValue can be the whole DataRowView
            // instead of cod_reserva; the label is then left empty.
            if (cbReserva.SelectedValue == null || cbReserva.SelectedValue is DataRowView)
            {
                lblSaldo.Text = string.Empty;
                return;
            }
            int cod = Convert.ToInt32(cbReserva.SelectedValue);
            cliente usuario = frmLogin.ObjUltimoCliente;
            // Reserve code 1 needs OperaCofreInterno and any other code needs OperaOutrasReservas;
            // with no logged-in user the balance is never shown.
            bool pode = usuario != null && (cod == 1 ? usuario.getPrivilegio(privilegios.privilegiosIndex.OperaCofreInterno)
                : usuario.getPrivilegio(privilegios.privilegiosIndex.OperaOutrasReservas));
            // The balance is shown with two decimals, for example 1234.5 becomes 1234.50 with the
            // culture's decimal separator.
            lblSaldo.Text = pode ? "Saldo Atual: R$ " + objReservaMov.Saldo(cod).ToString("0.00") : "Saldo Atual Não Disponivel";
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            try
            {
                Gravar();
                MessageBox.Show("Lançamento gravado com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The form closes only on success; on any exception it stays open with the input
                // intact.
                Close();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// The value is typed positive; a withdrawal is stored negative, and a transfer takes it
        /// from the chosen reserve and adds it to the destination.
        /// </summary>
        public void Gravar()
        {
            // Example: 50,00 typed with "Saída" reaches the database as -50; with "Transferência"
            // it goes as +50 to the destination.
            decimal valor = txtValor.DecimalValue;
            // A negative SelectedIndex means no reserve is selected.
            if (cbReserva.SelectedIndex < 0)
                throw new Exception("Selecione a reserva!");
            if (valor <= 0)
                throw new Exception("Valor inválido!");
            if (string.IsNullOrWhiteSpace(txtDescricao.Text))
                throw new Exception("Informe a descrição!");
            int cod = Convert.ToInt32(cbReserva.SelectedValue);
            string desc = txtDescricao.Text.Trim();
            switch (cbTipo.Text)
            {
                case ENTRADA:
                    objReservaMov.GravaMovimento(cod, AcessoBD.FormataBD.Decimal(valor), desc);
                    break;
                case SAIDA:
                    objReservaMov.GravaMovimento(cod, AcessoBD.FormataBD.Decimal(-valor), desc);
                    break;
                case TRANSFERENCIA:
                    // The destination is only checked for a transfer, because the combo is hidden
                    // for the other types.
                    if (cbDestino.SelectedIndex < 0)
                        throw new Exception("Selecione a reserva de destino!");
                    int destino = Convert.ToInt32(cbDestino.SelectedValue);
                    if (destino == cod)
                        throw new Exception("A reserva de destino deve ser diferente da origem!");
                    // The origin reserve code is passed as the last argument, and the amount stays
                    // positive.
                    objReservaMov.GravaMovimento(destino, AcessoBD.FormataBD.Decimal(valor), desc, cod);
                    break;
                default:
                    // This case is reached when cbTipo has no selection and its text matches none
                    // of the three constants.
                    throw new Exception("Selecione o tipo do lançamento!");
            }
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
            this.btnGravar = new ToolStripButton();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.lblDestino = new Label();
            this.cbReserva = new ComboBoxCustom();
            this.cbTipo = new ComboBoxCustom();
            this.cbDestino = new ComboBoxCustom();
            this.txtValor = new TextBoxCustom();
            this.txtDescricao = new TextBoxCustom();
            this.lblSaldo = new Label();
            this.tlsMenu.SuspendLayout();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[] { this.btnSair, this.toolStripSeparator1, this.btnGravar });
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            this.tlsMenu.Size = new Size(424, 40);
            this.btnSair.Name = "btnSair";
            this.btnSair.Text = "&Sair";
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.btnGravar.Name = "btnGravar";
            this.btnGravar.Text = "&Gravar";
            this.btnGravar.Click += new EventHandler(btnGravar_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 58);
            this.label1.Text = "Reserva:";
            this.cbReserva.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbReserva.Location = new Point(110, 54);
            this.cbReserva.Name = "cbReserva";
            this.cbReserva.Size = new Size(200, 21);
            this.cbReserva.TabIndex = 0;
            this.lblSaldo.Location = new Point(110, 78);
            this.lblSaldo.Name = "lblSaldo";
            this.lblSaldo.Size = new Size(300, 18);
            this.lblSaldo.ForeColor = SystemColors.HotTrack;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 106);
            this.label2.Text = "Tipo:";
            this.cbTipo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbTipo.Location = new Point(110, 102);
            this.cbTipo.Name = "cbTipo";
            this.cbTipo.Size = new Size(200, 21);
            this.cbTipo.TabIndex = 1;
            this.lblDestino.AutoSize = true;
            this.lblDestino.Location = new Point(12, 136);
            this.lblDestino.Name = "lblDestino";
            this.lblDestino.Text = "Destino:";
            this.cbDestino.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDestino.Location = new Point(110, 132);
            this.cbDestino.Name = "cbDestino";
            this.cbDestino.Size = new Size(200, 21);
            this.cbDestino.TabIndex = 2;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 166);
            this.label3.Text = "Valor:";
            this.txtValor.DecimalConverte = true;
            this.txtValor.DecimalFormat = "0.00";
            this.txtValor.Location = new Point(110, 162);
            this.txtValor.Name = "txtValor";
            this.txtValor.Size = new Size(100, 20);
            this.txtValor.TabIndex = 3;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 196);
            this.label4.Text = "Descrição:";
            this.txtDescricao.Location = new Point(110, 192);
            this.txtDescricao.MaxLength = 255;
            this.txtDescricao.Name = "txtDescricao";
            this.txtDescricao.Size = new Size(300, 20);
            this.txtDescricao.TabIndex = 4;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(424, 228);
            this.Controls.AddRange(new Control[] { this.txtDescricao, this.label4, this.txtValor, this.label3, this.cbDestino, this.lblDestino,
                this.cbTipo, this.label2, this.lblSaldo, this.cbReserva, this.label1, this.tlsMenu });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmMovimentoReserva";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Lançamento em Reserva - Weltalor";
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
