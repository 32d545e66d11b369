/*
 * The kiosk's start screen builds a totem controller in Load, registers itself as the controller's
 * observer, and takes barcode scans through a small text box that keeps the focus. The screen
 * starts blocked, then runs a status check in the background; callback_Status unblocks it and, on
 * the first success only, asks the controller to initialize. A scan goes to setDigitacao in market
 * mode or to setComanda in tab mode. atualizar reacts to each controller phase by showing,
 * refreshing or hiding the frmToten dialog, opening the PIX screen, or finishing the payment in
 * the background, and then shows any notice or error the controller holds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Toten
{
    public class frmInicio : CustomControls.FormCustom, CustomControls.iObservador
    {
        /// <summary>
        /// Created in Load, and every handler below relies on Load having run first.
        /// </summary>
        private CTRL.ControlerTotem objController;
        /// <summary>
        /// Payment dialog, built once in Load and shown or hidden as the phase changes; its payment
        /// controls call Pagamento_Click.
        /// </summary>
        private frmToten objFrmTotem;
        /// <summary>
        /// Set only when the controller asks for a CPF; otherwise it keeps its earlier value (null
        /// at first), and that value is passed to setCPF unchanged.
        /// </summary>
        private string cpf;
        /// <summary>
        /// True when Configuracao.cmd_cx is above zero, which is market mode where product codes
        /// are scanned; for example cmd_cx of 0 gives tab mode.
        /// </summary>
        private bool totemLancaProdutos;
        /// <summary>
        /// Set on the first successful status check, so setInicializa is queued only once however
        /// often the status is checked again.
        /// </summary>
        private bool inicializado;
        private System.ComponentModel.IContainer components;
        private TextBox textBox;
        private LabelScan btnScan;
        private Label lblTitulo;
        private CustomControls.LabelCustom lblBloqueado;

        public frmInicio()
        {
            CustomControls.frmSplash.Splash(3);

            CustomControls.Configuracao.touchScreen = true;

            // These sizes apply while the screens are built here; Load raises decorationItem to
            // 15.75 after frmToten has been created.
            TelasComuns.decorationItem.FontSize = 14.25f;
            TelasComuns.decorationPagamento.FontSize = 20.25f;

            this.InitializeComponent();
            this.setDegradeConfig();

            this.totemLancaProdutos = CustomControls.Configuracao.cmd_cx > 0;

            // Replaces the designer text, which always names the tab.
            this.btnScan.Text = this.totemLancaProdutos
                ? "Passe o código de barras\r\ndo produto no leitor"
                : "Passe o código de barras\r\nda comanda no leitor"
                ;
            return;
        }

        private void frmInicio_Load(object sender, EventArgs e)
        {
            TelasComuns.ReportaUsuario.ShowAviso(this.totemLancaProdutos
                ? "Totem operando no modo MERCADO\r\n\r\nEscaneie os PRODUTOS e realize o pagamento!"
                : "Totem operando no modo COMANDA\r\n\r\nEscaneie a COMANDA e realize o pagamento!");

            this.objController = new CTRL.ControlerTotem();

            // Registered before any other controller call, so phase changes from here on reach
            // atualizar.
            this.objController.adicionaObservador(this);

            this.objController.setLogin(CustomControls.Configuracao.objUser);

            this.objController.setNumeroAberturaCaixa(0);

            if (this.objController.getTEF())
            {
                // Only when TEF is enabled is the interactive TEF screen's handler connected to
                // the controller.
                this.objController.setSiTEF_EventHandler_Iterativo(TelasComuns.frmTEFIterativo.getEventHandler());
            }

            if (this.objController.getPIX())
            {
                try
                {
                    // Sets up the shared PIX instance here; the PixPendente phase later
                    // fetches it with null. A failure is only reported, and loading continues.
                    Caixa.frmPIX.getInstance(this.objController.GetControlerPix());
                }
                catch (Exception erp)
                {
                    TelasComuns.ReportaUsuario.Show(erp);
                }
            }

            // Must exist before totemBloqueado and showErroMensagem run, since both read
            // objFrmTotem.Visible.
            this.objFrmTotem = new frmToten(this.totemLancaProdutos, this.objController, this.Pagamento_Click);

            TelasComuns.decorationItem.FontSize = 15.75f;

            // Blocks the screen first; totemStatus(false) then checks the status without asking
            // for a privilege, and callback_Status unblocks on success.
            this.totemBloqueado();

            this.totemResolveNFCeEnviaContabilidade();

            this.totemStatus(false);

            return;
        }

        /// <summary>
        /// Does nothing without an NFC-e object; otherwise, when the accountant e-mail is enabled,
        /// it sends pending NFC-e and then the accountant file dated one month back. A failure is
        /// reported and loading goes on.
        /// </summary>
        private void totemResolveNFCeEnviaContabilidade()
        {
            if (this.objController.ObjNFCe == null)
            {
                return;
            }

            if (CustomControls.Configuracao.EnviaEmailContador())
            {
                try
                {
                    this.objController.ObjNFCe.EnviaPendentes(false);

                    Retaguarda.EnviaArquivoContador.Envia(
                        true, false, false,
                        true, CustomControls.Configuracao.contadorEmail, string.Empty, DateTime.Now.AddMonths(-1)
                        );
                }
                catch (Exception errp)
                {
                    TelasComuns.ReportaUsuario.Show(errp);
                }
            }

            return;
        }

        private void frmInicio_DoubleClick(object sender, EventArgs e)
        {
            // The screen closes only in development mode or after the totemFechamento privilege is
            // typed.
            if (CustomControls.Configuracao.DESENVOLVIMENTO || CustomControls.frmLogin.verificarPrivilegioDigitado(BLL.privilegios.privilegiosIndex.totemFechamento))
            {
                this.Close();
            }

            return;
        }

        private void textBox_KeyDown(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // The text is read and cleared before the blocked check, so a scan made while
                // blocked is dropped and does not carry over into the next one.
                var comando = this.textBox.Text;
                this.textBox.Clear();

                if (this.lblBloqueado.Visible)
                {
                    return;
                }

                if (this.totemLancaProdutos)
                {
                    this.objController.setDigitacao(comando);
                    return;
                }

                // identificaPrefixoComanda may change comando through ref; when it returns false,
                // the scan is ignored.
                if (this.objController.identificaPrefixoComanda(ref comando))
                {
                    this.objController.setComanda(comando);
                }
            }

            return;
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // Back from a message box the scan goes to the box again (Mono gives the focus to no
            // control).
            this.textBox.Focus();
        }

        private void textBox_Leave(Object sender, EventArgs e)
        {
            // mantem o focus na caixa para scanar o codigo de barras
            this.textBox.Focus();
            return;
        }

        private void Pagamento_Click(Object sender, EventArgs e)
        {
            // When the CPF dialog returns null, payment is abandoned before the controller is
            // touched.
            if (this.objController.getCPFPergunta())
            {
                this.cpf = TelasComuns.frmTEFIterativo.CPF();

                if (this.cpf == null)
                {
                    return;
                }
            }

            this.objController.setCPF(this.cpf);
            // The clicked control's Tag must hold a BLL.moeda, or this cast throws.
            this.objController.setPagamentoTotem((BLL.moeda)((Control)sender).Tag);
            return;
        }

        //
        // iObserver
        //
        public void atualizar()
        {
            // Called by the controller after each phase change; most branches update frmToten.
            switch (this.objController.getFaseAtual())
            {
                case CTRL.ControlerPDV.Fase.Comanda:
                    {
                        if (this.objFrmTotem.Visible)
                        {
                            this.objFrmTotem.Hide();
                        }

                        break;
                    }

                case CTRL.ControlerPDV.Fase.Produto:
                case CTRL.ControlerPDV.Fase.ItemVendido:
                    {
                        // In market mode, a zero total with the tab open hides the dialog and
                        // returns early, which skips showErroMensagem.
                        if (this.totemLancaProdutos && (this.objController.getTotal() == 0) && this.objController.ComandaCaixaAberta())
                        {
                            if (this.objFrmTotem.Visible)
                            {
                                this.objFrmTotem.Hide();
                            }

                            return;
                        }

                        if (this.objFrmTotem.Visible)
                            this.objFrmTotem.AtualizaComanda();
                        else
                        {
                            // ShowDialog blocks until frmToten is hidden, so updates arriving
                            // meanwhile find it visible and only refresh it.
                            this.objFrmTotem.ShowDialog();
                            // Under Mono the Hide that ends it leaves this screen disabled and
                            // the scan box without the focus.
                            this.Enabled = true;
                            this.Activate();
                            this.textBox.Focus();
                        }

                        break;
                    }

                case CTRL.ControlerPDV.Fase.ComandaExibeDados:
                case CTRL.ControlerPDV.Fase.PagamentoEfetuado:
                    {
                        this.objFrmTotem.AtualizaComanda();
                        break;
                    }

                case CTRL.ControlerPDV.Fase.PagamentoCompleto:
                    {
                        this.finaliza();
                        break;
                    }

                case CTRL.ControlerPDV.Fase.PixPendente:
                    {
                        // Null fetches the instance that Load set up with the PIX controller.
                        CustomControls.frmClareamento.Show(Caixa.frmPIX.getInstance(null));
                        break;
                    }

                case CTRL.ControlerPDV.Fase.PixPago:
                    {
                        break;
                    }
            }

            // Runs after every phase except the early return above.
            this.showErroMensagem();

            return;
        }

        public bool confirma(String titulo, String mensagem)
        {
            // Only an explicit Yes counts as confirmation.
            if (TelasComuns.ReportaUsuario.Show(titulo, mensagem, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    == DialogResult.Yes
                )
            {
                return true;
            }

            return false;
        }

        public void mensagem(String titulo, String mensagem, Boolean erro)
        {
            TelasComuns.ReportaUsuario.Show(titulo, mensagem, MessageBoxButtons.OK, (erro ? MessageBoxIcon.Error : MessageBoxIcon.Information));
            return;
        }

        public String texto(String titulo, Boolean permiteVazio = true)
        {
            return string.Empty;
        }

        public BLL.cliente privilegio()
        {
            // Prompts for the totemFechamento privilege and returns the client that frmLogin
            // recorded last.
            CustomControls.frmLogin.verificarPrivilegioDigitado(BLL.privilegios.privilegiosIndex.totemFechamento);
            return CustomControls.frmLogin.ObjUltimoCliente;
        }
        //
        // final iObserver
        //

        private void finaliza()
        {
            // Runs only when the controller allows it; the dialog's controls are hidden during the
            // background work and callback_Finaliza shows them again.
            if (this.objController.totemPodeFinalizar())
            {
                this.objFrmTotem.setControlsVisible(false);
                TelasComuns.ReportaUsuario.ShowRunBackGroundWork(this.objController, this.callback_Finaliza);
            }

            return;
        }

        private void showErroMensagem()
        {
            // Both boxes can appear in turn, the notice before the error.
            if (!this.objController.mensagemEmpty())
            {
                TelasComuns.ReportaUsuario.Show("Aviso", this.objController.getMensagem(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            if (!this.objController.erroEmpty())
            {
                TelasComuns.ReportaUsuario.Show("Erro", this.objController.getErro(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Under Mono a closed box gives the activation back through the window manager, which
            // may ignore it: the scan goes to the box of the screen in front again.
            if (this.objFrmTotem.Visible)
                this.objFrmTotem.ActiveControl?.Focus();
            else
                this.textBox.Focus();

            return;
        }

        private void totemBloqueado()
        {
            // Pending messages are shown first, then the blocked label is placed where the scan
            // prompt was and the scan box is hidden.
            this.showErroMensagem();

            this.lblTitulo.Text = "BLOQUEADO";
            this.lblBloqueado.Location = this.btnScan.Location;
            this.lblBloqueado.Text = this.objController.getBloqueadoMensagem();
            this.lblBloqueado.Visible = true;

            this.textBox.Visible = this.btnScan.Visible = false;

            if (this.objFrmTotem.Visible)
            {
                this.objFrmTotem.Hide();
            }

            return;
        }

        private void callback_Finaliza(object sender, RunWorkerCompletedEventArgs e)
        {
            // Success shows a confirmation and hides the dialog; an error blocks the screen.
            if (this.objController.erroEmpty())
            {
                TelasComuns.ReportaUsuario.Show("", "Pagamento realizado com sucesso!",
                    MessageBoxButtons.OK, MessageBoxIcon.None, 3000);

                if (this.objFrmTotem.Visible)
                {
                    this.objFrmTotem.Hide();
                }
            }
            else
            {
                this.totemBloqueado();
            }

            // Restores the controls hidden in finaliza whatever the result.
            this.objFrmTotem.setControlsVisible(true);
            return;
        }

        private void callback_Status(object sender, RunWorkerCompletedEventArgs e)
        {
            // Success restores the title, scan prompt and box that totemBloqueado hid; an error
            // keeps or puts the screen in the blocked state.
            if (this.objController.erroEmpty())
            {
                this.lblTitulo.Text = "PAGUE AQUI";

                this.lblBloqueado.Visible = false;
                this.textBox.Visible = this.btnScan.Visible = true;

                TelasComuns.ReportaUsuario.Show("Totem em operação!", this.objController.getMensagem(), 
                    MessageBoxButtons.OK, MessageBoxIcon.None, 3000);
                this.textBox.Focus();

                // The kiosk's tab, with a basket left on it, opens once the first self-test has
                // found the register, so every sale is in its session; after this callback, so
                // that a sale runs outside the self-test's dialog.
                if (!this.inicializado)
                {
                    this.inicializado = true;
                    this.BeginInvoke(new Action(this.objController.setInicializa));
                }
            }
            else
            {
                this.totemBloqueado();
            }

            return;
        }

        private void lblBloqueado_DoubleClick(object sender, EventArgs e)
        {
            // Lets staff retry the status check from the blocked screen.
            this.totemStatus(true);
            return;
        }

        private void totemStatus(Boolean funcionario)
        {
            // somente funcionario pode fazer consulta de status do totem
            if (funcionario && !CustomControls.frmLogin.verificarPrivilegioDigitado(BLL.privilegios.privilegiosIndex.totemFechamento))
            {
                return;
            }

            // With funcionario false, the check runs with no prompt, as at start-up.
            TelasComuns.ReportaUsuario.ShowRunBackGroundWork(this.objController, this.callback_Status);
            return;
        }

        protected override void Dispose(Boolean disposing)
        {
            // Frees the designer's component container before the base form is disposed.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the scan box, scan prompt and blocked label all start hidden, and
        /// totemBloqueado or callback_Status decides which ones appear.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInicio));
            this.lblTitulo = new System.Windows.Forms.Label();
            this.textBox = new System.Windows.Forms.TextBox();
            this.lblBloqueado = new CustomControls.LabelCustom();
            this.btnScan = new Toten.LabelScan();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = System.Drawing.Color.Transparent;
            this.lblTitulo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 108F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = System.Drawing.Color.White;
            this.lblTitulo.Location = new System.Drawing.Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Padding = new System.Windows.Forms.Padding(0, 30, 0, 0);
            this.lblTitulo.Size = new System.Drawing.Size(1024, 180);
            this.lblTitulo.TabIndex = 9;
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // textBox
            // 
            this.textBox.Anchor = AnchorStyles.Bottom;
            this.textBox.Location = new System.Drawing.Point(462, 437);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(100, 20);
            this.textBox.TabIndex = 0;
            this.textBox.Visible = false;
            this.textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.textBox.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // lblBloqueado
            // 
            this.lblBloqueado.Anchor = AnchorStyles.None;
            this.lblBloqueado.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblBloqueado.BorderRounded = 90;
            this.lblBloqueado.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBloqueado.ForeColor = System.Drawing.Color.White;
            this.lblBloqueado.Location = new System.Drawing.Point(12, 401);
            this.lblBloqueado.Name = "lblBloqueado";
            this.lblBloqueado.Padding = new System.Windows.Forms.Padding(30, 0, 30, 0);
            this.lblBloqueado.Size = new System.Drawing.Size(531, 290);
            this.lblBloqueado.TabIndex = 10;
            this.lblBloqueado.Text = resources.GetString("lblBloqueado.Text");
            this.lblBloqueado.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblBloqueado.Titulo = null;
            this.lblBloqueado.TituloFont = null;
            this.lblBloqueado.Visible = false;
            this.lblBloqueado.DoubleClick += new System.EventHandler(this.lblBloqueado_DoubleClick);
            // 
            // btnScan
            // 
            this.btnScan.Anchor = AnchorStyles.Bottom;
            this.btnScan.BackColor = System.Drawing.Color.White;
            this.btnScan.FlatAppearance.BorderSize = 0;
            this.btnScan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnScan.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnScan.FontTitle = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnScan.ForeColorTitle = System.Drawing.SystemColors.ControlText;
            this.btnScan.Image = ((System.Drawing.Image)(resources.GetObject("btnScan.Image")));
            this.btnScan.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnScan.Location = new System.Drawing.Point(247, 295);
            this.btnScan.Name = "btnScan";
            this.btnScan.RoundBorder = 90;
            this.btnScan.Size = new System.Drawing.Size(531, 290);
            this.btnScan.TabIndex = 8;
            this.btnScan.Text = "Passe o código de barras\r\nda comanda no leitor";
            this.btnScan.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.btnScan.Title = null;
            this.btnScan.UseVisualStyleBackColor = false;
            this.btnScan.Visible = false;
            // 
            // frmInicio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 700);
            this.Controls.Add(this.lblBloqueado);
            this.Controls.Add(this.btnScan);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.textBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmInicio";
            this.ShowInTaskbar = false;
            this.Text = "Totem Inicio";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmInicio_Load);
            this.DoubleClick += new System.EventHandler(this.frmInicio_DoubleClick);
            this.ResumeLayout(false);
            this.PerformLayout();

            return;
        }
    }
}
