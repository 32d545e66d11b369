/*
 * Shows the register's pending integrated payment, updated from the controller's worker threads.
 * Each event handler posts to the window's thread with BeginInvoke. There, exibe records the
 * payment, redraws value, status, QR image and buttons, and calls fecha once the payment is paid
 * or canceled. objMov and objPagamento hold the last payment drawn: the Imprimir and Cancelar
 * buttons act on it, and the delete event compares against it. fecha hides the window and frees
 * the QR bitmap, so the one instance from getInstance serves every later payment.
 */
using BLL;
using CTRL;
using CustomControls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Caixa
{
    /// <summary>
    /// Window of an integrated (PIX / SmartTEF) payment of the sale, following the events of the
    /// register's CTRL.ControlerPagamento: the QR code of the payment waiting to be paid, its value
    /// and status. Cancelar asks the provider to cancel it, Imprimir prints the QR, and the window
    /// closes once the payment is paid or deleted. There is one window per register:
    /// getInstance(objPix) makes it the first time, getInstance(null) returns it afterwards.
    /// Closing only hides it.
    /// </summary>
    public class frmPIX : FormCustom
    {
        /// <summary>
        /// Replaced only when missing or disposed, and only that case needs a non-null controller.
        /// </summary>
        private static frmPIX instancia;

        private readonly ControlerPagamento objPix;
        private movimento objMov;
        private movimento_moeda objPagamento;

        private Label lblTitulo;
        private PictureBox pbQRCode;
        private Label lblValor;
        private Label lblStatus;
        private ButtonPDVTouch btnImprimir;
        private ButtonPDVTouch btnCancelar;
        private ButtonPDVTouch btnFechar;

        public static frmPIX getInstance(ControlerPagamento objPix)
        {
            if (instancia == null || instancia.IsDisposed)
            {
                // After the window is disposed, getInstance(null) throws here as well, not only on
                // first use.
                if (objPix == null)
                    throw new Exception("Pagamento integrado não configurado!");
                instancia = new frmPIX(objPix);
            }
            return instancia;
        }

        private frmPIX(ControlerPagamento objPix)
        {
            InitializeComponent();
            RoundedBorder();
            setDegradeConfig();
            this.objPix = objPix;
            objPix.OnPixUpdated += objPix_OnPixUpdated;
            // Status changes share the update handler, so either event redraws the whole payment.
            objPix.OnPixStatusChanged += objPix_OnPixUpdated;
            objPix.OnPixDeleted += objPix_OnPixDeleted;
            objPix.OnPixError += objPix_OnPixError;
            // The handle exists from here on, so the controller's worker threads can post to the
            // window; Mono destroys it when a ShowDialog (the totem's) ends, until the next show.
            CreateHandle();
        }

        #region Eventos do pagamento (threads do controlador)

        private void objPix_OnPixUpdated(movimento m, movimento_moeda mm)
        {
            // Events raised while the handle is destroyed are dropped; the next update redraws
            // everything.
            if (IsHandleCreated)
                BeginInvoke(new Action(() => exibe(m, mm)));
        }

        private void objPix_OnPixDeleted(movimento m)
        {
            if (IsHandleCreated)
                BeginInvoke(new Action(() =>
                {
                    // Reference comparison: deleting any other movement leaves this window open.
                    if (objMov == m)
                        fecha();
                }));
        }

        private void objPix_OnPixError(Exception ex)
        {
            if (IsHandleCreated)
                BeginInvoke(new Action(() => lblStatus.Text = "Erro: " + ex.Message));
        }

        #endregion

        private void exibe(movimento m, movimento_moeda mm)
        {
            // An update without a PIX keeps the previous payment on screen.
            if (mm == null || mm.Pix == null)
                return;
            objMov = m;
            objPagamento = mm;
            lblValor.Text = mm.ObjMoeda.Desc_moeda + "  R$ " + mm.Pix.valor.ToString("#,##0.00");
            lblStatus.Text = mm.Pix.exception != null ? "Erro: " + mm.Pix.exception.Message : mm.Pix.DescricaoMoeda().Trim();
            // Tag holds the qr_data already drawn, so status-only updates skip regenerating the
            // image; an empty qr_data keeps the old image.
            if (!string.IsNullOrEmpty(mm.Pix.qr_data) && pbQRCode.Tag as string != mm.Pix.qr_data)
            {
                // The old bitmap is disposed only after the new one is assigned, so the PictureBox
                // never paints a disposed image.
                Image anterior = pbQRCode.Image;
                // A 32-bit copy: Mono's double-buffered PictureBox draws no 24-bit image.
                using (Image qr = Util.getQRCode(mm.Pix.qr_data, pbQRCode.Height))
                    pbQRCode.Image = new Bitmap(qr);
                pbQRCode.Tag = mm.Pix.qr_data;
                if (anterior != null)
                    anterior.Dispose();
            }
            btnImprimir.Enabled = !string.IsNullOrEmpty(mm.Pix.qr_data);
            // Disabled while a cancellation is pending or done, so Cancelar cannot be sent twice
            // from here.
            btnCancelar.Enabled = !mm.Pix.isCanceling && !mm.Pix.isCanceled;
            // Both a paid and a canceled payment close the window; deletion closes it through
            // objPix_OnPixDeleted.
            if (mm.Pix.isPaid() || mm.Pix.isCanceled)
                fecha();
        }

        private void btnImprimir_Click(object sender, EventArgs e)
        {
            if (objPagamento != null)
                objPix.PixPrint(objMov, objPagamento);
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            if (objPagamento == null)
                return;
            try
            {
                // Errors thrown by the call itself are shown here; errors raised later arrive
                // through OnPixError.
                objPix.PixCancel(objPagamento);
            }
            catch (Exception ex)
            {
                lblStatus.Text = ex.Message;
            }
        }

        private void btnFechar_Click(object sender, EventArgs e)
        {
            fecha();
        }

        /// <summary>
        /// Hides the window: a modal show (the totem's) ends with OK, and the window stays for the
        /// next payment.
        /// </summary>
        private void fecha()
        {
            // Setting DialogResult ends ShowDialog; a modeless show is hidden instead.
            if (Modal)
                DialogResult = DialogResult.OK;
            else
                Hide();
            Image anterior = pbQRCode.Image;
            pbQRCode.Image = null;
            // With Tag cleared, the next payment redraws its QR even if its qr_data is identical.
            pbQRCode.Tag = null;
            if (anterior != null)
                anterior.Dispose();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Only a user close of a modeless show becomes a hide; a modal close runs on, and
            // fecha is still called through DialogResult.
            if (e.CloseReason == CloseReason.UserClosing && !Modal)
            {
                e.Cancel = true;
                fecha();
            }
        }

        /// <summary>
        /// Buttons are laid out at x = 20, 165 and 310, each 130 wide, inside the 460-wide client
        /// area.
        /// </summary>
        private void InitializeComponent()
        {
            lblTitulo = new Label();
            pbQRCode = new PictureBox();
            lblValor = new Label();
            lblStatus = new Label();
            btnImprimir = new ButtonPDVTouch();
            btnCancelar = new ButtonPDVTouch();
            btnFechar = new ButtonPDVTouch();
            SuspendLayout();

            lblTitulo.BackColor = Color.Transparent;
            lblTitulo.Font = new Font("Microsoft Sans Serif", 24F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblTitulo.Location = new Point(20, 15);
            lblTitulo.Size = new Size(420, 40);
            lblTitulo.Text = "Pague com PIX";
            lblTitulo.TextAlign = ContentAlignment.MiddleCenter;

            pbQRCode.BackColor = Color.White;
            pbQRCode.Location = new Point(80, 65);
            pbQRCode.Size = new Size(300, 300);
            pbQRCode.SizeMode = PictureBoxSizeMode.Zoom;

            lblValor.BackColor = Color.Transparent;
            lblValor.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblValor.Location = new Point(20, 375);
            lblValor.Size = new Size(420, 36);
            lblValor.TextAlign = ContentAlignment.MiddleCenter;

            lblStatus.BackColor = Color.Transparent;
            lblStatus.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblStatus.Location = new Point(20, 415);
            lblStatus.Size = new Size(420, 50);
            lblStatus.TextAlign = ContentAlignment.MiddleCenter;

            ButtonPDVTouch[] botoes = { btnCancelar, btnImprimir, btnFechar };
            string[] textos = { "Cancelar", "Imprimir", "Fechar" };
            for (int i = 0; i < botoes.Length; i++)
            {
                botoes[i].BackColor = Color.FromArgb(51, 51, 51);
                botoes[i].ForeColor = Color.White;
                botoes[i].FlatStyle = FlatStyle.Flat;
                botoes[i].Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
                botoes[i].Location = new Point(20 + i * 145, 475);
                botoes[i].Size = new Size(130, 60);
                botoes[i].Text = textos[i];
            }
            btnCancelar.Click += new EventHandler(btnCancelar_Click);
            btnImprimir.Click += new EventHandler(btnImprimir_Click);
            btnFechar.Click += new EventHandler(btnFechar_Click);

            ClientSize = new Size(460, 555);
            Controls.Add(lblTitulo);
            Controls.Add(pbQRCode);
            Controls.Add(lblValor);
            Controls.Add(lblStatus);
            Controls.Add(btnCancelar);
            Controls.Add(btnImprimir);
            Controls.Add(btnFechar);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Text = "PIX";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
