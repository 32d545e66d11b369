/*
 * A form that records the payment of one instalment of a conta. The constructor fills the labels
 * from item i and binds the origin list and the open-register list. Choosing an origin either
 * shows the register picker (for "Caixa") or previews the reserve balance, with MostraCaixas
 * swapping between the two. Pagar writes the document, date, origin and value onto the item and
 * hands it to contaDAO.baixaItem before closing. The item at index i and the saldo field are the
 * state the handlers share.
 */
using AcessoBD;
using BLL;
using CustomControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#nullable disable
namespace Telas;

/// <summary>
/// Edits instalment i of the given conta in place. Document, date, value and paying source are
/// written onto that item, then passed to contaDAO.baixaItem.
/// </summary>
public class frmContaBaixar : FormCustom
{
  /// <summary>
  /// Set only in cbOrigem_SelectedIndexChanged, where it ends as the reserve balance minus the
  /// instalment value.
  /// </summary>
  private decimal saldo;
  private int i;
  private conta objConta;
  private ReservaMovimento objReservaMov;
  private IContainer components;
  private ComboBox cbCaixas;
  private ToolStrip tlsMenu;
  private ToolStripButton btnSair;
  private ToolStripSeparator toolStripSeparator1;
  private ToolStripButton btnBaixar;
  private ComboBox cbOrigem;
  private Label label1;
  private Label lblCaixa;
  private Label lblSaldoA;
  private Label lblSaldoN;
  private Label label2;
  private TextBoxCustom txtDoc;
  private Label label3;
  private DateTimePickerCustom dtPagamento;
  private Label label4;
  private TextBoxCustom txtValor;
  private Label label5;
  private Label lblDataVenc;
  private Label lblParcela;
  private Label label7;

  /// <summary>
  /// i must be a valid index into objConta.ObjItens; every handler reads and writes that item.
  /// </summary>
  public frmContaBaixar(conta objConta, int i)
  {
    this.objConta = objConta;
    this.i = i;
    this.InitializeComponent();
    this.lblParcela.Text = "Nº " + ((int) objConta.ObjItens[i].Numero_parcela_ci).ToString();
    this.txtDoc.Text = objConta.ObjItens[i].Numero_ci;
    // Formatted with the current culture, which is the same culture txtValor_Leave parses with, so
    // the text round-trips.
    this.txtValor.Text = objConta.ObjItens[i].Valor_ci.ToString("0.00");
    this.lblDataVenc.Text = objConta.ObjItens[i].Data_vencimento_ci.ToString("dd/MM/yyyy");
    this.cbOrigem.DataSource = (object) contaDAO.Origens();
    this.cbOrigem.DisplayMember = "desc_reserva";
    this.cbOrigem.ValueMember = "cod_reserva";
    this.cbCaixas.DataSource = (object) contaDAO.CaixasAbertos();
    this.cbCaixas.DisplayMember = "num_cx";
    this.cbCaixas.ValueMember = "num_abt_cx";
    // Binding a DataSource selects the first row, so both combos are reset to -1 and nothing is
    // preselected.
    ComboBox cbOrigem = this.cbOrigem;
    int index = this.cbCaixas.SelectedIndex = -1;
    cbOrigem.SelectedIndex = index;
    this.objReservaMov = new ReservaMovimento();
    // Starts with the balance labels shown and the register picker hidden until "Caixa" is chosen.
    this.MostraCaixas(false);
  }

  private void btnSair_Click(object sender, EventArgs e) => this.Close();

  private void btnBaixar_Click(object sender, EventArgs e)
  {
    // Pagar does nothing until an origin is chosen and the user answers Yes.
    if (this.cbOrigem.SelectedIndex <= -1 || this.cbOrigem.Text == "Caixa" && this.cbCaixas.SelectedIndex <= -1 || MessageBox.Show("Tem certeza que deseja pagar esta conta?", "Aviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
      return;
    // Stays 0 for every reserve origin.
    int num = 0;
    // Only the "Caixa" origin passes an opened register id (num_abt_cx); reserves pass 0.
    if (this.cbOrigem.Text == "Caixa")
      num = Convert.ToInt32(this.cbCaixas.SelectedValue);
    // The reserva is built from the origin's cod_reserva value as text and its displayed
    // description.
    this.objConta.ObjItens[this.i].ObjReserva = new reserva(this.cbOrigem.SelectedValue.ToString(), this.cbOrigem.Text);
    // These writes, and the value stored on leaving txtValor, change the caller's item before
    // baixaItem runs.
    this.objConta.ObjItens[this.i].Numero_ci = this.txtDoc.Text;
    this.objConta.ObjItens[this.i].Data_pagamento_ci = this.dtPagamento.Value;
    // Called directly because clicking a ToolStrip button need not take focus from txtValor. That
    // focus change is what would raise Leave, so without this call a freshly typed value would not
    // reach Valor_ci before baixaItem.
    this.txtValor_Leave(sender, e);
    // The register id is 0 unless the origin is "Caixa", and the item is passed together with its
    // owning conta.
    contaDAO.baixaItem(false, this.objConta, this.objConta.ObjItens[this.i], num);
    this.Close();
  }

  private void cbOrigem_SelectedIndexChanged(object sender, EventArgs e)
  {
    // The cash-register origin is recognised by its display text.
    if (this.cbOrigem.Text == "Caixa")
    {
      // Items come from contaDAO.CaixasAbertos, so a count of zero means that call returned no
      // rows.
      if (this.cbCaixas.Items.Count <= 0)
      {
        // With no open register the origin choice is cleared, so Pagar stays disabled.
        this.cbOrigem.SelectedIndex = -1;
        int num = (int) MessageBox.Show("Não existe nenhum caixa aberto!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }
      this.MostraCaixas(true);
    }
    else
    {
      // Any failure while reading the balance is ignored, and the labels keep their previous text.
      try
      {
        // The balance is read before the privilege check, so a failing Saldo call skips both label
        // branches.
        this.saldo = this.objReservaMov.Saldo(Convert.ToInt32(this.cbOrigem.SelectedValue));
        int int32 = Convert.ToInt32(this.cbOrigem.SelectedValue);
        // Reserve 1 needs OperaCofreInterno and higher codes need
        // OperaOutrasReservas. Without the privilege the balance is hidden but still
        // computed.
        if (int32 == 1 && frmLogin.ObjUltimoCliente.getPrivilegio(privilegios.privilegiosIndex.OperaCofreInterno) || int32 > 1 && frmLogin.ObjUltimoCliente.getPrivilegio(privilegios.privilegiosIndex.OperaOutrasReservas))
        {
          this.lblSaldoA.Text = "Saldo Atual: R$ " + this.saldo.ToString("0.00");
          // The value is taken when the origin is picked, so a balance of 500.00 and a value of
          // 120.00 shows 380.00. Editing the value afterwards does not refresh it.
          this.saldo -= this.objConta.ObjItens[this.i].Valor_ci;
          this.lblSaldoN.Text = "Novo Saldo: R$ " + this.saldo.ToString("0.00");
        }
        else
        {
          this.lblSaldoA.Text = "Saldo Atual Não Disponivel";
          this.saldo -= this.objConta.ObjItens[this.i].Valor_ci;
          this.lblSaldoN.Text = "Novo Saldo Não Disponivel";
        }
        // Runs only when no exception occurred, which switches the view back from the register
        // picker to the balance labels.
        this.MostraCaixas(false);
      }
      catch
      {
      }
    }
  }

  /// <summary>
  /// The register picker and the balance labels share the same area, so only one set is shown.
  /// </summary>
  private void MostraCaixas(bool mostra)
  {
    this.cbCaixas.Visible = this.lblCaixa.Visible = mostra;
    this.lblSaldoA.Visible = this.lblSaldoN.Visible = !mostra;
  }

  private void txtValor_Leave(object sender, EventArgs e)
  {
    decimal result;
    // Only a positive number is kept. Otherwise the text stays as typed and Valor_ci keeps its
    // last accepted amount.
    if (!decimal.TryParse(this.txtValor.Text, out result) || !(result > 0M))
      return;
    // Rewrites accepted input in two-decimal form, so 120.5 becomes 120.50 in the current culture.
    this.txtValor.Text = result.ToString("0.00");
    this.objConta.ObjItens[this.i].Valor_ci = result;
  }

  /// <summary>
  /// Releases the designer components container before the base form disposes its controls.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  /// <summary>
  /// Designer layout. lblSaldoA sits over cbCaixas, and lblSaldoN sits below it, which is why
  /// MostraCaixas never shows both sets. The Click, SelectedIndexChanged and Leave handlers are
  /// wired here, and none of them can fire before this runs.
  /// </summary>
  private void InitializeComponent()
  {
    ComponentResourceManager resources = new ComponentResourceManager(typeof (frmContaBaixar));
    this.cbCaixas = new ComboBox();
    this.tlsMenu = new ToolStrip();
    this.btnSair = new ToolStripButton();
    this.toolStripSeparator1 = new ToolStripSeparator();
    this.btnBaixar = new ToolStripButton();
    this.cbOrigem = new ComboBox();
    this.label1 = new Label();
    this.lblCaixa = new Label();
    this.lblSaldoA = new Label();
    this.lblSaldoN = new Label();
    this.label2 = new Label();
    this.txtDoc = new TextBoxCustom();
    this.label3 = new Label();
    this.dtPagamento = new DateTimePickerCustom();
    this.label4 = new Label();
    this.txtValor = new TextBoxCustom();
    this.label5 = new Label();
    this.lblDataVenc = new Label();
    this.lblParcela = new Label();
    this.label7 = new Label();
    this.tlsMenu.SuspendLayout();
    this.SuspendLayout();
    this.cbCaixas.DropDownStyle = ComboBoxStyle.DropDownList;
    this.cbCaixas.Font = new Font("Microsoft Sans Serif", 15.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.cbCaixas.FormattingEnabled = true;
    this.cbCaixas.Location = new Point(447, 196);
    this.cbCaixas.Name = "cbCaixas";
    this.cbCaixas.Size = new Size(247, 33);
    this.cbCaixas.TabIndex = 2;
    this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
    this.tlsMenu.ImeMode = ImeMode.NoControl;
    this.tlsMenu.Items.AddRange(new ToolStripItem[3]
    {
      (ToolStripItem) this.btnSair,
      (ToolStripItem) this.toolStripSeparator1,
      (ToolStripItem) this.btnBaixar
    });
    this.tlsMenu.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
    this.tlsMenu.Location = new Point(0, 0);
    this.tlsMenu.Name = "tlsMenu";
    this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
    this.tlsMenu.Size = new Size(724, 70);
    this.tlsMenu.TabIndex = 10;
    this.btnSair.Image = (Image) resources.GetObject("btnSair.Image");
    this.btnSair.ImageScaling = ToolStripItemImageScaling.None;
    this.btnSair.ImageTransparentColor = Color.Magenta;
    this.btnSair.Name = "btnSair";
    this.btnSair.Overflow = ToolStripItemOverflow.Never;
    this.btnSair.Size = new Size(52, 67);
    this.btnSair.Text = "&Sair";
    this.btnSair.TextAlign = ContentAlignment.BottomCenter;
    this.btnSair.TextImageRelation = TextImageRelation.ImageAboveText;
    this.btnSair.Click += new EventHandler(this.btnSair_Click);
    this.toolStripSeparator1.Name = "toolStripSeparator1";
    this.toolStripSeparator1.Size = new Size(6, 70);
    this.btnBaixar.Image = (Image) resources.GetObject("btnBaixar.Image");
    this.btnBaixar.ImageScaling = ToolStripItemImageScaling.None;
    this.btnBaixar.ImageTransparentColor = Color.Magenta;
    this.btnBaixar.Name = "btnBaixar";
    this.btnBaixar.Size = new Size(52, 67);
    this.btnBaixar.Text = "&Pagar";
    this.btnBaixar.TextImageRelation = TextImageRelation.ImageAboveText;
    this.btnBaixar.Click += new EventHandler(this.btnBaixar_Click);
    this.cbOrigem.DropDownStyle = ComboBoxStyle.DropDownList;
    this.cbOrigem.Font = new Font("Microsoft Sans Serif", 15.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.cbOrigem.FormattingEnabled = true;
    this.cbOrigem.Location = new Point(447, 146);
    this.cbOrigem.Name = "cbOrigem";
    this.cbOrigem.Size = new Size(247, 33);
    this.cbOrigem.TabIndex = 11;
    this.cbOrigem.SelectedIndexChanged += new EventHandler(this.cbOrigem_SelectedIndexChanged);
    this.label1.AutoSize = true;
    this.label1.Font = new Font("Microsoft Sans Serif", 12f);
    this.label1.Location = new Point(377, 153);
    this.label1.Name = "label1";
    this.label1.Size = new Size(64, 20);
    this.label1.TabIndex = 12;
    this.label1.Text = "Origem:";
    this.lblCaixa.AutoSize = true;
    this.lblCaixa.Font = new Font("Microsoft Sans Serif", 12f);
    this.lblCaixa.Location = new Point(368, 203);
    this.lblCaixa.Name = "lblCaixa";
    this.lblCaixa.Size = new Size(73, 20);
    this.lblCaixa.TabIndex = 13;
    this.lblCaixa.Text = "Nº Caixa:";
    this.lblSaldoA.Font = new Font("Microsoft Sans Serif", 16f);
    this.lblSaldoA.ForeColor = SystemColors.HotTrack;
    this.lblSaldoA.Location = new Point(377, 197);
    this.lblSaldoA.Name = "lblSaldoA";
    this.lblSaldoA.Size = new Size(317, 29);
    this.lblSaldoA.TabIndex = 14;
    this.lblSaldoA.Text = "Saldo:";
    this.lblSaldoA.TextAlign = ContentAlignment.MiddleRight;
    this.lblSaldoN.Font = new Font("Microsoft Sans Serif", 16f);
    this.lblSaldoN.ForeColor = Color.LimeGreen;
    this.lblSaldoN.Location = new Point(375, 245);
    this.lblSaldoN.Name = "lblSaldoN";
    this.lblSaldoN.Size = new Size(319, 29);
    this.lblSaldoN.TabIndex = 15;
    this.lblSaldoN.Text = "Saldo:";
    this.lblSaldoN.TextAlign = ContentAlignment.MiddleRight;
    this.label2.AutoSize = true;
    this.label2.Font = new Font("Microsoft Sans Serif", 12f);
    this.label2.Location = new Point(20, 203);
    this.label2.Name = "label2";
    this.label2.Size = new Size(96, 20);
    this.label2.TabIndex = 16;
    this.label2.Text = "Documento:";
    this.txtDoc.Cor = true;
    this.txtDoc.DecimalConverte = false;
    this.txtDoc.DecimalFormat = (string) null;
    this.txtDoc.Font = new Font("Microsoft Sans Serif", 16f);
    this.txtDoc.Location = new Point(124, 196);
    this.txtDoc.Name = "txtDoc";
    this.txtDoc.Size = new Size(182, 32);
    this.txtDoc.TabIndex = 17;
    this.label3.AutoSize = true;
    this.label3.Font = new Font("Microsoft Sans Serif", 12f);
    this.label3.Location = new Point(346, 101);
    this.label3.Name = "label3";
    this.label3.Size = new Size(95, 20);
    this.label3.TabIndex = 18;
    this.label3.Text = "Pagamento:";
    this.dtPagamento.Font = new Font("Microsoft Sans Serif", 15.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.dtPagamento.Format = DateTimePickerFormat.Short;
    this.dtPagamento.Location = new Point(447, 93);
    this.dtPagamento.Name = "dtPagamento";
    this.dtPagamento.Size = new Size(247, 31);
    this.dtPagamento.TabIndex = 19;
    this.label4.AutoSize = true;
    this.label4.Font = new Font("Microsoft Sans Serif", 12f);
    this.label4.Location = new Point(20, 152);
    this.label4.Name = "label4";
    this.label4.Size = new Size(98, 20);
    this.label4.TabIndex = 20;
    this.label4.Text = "Vencimento:";
    this.txtValor.Cor = true;
    this.txtValor.DecimalConverte = false;
    this.txtValor.DecimalFormat = (string) null;
    this.txtValor.Font = new Font("Microsoft Sans Serif", 16f);
    this.txtValor.Location = new Point(124, 246);
    this.txtValor.Name = "txtValor";
    this.txtValor.Size = new Size(182, 32);
    this.txtValor.TabIndex = 23;
    this.txtValor.Leave += new EventHandler(this.txtValor_Leave);
    this.label5.AutoSize = true;
    this.label5.Font = new Font("Microsoft Sans Serif", 12f);
    this.label5.Location = new Point(68, 253);
    this.label5.Name = "label5";
    this.label5.Size = new Size(50, 20);
    this.label5.TabIndex = 22;
    this.label5.Text = "Valor:";
    this.lblDataVenc.BorderStyle = BorderStyle.FixedSingle;
    this.lblDataVenc.Font = new Font("Microsoft Sans Serif", 12f);
    this.lblDataVenc.Location = new Point(124, 146);
    this.lblDataVenc.Name = "lblDataVenc";
    this.lblDataVenc.Size = new Size(182, 32);
    this.lblDataVenc.TabIndex = 24;
    this.lblDataVenc.TextAlign = ContentAlignment.MiddleLeft;
    this.lblParcela.BorderStyle = BorderStyle.FixedSingle;
    this.lblParcela.Font = new Font("Microsoft Sans Serif", 12f);
    this.lblParcela.Location = new Point(122, 95);
    this.lblParcela.Name = "lblParcela";
    this.lblParcela.Size = new Size(182, 32);
    this.lblParcela.TabIndex = 26;
    this.lblParcela.TextAlign = ContentAlignment.MiddleLeft;
    this.label7.AutoSize = true;
    this.label7.Font = new Font("Microsoft Sans Serif", 12f);
    this.label7.Location = new Point(50, 101);
    this.label7.Name = "label7";
    this.label7.Size = new Size(66, 20);
    this.label7.TabIndex = 25;
    this.label7.Text = "Parcela:";
    this.AutoScaleDimensions = new SizeF(6f, 13f);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.ClientSize = new Size(724, 311);
    this.Controls.Add((Control) this.lblParcela);
    this.Controls.Add((Control) this.label7);
    this.Controls.Add((Control) this.lblDataVenc);
    this.Controls.Add((Control) this.txtValor);
    this.Controls.Add((Control) this.label5);
    this.Controls.Add((Control) this.label4);
    this.Controls.Add((Control) this.dtPagamento);
    this.Controls.Add((Control) this.label3);
    this.Controls.Add((Control) this.txtDoc);
    this.Controls.Add((Control) this.label2);
    this.Controls.Add((Control) this.lblSaldoN);
    this.Controls.Add((Control) this.lblCaixa);
    this.Controls.Add((Control) this.label1);
    this.Controls.Add((Control) this.cbOrigem);
    this.Controls.Add((Control) this.tlsMenu);
    this.Controls.Add((Control) this.cbCaixas);
    this.Controls.Add((Control) this.lblSaldoA);
    this.Name = nameof (frmContaBaixar);
    this.StartPosition = FormStartPosition.CenterScreen;
    this.Text = "Baixa Conta - Pallas";
    this.tlsMenu.ResumeLayout(false);
    this.tlsMenu.PerformLayout();
    this.ResumeLayout(false);
    this.PerformLayout();
  }
}
