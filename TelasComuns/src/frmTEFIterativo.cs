using BLL;
using CTRL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace TelasComuns
{
    /// <summary>
    /// Interactive card payment (TEF) window. getEventHandler gives the TEF controllers the handler
    /// they raise, on their own thread or the UI's, at every step of a transaction with its
    /// SiTefEventArgs: a new event opens the window, each step (Retorno 10000) shows the messages
    /// of the card service or asks what it asks for (yes/no, menu, typed value, password) and
    /// answers through Resposta and continua, releasing the waiting controller with notify; any
    /// other return closes the window. CPF asks the customer for the document on the receipt.
    /// </summary>
    public class frmTEFIterativo : FormCustom
    {
        /// <summary>
        /// Return of ContinuaFuncaoSiTefInterativo while the transaction goes on.
        /// </summary>
        private const int CONTINUA = 10000;
        /// <summary>
        /// continua value that tells the card service the operator cancelled.
        /// </summary>
        private const int CANCELA = -1;

        private static frmTEFIterativo objForm;

        private SiTefEventArgs objEvent;
        private string msgOperador = string.Empty;
        private string msgCliente = string.Empty;
        private string titulo = string.Empty;
        private string cabecalho = string.Empty;
        private string pergunta = string.Empty;
        private bool processando;
        private bool aguardando;
        private bool respondido;
        private bool cancelado;
        private string resposta;
        private bool modoCPF;

        private Label lblCabecalho;
        private Label lblMensagem;
        private FlowLayoutPanel pnlMenu;
        private TextBoxCustom txtResposta;
        private ButtonPDV btnSim;
        private ButtonPDV btnNao;
        private ButtonPDV btnOk;
        private ButtonPDV btnSemCPF;
        private ButtonPDV btnCancelar;

        #region public functions

        public static EventHandler getEventHandler()
        {
            return new EventHandler(Interativo);
        }

        /// <summary>
        /// Asks the CPF or CNPJ for the fiscal receipt: the digits of a valid document, an empty
        /// string when the customer wants none, or null when the customer cancels.
        /// </summary>
        public static string CPF()
        {
            using (frmTEFIterativo form = new frmTEFIterativo(true))
            {
                form.ShowDialog();
                return form.cancelado ? null : form.resposta;
            }
        }

        #endregion

        #region CreateForm

        private frmTEFIterativo(bool modoCPF)
        {
            this.modoCPF = modoCPF;
            this.InitializeComponent();
            // In touch mode the numeric keypad opens below the answer box (to y 563): the window
            // grows and its buttons go below the keypad.
            if (Configuracao.touchScreen)
            {
                this.Height += 60;
                foreach (ButtonPDV btn in new[] { btnSim, btnNao, btnOk, btnSemCPF, btnCancelar })
                    btn.Top += 60;
            }
            this.RoundedBorder();

            if (modoCPF)
            {
                this.lblCabecalho.Text = "CPF/CNPJ na nota";
                this.lblMensagem.Text = "Informe o CPF ou CNPJ para a nota fiscal";
                this.txtResposta.MaxLength = 18;
                this.txtResposta.Visible = this.btnOk.Visible = this.btnSemCPF.Visible = true;
                this.btnOk.Text = "Confirmar";
                this.txtResposta.setTecladoNumerico();
                this.objControlFocus = this.txtResposta;
            }
        }

        /// <summary>
        /// The window of the transaction runs on the UI thread: from a controller's own thread the
        /// step is passed to it and waited for.
        /// </summary>
        private static void Interativo(object sender, EventArgs e)
        {
            SiTefEventArgs args = (SiTefEventArgs)e;
            Form ui = objForm != null && objForm.IsHandleCreated ? objForm : Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.IsHandleCreated);
            if (ui != null && ui.InvokeRequired)
            {
                ui.Invoke((MethodInvoker)(() => Interativo(sender, e)));
                return;
            }

            if (objForm == null || objForm.IsDisposed)
                objForm = new frmTEFIterativo(false);
            objForm.processa(args);
        }

        #endregion

        #region Private functions

        private void processa(SiTefEventArgs args)
        {
            processando = true;
            try
            {
                if (args != objEvent)
                {
                    inicia(args);
                    return;
                }
                if (args.Retorno != CONTINUA)
                {
                    finaliza();
                    return;
                }
                comando(args);
            }
            finally
            {
                processando = false;
            }
        }

        /// <summary>
        /// A new SiTefEventArgs is a new transaction: the window opens with a wait message.
        /// </summary>
        private void inicia(SiTefEventArgs args)
        {
            objEvent = args;
            cancelado = false;
            msgOperador = msgCliente = titulo = cabecalho = string.Empty;
            msgOperador = args.Operacao == sitef.operacoes.Gerencial ? "Aguarde, iniciando a operação..." : "Aguarde, iniciando o pagamento...";
            escondeEntrada();
            atualizaTexto();
            // Mono's ShowDialog (the kiosk's frmToten, once a customer) also disables the hidden
            // forms, this one kept from the last transaction: it takes the answers again.
            Enabled = true;
            if (!Visible)
                Show();
            Activate();
            Refresh();
        }

        private void finaliza()
        {
            escondeEntrada();
            if (Visible)
                Hide();
        }

        /// <summary>
        /// Commands of the CliSiTef interactive loop: 1-3 messages to operator, customer or both,
        /// 4 title of the next question, 11-14 clear them, 15-16 header, 20 yes/no, 21 menu, 22
        /// message waiting for a key, 23 chance to cancel while the service waits, 30-35 a value
        /// to type (34 an amount), 41 and field 500 a password.
        /// </summary>
        private void comando(SiTefEventArgs args)
        {
            string mensagem = args.Mensagem ?? string.Empty;
            switch (args.comando)
            {
                case 1: msgOperador = mensagem; break;
                case 2: msgCliente = mensagem; break;
                case 3: msgOperador = msgCliente = mensagem; break;
                case 4: titulo = mensagem; break;
                case 11: msgOperador = string.Empty; break;
                case 12: msgCliente = string.Empty; break;
                case 13: msgOperador = msgCliente = string.Empty; break;
                case 14: titulo = string.Empty; break;
                case 15: cabecalho = mensagem; break;
                case 16: cabecalho = string.Empty; break;
                case 20:
                    responde(args, perguntaSimNao(mensagem));
                    return;
                case 21:
                    responde(args, perguntaMenu(mensagem));
                    return;
                case 22:
                    responde(args, perguntaOk(mensagem));
                    return;
                case 23:
                    // The service asks whether to stop waiting (e.g. for the card): a click on
                    // Cancelar since the last step cancels.
                    Application.DoEvents();
                    if (cancelado)
                        args.continua = CANCELA;
                    return;
                case 30:
                case 31:
                case 33:
                case 34:
                case 35:
                case 41:
                    responde(args, perguntaValor(mensagem, args.tamMinimo, args.tamMaxixmo, args.CapturaMascarado, args.comando == 34));
                    return;
                default:
                    // Field values (0) and commands without screen work only keep the window up to
                    // date.
                    break;
            }
            atualizaTexto();
            Refresh();
        }

        /// <summary>
        /// A null answer is a cancel.
        /// </summary>
        private void responde(SiTefEventArgs args, string valor)
        {
            if (valor == null)
            {
                args.Resposta = string.Empty;
                args.continua = CANCELA;
            }
            else
            {
                args.Resposta = valor;
                args.continua = 0;
            }
            escondeEntrada();
            atualizaTexto();
            Refresh();
            args.notify();
        }

        private string perguntaSimNao(string pergunta)
        {
            preparaPergunta(pergunta);
            btnSim.Visible = btnNao.Visible = btnCancelar.Visible = true;
            btnSim.Focus();
            return aguardaResposta();
        }

        /// <summary>
        /// Options come as "1:Crédito;2:Débito;"; the answer is the chosen option's number.
        /// </summary>
        private string perguntaMenu(string opcoes)
        {
            preparaPergunta(string.Empty);
            pnlMenu.Controls.Clear();
            foreach (string opcao in opcoes.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int i = opcao.IndexOf(':');
                string numero = i > 0 ? opcao.Substring(0, i).Trim() : opcao.Trim();
                ButtonPDV btn = criaBotao(i > 0 ? opcao.Substring(i + 1).Trim() : opcao.Trim(), Color.FromArgb(0, 84, 147));
                btn.Valor = numero;
                btn.Size = new Size(pnlMenu.Width - 30, 55);
                btn.Click += (s, e) => respondeCom((string)((ButtonPDV)s).Valor);
                pnlMenu.Controls.Add(btn);
            }
            pnlMenu.Visible = btnCancelar.Visible = true;
            if (pnlMenu.Controls.Count > 0)
                pnlMenu.Controls[0].Focus();
            return aguardaResposta();
        }

        private string perguntaOk(string mensagem)
        {
            preparaPergunta(mensagem);
            btnOk.Visible = true;
            btnOk.Focus();
            string valor = aguardaResposta();
            // A key press only lets the service go on; there is nothing to cancel.
            return valor ?? string.Empty;
        }

        private string perguntaValor(string pergunta, int tamMinimo, int tamMaximo, bool mascarado, bool valorMonetario)
        {
            preparaPergunta(pergunta);
            txtResposta.Clear();
            txtResposta.UseSystemPasswordChar = mascarado;
            txtResposta.MaxLength = tamMaximo > 0 ? tamMaximo : 32767;
            txtResposta.Tag = tamMinimo;
            txtResposta.Visible = btnOk.Visible = btnCancelar.Visible = true;
            txtResposta.setTecladoNumerico();
            txtResposta.Focus();
            string valor = aguardaResposta();
            // Amounts go to the service in cents without separators, e.g. 12,34 as 1234.
            if (valor != null && valorMonetario)
                valor = new string(valor.Where(char.IsDigit).ToArray());
            return valor;
        }

        private void preparaPergunta(string pergunta)
        {
            escondeEntrada();
            this.pergunta = pergunta;
            atualizaTexto();
            if (!Visible)
                Show();
            Activate();
        }

        /// <summary>
        /// Keeps the messages flowing until a button answers; the caller's loop is waiting for
        /// this step, so the answer is returned here (null for Cancelar).
        /// </summary>
        private string aguardaResposta()
        {
            respondido = cancelado = false;
            resposta = null;
            aguardando = true;
            try
            {
                while (!respondido && !IsDisposed)
                {
                    Application.DoEvents();
                    if (!respondido)
                        Thread.Sleep(20);
                }
            }
            finally
            {
                aguardando = false;
            }
            return cancelado ? null : resposta;
        }

        private void respondeCom(string valor)
        {
            resposta = valor;
            respondido = true;
        }

        private void escondeEntrada()
        {
            pnlMenu.Visible = txtResposta.Visible = btnSim.Visible = btnNao.Visible = btnOk.Visible = false;
            // Outside a question, Cancelar stays to stop the wait for the card or to close a
            // window a failed transaction left open.
            btnCancelar.Visible = true;
            pnlMenu.Controls.Clear();
            pergunta = string.Empty;
        }

        private void atualizaTexto()
        {
            lblCabecalho.Text = string.IsNullOrEmpty(cabecalho) ? "TEF" : cabecalho;
            // Operator and customer messages are often the same text; it is shown once.
            List<string> linhas = new List<string>();
            if (!string.IsNullOrEmpty(titulo))
                linhas.Add(titulo);
            if (!string.IsNullOrEmpty(pergunta))
                linhas.Add(pergunta);
            if (!string.IsNullOrEmpty(msgOperador))
                linhas.Add(msgOperador);
            if (!string.IsNullOrEmpty(msgCliente) && msgCliente != msgOperador)
                linhas.Add(msgCliente);
            lblMensagem.Text = string.Join("\r\n\r\n", linhas);
        }

        #endregion

        #region Eventos

        private void btnSim_Click(object sender, EventArgs e)
        {
            respondeCom("0");
        }

        private void btnNao_Click(object sender, EventArgs e)
        {
            respondeCom("1");
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (modoCPF)
            {
                string digitos = new string(txtResposta.Text.Where(char.IsDigit).ToArray());
                if (digitos.Length == 0)
                {
                    btnSemCPF.PerformClick();
                    return;
                }
                if (!Validar.CPF_CNPJ(digitos))
                {
                    lblMensagem.Text = "CPF/CNPJ inválido\r\n\r\nVerifique os números digitados";
                    txtResposta.Focus();
                    return;
                }
                resposta = digitos;
                cancelado = false;
                Close();
                return;
            }

            if (txtResposta.Visible)
            {
                int tamMinimo = txtResposta.Tag is int ? (int)txtResposta.Tag : 0;
                if (txtResposta.Text.Length < tamMinimo)
                {
                    lblMensagem.Text = pergunta + "\r\n\r\nMínimo de " + tamMinimo + " caracteres";
                    txtResposta.Focus();
                    return;
                }
                respondeCom(txtResposta.Text);
                return;
            }
            respondeCom(string.Empty);
        }

        private void btnSemCPF_Click(object sender, EventArgs e)
        {
            resposta = string.Empty;
            cancelado = false;
            Close();
        }

        /// <summary>
        /// During a question it cancels the question; while the service waits it asks to cancel
        /// at the next chance (command 23); with no transaction running it closes the window.
        /// </summary>
        private void btnCancelar_Click(object sender, EventArgs e)
        {
            cancelado = true;
            if (modoCPF)
            {
                Close();
                return;
            }
            if (aguardando)
            {
                respondido = true;
                return;
            }
            if (!processando)
                finaliza();
        }

        private void frmTEFIterativo_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (modoCPF)
                return;
            // The transaction window is kept for the next transaction; closing it is a cancel.
            e.Cancel = true;
            btnCancelar_Click(sender, e);
        }

        /// <summary>
        /// Esc cancels and Enter answers Ok, or without Ok the button that has the focus (a menu
        /// option, Sim or Não). The keys come here through KeyPreview, also while aguardaResposta's
        /// Application.DoEvents loop waits, where Mono never calls ProcessCmdKey.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyData == Keys.Escape)
                btnCancelar.PerformClick();
            else if (e.KeyData == Keys.Enter && btnOk.Visible)
                btnOk.PerformClick();
            else if (e.KeyData == Keys.Enter && ActiveControl is IButtonControl focado)
                focado.PerformClick();
            else
                return;
            e.Handled = e.SuppressKeyPress = true;
        }

        #endregion

        #region Windows Forms Designer generated code

        private ButtonPDV criaBotao(string texto, Color cor)
        {
            ButtonPDV btn = new ButtonPDV();
            btn.Text = texto;
            btn.BackColor = cor;
            btn.ForeColor = Color.White;
            btn.FlatStyle = FlatStyle.Flat;
            btn.FlatAppearance.BorderSize = 0;
            btn.Font = new Font("Segoe UI", 14.25F, FontStyle.Bold);
            btn.Size = new Size(150, 60);
            btn.TabStop = true;
            btn.UseVisualStyleBackColor = false;
            return btn;
        }

        private void InitializeComponent()
        {
            this.lblCabecalho = new Label();
            this.lblMensagem = new Label();
            this.pnlMenu = new FlowLayoutPanel();
            this.txtResposta = new TextBoxCustom();
            this.btnSim = criaBotao("Sim", Color.Green);
            this.btnNao = criaBotao("Não", Color.Red);
            this.btnOk = criaBotao("Ok", Color.Green);
            this.btnSemCPF = criaBotao("Sem CPF", Color.FromArgb(0, 84, 147));
            this.btnCancelar = criaBotao("Cancelar", Color.Red);
            this.SuspendLayout();
            // 
            // lblCabecalho
            // 
            this.lblCabecalho.BackColor = Color.Black;
            this.lblCabecalho.Dock = DockStyle.Top;
            this.lblCabecalho.Font = new Font("Segoe UI", 15.75F, FontStyle.Bold);
            this.lblCabecalho.ForeColor = Color.White;
            this.lblCabecalho.Name = "lblCabecalho";
            this.lblCabecalho.Size = new Size(700, 60);
            this.lblCabecalho.Text = "TEF";
            this.lblCabecalho.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblMensagem
            // 
            this.lblMensagem.Font = new Font("Segoe UI", 18F, FontStyle.Bold);
            this.lblMensagem.ForeColor = Color.White;
            this.lblMensagem.Location = new Point(20, 75);
            this.lblMensagem.Name = "lblMensagem";
            this.lblMensagem.Size = new Size(660, 150);
            this.lblMensagem.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pnlMenu
            // 
            this.pnlMenu.AutoScroll = true;
            this.pnlMenu.FlowDirection = FlowDirection.TopDown;
            this.pnlMenu.WrapContents = false;
            this.pnlMenu.Location = new Point(20, 230);
            this.pnlMenu.Name = "pnlMenu";
            this.pnlMenu.Size = new Size(660, 260);
            this.pnlMenu.Visible = false;
            // 
            // txtResposta
            // 
            this.txtResposta.Font = new Font("Segoe UI", 20.25F);
            this.txtResposta.Location = new Point(150, 240);
            this.txtResposta.Name = "txtResposta";
            this.txtResposta.Size = new Size(400, 43);
            this.txtResposta.TextAlign = HorizontalAlignment.Center;
            this.txtResposta.Visible = false;
            // 
            // buttons
            // 
            this.btnSim.Location = new Point(200, 520);
            this.btnSim.Name = "btnSim";
            this.btnSim.Visible = false;
            this.btnSim.Click += new EventHandler(this.btnSim_Click);
            this.btnNao.Location = new Point(360, 520);
            this.btnNao.Name = "btnNao";
            this.btnNao.Visible = false;
            this.btnNao.Click += new EventHandler(this.btnNao_Click);
            this.btnOk.Location = new Point(360, 520);
            this.btnOk.Name = "btnOk";
            this.btnOk.Visible = false;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnSemCPF.Location = new Point(200, 520);
            this.btnSemCPF.Name = "btnSemCPF";
            this.btnSemCPF.Visible = false;
            this.btnSemCPF.Click += new EventHandler(this.btnSemCPF_Click);
            this.btnCancelar.Location = new Point(520, 520);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Click += new EventHandler(this.btnCancelar_Click);
            // 
            // frmTEFIterativo
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(51, 51, 51);
            this.ClientSize = new Size(700, 600);
            this.Controls.Add(this.pnlMenu);
            this.Controls.Add(this.txtResposta);
            this.Controls.Add(this.btnSim);
            this.Controls.Add(this.btnNao);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnSemCPF);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.lblMensagem);
            this.Controls.Add(this.lblCabecalho);
            this.FormBorderStyle = FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "frmTEFIterativo";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "TEF";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.frmTEFIterativo_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
