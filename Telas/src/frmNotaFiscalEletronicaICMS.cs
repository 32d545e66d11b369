/*
 * Edits the ICMS data of one NF-e item. The constructor fills the CST list with nothing selected.
 * Load selects the item's CST, copies the model into the boxes, and only then allows
 * recalculation. After that, leaving a numeric box or toggling a checkbox calls changed(). That
 * method rebuilds the model either from the rates (automatic) or from every box (manual), then
 * exibe() redraws all boxes from the model. Closing copies back only the purchase-order and
 * retained-ST fields.
 */
using BLL;
using CustomControls;
using System;
using System.Windows.Forms;

namespace Telas
{
    public partial class frmNotaFiscalEletronicaICMS : FormCustom
    {
        nfe objNFe;
        itemNFe objItem;
        ICMS objIcms;
        /// <summary>
        /// Stays true until Load has filled the boxes. While it is true, changed() returns at once,
        /// so events raised by the constructor or by selecting the CST cannot feed unfilled text
        /// into Convert.ToDecimal.
        /// </summary>
        bool onLoad = true;

        public frmNotaFiscalEletronicaICMS(nfe objNFe, itemNFe objItem)
        {
            InitializeComponent();
            // Setting Checked here already raises ckbNormal_CheckedChanged; onLoad makes that call
            // a no-op.
            ckbNormal.Checked = Configuracao.objUser.getRegimeNormal();
            cbIcmsCST.DataSource = Configuracao.getICMS_CST();
            cbIcmsCST.ValueMember = "getFormatado";
            // objIcms is still null at this point, so any SelectedIndexChanged raised by binding
            // is skipped by the null guard in cbIcmsCST_SelectedIndexChanged.
            cbIcmsCST.SelectedIndex = -1;
            this.objNFe = objNFe;
            this.objItem = objItem;
            objIcms = objItem.ObjFisco.ObjICMS;
        }

        private void frmNotaFiscalEletronicaICMS_Load(object sender, EventArgs e)
        {
            // Runs while onLoad is true: visibility is set for the item's CST, but changed() does
            // not recompute.
            cbIcmsCST.setItemSubstring(objIcms.CST);
            exibe();
            onLoad = false;
            // These boxes are filled after onLoad is cleared. exibe() does not touch them, so only
            // this line and user edits set them.
            txtVIPIDevol.Text = objItem.VIPIDevol.ToString("0.00");
            txtVBCSTRet.Text = objIcms.VBCSTRet.ToString("0.00");
            txtVICMSSTRet.Text = objIcms.VICMSSTRet.ToString("0.00");
            txtPedidoCompra.Text = objItem.PedidoCompra;
            txtPedidoCompraItem.Text = objItem.PedidoCompraItem.ToString();
        }

        /// <summary>
        /// Only these four values are written back here. Every other field reaches the model
        /// earlier, through changed() or txtVIPIDevol_TextChanged.
        /// </summary>
        private void frmNotaFiscalEletronicaICMS_FormClosed(object sender, FormClosedEventArgs e)
        {
            objItem.PedidoCompra = txtPedidoCompra.Text;
            objItem.PedidoCompraItem = txtPedidoCompraItem.IntegerValue;
            objIcms.VBCSTRet = txtVBCSTRet.DecimalValue;
            objIcms.VICMSSTRet = txtVICMSSTRet.DecimalValue;
        }

        /// <summary>
        /// In automatic mode the value and base boxes are disabled, leaving only rates editable.
        /// This also fires when exibe() assigns Checked from the model.
        /// </summary>
        private void ckbAutomatico_CheckedChanged(object sender, EventArgs e)
        {
            objItem.ObjFisco.Automatico = ckbAutomatico.Checked;
            txtVBCOutros.Enabled =
            txtVCredICMSSN.Enabled =
            txtVFCPST.Enabled =
            txtVBCFCPST.Enabled =
            txtVFCP.Enabled =
            txtVBCFCP.Enabled =
            txtVICMSUFRemet.Enabled =
            txtVBCUFDest.Enabled =
            txtVICMS.Enabled =
            txtVBCST.Enabled =
            txtVICMSST.Enabled =
            txtPICMSInterPart.Enabled =
            txtVFCPUFDest.Enabled =
            txtVICMSUFDest.Enabled =
            txtVBC.Enabled =
            txtPICMSInter.Enabled =
            txtPICMSUFDest.Enabled = !ckbAutomatico.Checked;
        }

        /// <summary>
        /// Each group's visibility comes from the ICMS object for the newly stored CST. If the ST
        /// group is shown but the normal group is not, the normal group is forced visible with its
        /// checkbox shown but disabled.
        /// </summary>
        private void cbIcmsCST_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbIcmsCST.SelectedIndex >= 0 && objIcms != null)
            {
                objIcms.CST = cbIcmsCST.getTextSubstring(3).TrimEnd();
                ckbNormal.Enabled = true;
                ckbNormal.Visible = objIcms.form_normal_opicional();
                gbNormal.Visible = gbFCP.Visible = objIcms.form_destaca_Normal();
                gbST.Visible = gbFCPST.Visible = objIcms.form_destaca_ST();
                gbSTRet.Visible = objIcms.form_destaca_STRET();
                gbSN.Visible = objIcms.form_destaca_Credito_SN();
                lblPRedBC.Visible = txtPRedBC.Visible = objIcms.form_destaca_pRedBC();
                lblVBCFCP.Visible = txtVBCFCP.Visible = objIcms.xml_destaca_VBCFCP();
                if (gbST.Visible && !gbNormal.Visible)
                {
                    gbNormal.Visible = true;
                    ckbNormal.Visible = true;
                    ckbNormal.Enabled = false;
                }
                gbPartilha.Visible = objIcms.form_destaca_Partilha();
                changed();
                setSizeFromControls(tabICMS, false, 28, 70);
            }
        }

        private void ckbNormal_CheckedChanged(object sender, EventArgs e)
        {
            changed();
        }

        /// <summary>
        /// TryParse leaves valor at 0 on failure, so text that does not parse becomes "0.00" before
        /// changed() reads it.
        /// </summary>
        private void txt_Leave(object sender, EventArgs e)
        {
            var txt = (TextBox)sender;
            decimal.TryParse(txt.Text, out decimal valor);
            txt.Text = valor.ToString("0.00");
            changed();
        }

        /// <summary>
        /// Automatic mode passes only the checkbox and the rate boxes, parsed with
        /// Convert.ToDecimal. Manual mode passes the raw text of every box. Either way, exibe()
        /// then overwrites all boxes with the model's values.
        /// </summary>
        void changed()
        {
            if (onLoad)
            {
                return;
            }

            if (ckbAutomatico.Checked)
            {
                objIcms.destaca(
                    ckbNormal.Checked,
                    Convert.ToDecimal(txtPRedBC.Text),
                    Convert.ToDecimal(txtPICMS.Text),
                    Convert.ToDecimal(txtPMVA.Text),
                    Convert.ToDecimal(txtPICMSST.Text),
                    Convert.ToDecimal(txtPCredSN.Text),
                    Convert.ToDecimal(txtPFCPUFDest.Text),
                    Convert.ToDecimal(txtPFCP.Text),
                    Convert.ToDecimal(txtPFCPST.Text));
            }
            else
            {
                objItem.ObjFisco.destacaManual(ckbAutomatico.Checked,
                   txtVBCOutros.Text,
                   ckbNormal.Checked,
                   txtVBC.Text,
                   txtPICMS.Text,
                   txtVICMS.Text,
                   txtPMVA.Text,
                   txtVBCST.Text,
                   txtPICMSST.Text,
                   txtVICMSST.Text,
                   txtPCredSN.Text,
                   txtVCredICMSSN.Text,
                   txtVBCUFDest.Text,
                   txtPFCPUFDest.Text,
                   txtPICMSInterPart.Text,
                   txtVFCPUFDest.Text,
                   txtVICMSUFDest.Text,
                   txtVICMSUFRemet.Text,
                   txtVBCFCP.Text,
                   txtPFCP.Text,
                   txtVFCP.Text,
                   txtVBCFCPST.Text,
                   txtPFCPST.Text,
                   txtVFCPST.Text);
            }
            exibe();
        }

        /// <summary>
        /// Assigning the two checkboxes raises CheckedChanged whenever the value differs. For
        /// ckbNormal that calls changed() again, which ends in another exibe().
        /// </summary>
        void exibe()
        {
            ckbAutomatico.Checked = objItem.ObjFisco.Automatico;
            ckbNormal.Checked = objIcms.IcmsNormal;
            txtPRedBC.Text = objIcms.PRedBC.ToString("0.00");
            txtVBC.Text = objIcms.BaseRed.ToString("0.00");
            txtPICMS.Text = objIcms.PICMS.ToString("0.00");
            txtVICMS.Text = objIcms.VICMS.ToString("0.00");
            txtVBCFCP.Text = objIcms.VBCFCP.ToString("0.00");
            txtPFCP.Text = objIcms.PFCP.ToString("0.00");
            txtVFCP.Text = objIcms.VFCP.ToString("0.00");
            txtPMVA.Text = objIcms.PMVA.ToString("0.00");
            txtVBCST.Text = objIcms.VBCST.ToString("0.00");
            txtVBCFCPST.Text = objIcms.VBCFCPST.ToString("0.00");
            txtPFCPST.Text = objIcms.PFCPST.ToString("0.00");
            txtVFCPST.Text = objIcms.VFCPST.ToString("0.00");
            txtPICMSST.Text = objIcms.PICMSST.ToString("0.00");
            txtVICMSST.Text = objIcms.VICMSST.ToString("0.00");
            txtPCredSN.Text = objIcms.PCredSN.ToString("0.00");
            txtVCredICMSSN.Text = objIcms.VCredICMSSN.ToString("0.00");
            txtVBCUFDest.Text = objIcms.VBCUFDest.ToString("0.00");
            txtPFCPUFDest.Text = objIcms.PFCPUFDest.ToString("0.00");
            // The destination-rate box is filled from PICMSST, and the inter-state box on the next
            // line from PICMS.
            txtPICMSUFDest.Text = objIcms.PICMSST.ToString("0.00");
            txtPICMSInter.Text = objIcms.PICMS.ToString("0.00");
            txtPICMSInterPart.Text = objIcms.PICMSInterPart.ToString("0.00");
            txtVFCPUFDest.Text = objIcms.VFCPUFDest.ToString("0.00");
            txtVICMSUFDest.Text = objIcms.VICMSUFDest.ToString("0.00");
            txtVICMSUFRemet.Text = objIcms.VICMSUFRemet.ToString("0.00");
            txtVBCOutros.Text = objItem.ObjFisco.VBC.ToString("0.00");
        }

        /// <summary>
        /// By the time Click runs, Checked already holds the new state. Only switching to automatic
        /// recomputes the base from the item and the note before recalculating.
        /// </summary>
        private void ckbAutomatico_Click(object sender, EventArgs e)
        {
            if (ckbAutomatico.Checked)
            {
                objItem.ObjFisco.setVBC(objItem.getBaseCalculo(), objItem, objNFe);
                changed();
            }
        }

        private void txtVIPIDevol_TextChanged(object sender, EventArgs e)
        {
            objItem.VIPIDevol = txtVIPIDevol.DecimalValue;
        }

        private void tabControl2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl2.SelectedIndex == 1)
            {
                // Applies only to the "Outros" tab (index 1). A form 250 high grows to 310; a
                // taller form keeps its height.
                if (Size.Height < 310)
                {
                    Size = new System.Drawing.Size(Size.Width, 310);
                }
            }
        }

        private void txtPST_Leave(object sender, EventArgs e)
        {
            // txt_Leave runs changed() before PST is stored, so that recalculation still sees the
            // previous PST.
            txt_Leave(sender, e);
            objIcms.PST = txtPST.DecimalValue;
        }

        private void txtVICMSSubstituto_Leave(object sender, EventArgs e)
        {
            // As in txtPST_Leave, the recalculation runs before VICMSSubstituto is updated.
            txt_Leave(sender, e);
            objIcms.VICMSSubstituto = txtVICMSSubstituto.DecimalValue;
        }
    }
}
