/*
 * Shows a payment movement reloaded through caixaDAO with its net total, and builds one label and
 * numeric box per currency from the cashier controller. Each box edit writes into the matching
 * pagamentos entry and recomputes the paid and change labels. OK saves the new list locally and,
 * when movimentoNuvem returns a positive count, also sends a trimmed copy through the API before
 * setting Confirma and closing. Shown closes the form for unsupported movement types or when the
 * movement has no payments.
 */
using AcessoBD;
using API;
using BLL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Caixa
{
    public partial class frmMudaPagamentos : FormCustom
    {
        bool confirma;
        movimento objMov; 
        
        List<TextBoxCustom> listTxts;
        List<movimento_moeda> pagamentos;
        decimal total;

        public bool Confirma { get => confirma; set => confirma = value; }

        public frmMudaPagamentos(CTRL.ControlerCaixa objCaixa)
        {
            InitializeComponent();
            this.RoundedBorder();
            this.setDegradeConfig();
            objMov = caixaDAO.getMovimento(2,objCaixa.ObjMovimentoPago.Cod_mov);

            // Change entries count negatively. Example: payments of 100.00 plus a change entry of
            // 4.56 give a total of 95.44.
            total = objMov.ObjListMovimentoMoeda.Sum(p=> p.isTroco() ? -p.Valor : p.Valor);
            lblTotal.Text = "Total: " + total.ToString("0.00");
            pagamentos = new List<movimento_moeda>();

            // Each row moves down by altL + margem = 58 pixels, so rows start at y = 20, 78, 136
            // and so on.
            int y = 20;
            int altL = 38;
            int margem = 20;  
            
            listTxts = new List<TextBoxCustom>();
            foreach (moeda m in objCaixa.getMoedas())
            {
                // Every currency gets a zero-valued entry, so T_TextChanged can always find one by
                // the moeda object stored in the box's Tag.
                pagamentos.Add(new movimento_moeda(m, 0));

                Label l = new Label();
                l.Font = new Font("Microsoft Sans Serif", 20.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
                l.Location = new Point(10, y);
                l.Size = new Size(200, altL);
                l.TabIndex = 0;
                l.Text = m.Desc_moeda + ":";
                l.TextAlign = ContentAlignment.MiddleRight;
                l.ForeColor = Color.LightGray;

                TextBoxCustom t = new TextBoxCustom();

                t.setTecladoNumerico();
                t.Cor = true;
                t.DecimalConverte = true;
                t.DecimalFormat = "0.00";
                t.Font = new Font("Microsoft Sans Serif", 20.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
                t.Location = new Point(220, y);
                t.Size = new Size(115, altL);
                t.TabIndex = 1;
                t.TabSend = true;
                t.Tag = m;
                // The entry was added above, so if assigning Text raises TextChanged, the
                // handler's Find already succeeds.
                t.TextChanged += new EventHandler(T_TextChanged);
                t.Text = "0,00";
                listTxts.Add(t);

                splitContainer1.Panel2.Controls.Add(l);
                splitContainer1.Panel2.Controls.Add(t);
                y += altL + margem;
            }
        }

        private void T_TextChanged(object sender, EventArgs e){
            TextBoxCustom txt = (TextBoxCustom)sender;

            // The entry is matched by reference to the same moeda object used as Tag, not by any
            // code or description.
            pagamentos.Find(p => p.ObjMoeda == (moeda)txt.Tag).Valor = txt.DecimalValue; ;

            decimal pg = pagamentos.Sum(p => p.Valor);
            // A negative result means the customer has underpaid, and the change label is left
            // blank. Example: total 95.44 with 100.00 paid gives 4.56, while 90.00 paid gives
            // -5.44 and shows nothing.
            decimal tr = pg - total;

            lblPago.Text = "Pago: " + pg.ToString("0.00");
            lblTroco.Text = "Troco: " + (tr < decimal.Zero ? "" : tr.ToString("0.00"));

        }

        private async void btnOk_Click(object sender, EventArgs e)
        {
            // The button stays disabled across the await, so a click or F5 during the save does
            // nothing. The finally block re-enables it on both paths.
            btnOk.Enabled = false;
            try
            {
                caixaDAO.mudaFormasPagamento(objMov,pagamentos);

                // Before sending, items are cleared, only entries with a value above zero are
                // kept, and each one is linked back to objMov.
                if(caixaDAO.movimentoNuvem(objMov.Cod_mov) > 0){
                    objMov.ObjPedido.ObjItens = new List<item>();
                    objMov.ObjListMovimentoMoeda = pagamentos.Where(p=> p.Valor > 0).ToList();                    
                    objMov.ObjListMovimentoMoeda.ForEach(p=>p.ObjMov = objMov);

                    await APIWeltalor.movimentoMudaPagamentos(objMov);
                 }

                // Confirma is set only after both saves succeed. An exception leaves it false and
                // keeps the form open.
                confirma = true;
                this.Close();
            }
            catch (Exception ex){    
                TelasComuns.ReportaUsuario.Show(ex);
            }
            finally{
                btnOk.Enabled = true;
            }      
        }

        private void btnCancelar_Click(object sender, EventArgs e){
            this.Close();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Esc and F5 go through the buttons' own click paths. F5 matches btnOk's Atalho.
            if(keyData == Keys.Escape){
                btnCancelar.PerformClick();
                return true;
            } else if(keyData == Keys.F5){
                btnOk.PerformClick();
                return true;
            } 

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void frmMudaPagamentos_Shown(object sender, EventArgs e)
        {
            if(!(objMov.Cod_tipo_mov == 1 || objMov.Cod_tipo_mov == 2 || objMov.Cod_tipo_mov == 3 )){
                TelasComuns.ReportaUsuario.ShowAviso("Essa operação só é permitida para\r\nvendas a vista, correntista e recebimento de correntista.");
                this.Close();
            }

            if(objMov.ObjListMovimentoMoeda.Count == 0){
                TelasComuns.ReportaUsuario.ShowAviso("Esse movimento não possui formas de pagamento.\r\nNão é possível realizar a alteração.");
                this.Close();
            }
        }
    }
}
