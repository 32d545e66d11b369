using AcessoBD;
using BLL;
using System;
using System.Drawing;
using System.Windows.Forms;
using static BLL.privilegios;

namespace CustomControls
{
    /// <summary>
    /// Employee login and privilege checks. An employee is a row of the cliente table with
    /// funcionario = 1 and ativo_cli = 1; the user is usuario_cli and the password senha_cli, kept
    /// and compared as plain text exactly as typed (as BLL.cliente stores and checks senha). The
    /// privileges are that employee's privilegio_cli string (BLL.privilegios); BLL.cliente gives
    /// the Suporte user/password the full profile.
    /// ObjCliente is the logged-in employee (the session), ObjUltimoCliente the last one who
    /// authenticated, which is the one an operation runs for when another employee typed an
    /// authorization.
    /// </summary>
    public class frmLogin : Form
    {
        #region Sessao

        public static cliente ObjCliente { get; private set; }

        public static cliente ObjUltimoCliente { get; private set; }

        public static bool isLoged
        {
            get { return ObjCliente != null; }
        }

        /// <summary>
        /// Ends the session and asks for a login of an employee holding privilegio, who becomes
        /// the session. False (and nobody logged in) when the user gives up.
        /// </summary>
        public static bool logout(privilegiosIndex privilegio)
        {
            ObjCliente = ObjUltimoCliente = null;
            cliente objFunc = pedeLogin("Login", privilegio, true);
            if (objFunc == null)
                return false;
            ObjCliente = ObjUltimoCliente = objFunc;
            return true;
        }

        /// <summary>
        /// True when the logged-in employee holds privilegio. Otherwise asks the credentials of
        /// an employee who holds it (an authorization, which does not change the session unless
        /// nobody was logged in); the operation then runs for that employee (ObjUltimoCliente).
        /// False when the user gives up.
        /// </summary>
        public static bool verificarPrivilegio(privilegiosIndex privilegio)
        {
            if (ObjCliente != null && ObjCliente.getPrivilegio(privilegio))
            {
                ObjUltimoCliente = ObjCliente;
                return true;
            }

            cliente objFunc = pedeLogin(ObjCliente == null ? "Login" : "Autorização", privilegio, true);
            if (objFunc == null)
            {
                ObjUltimoCliente = ObjCliente;
                return false;
            }
            if (ObjCliente == null)
                ObjCliente = objFunc;
            ObjUltimoCliente = objFunc;
            return true;
        }

        /// <summary>
        /// Always asks for typed credentials (the kiosk has no session): ObjUltimoCliente becomes
        /// the employee who typed them, whatever his privileges, so a caller may check another
        /// privilege on him; the result tells whether he holds privilegio. When the user gives up,
        /// ObjUltimoCliente goes back to the session's employee (null on the kiosk).
        /// </summary>
        public static bool verificarPrivilegioDigitado(privilegiosIndex privilegio)
        {
            cliente objFunc = pedeLogin("Autorização", privilegio, false);
            if (objFunc == null)
            {
                ObjUltimoCliente = ObjCliente;
                return false;
            }
            ObjUltimoCliente = objFunc;
            return objFunc.getPrivilegio(privilegio);
        }

        /// <summary>
        /// Shows the login window until valid credentials are typed (and, with exigePrivilegio,
        /// those of an employee holding privilegio) or the user cancels (null).
        /// </summary>
        private static cliente pedeLogin(string titulo, privilegiosIndex privilegio, bool exigePrivilegio)
        {
            using (frmLogin frm = new frmLogin(titulo, privilegio, exigePrivilegio))
            {
                return frm.ShowDialog() == DialogResult.OK ? frm.objFuncionario : null;
            }
        }

        /// <summary>
        /// The active employee with this user and password, or null.
        /// </summary>
        private static cliente autentica(string usuario, string senha)
        {
            cliente objFunc = pdvDAO.retornaVendedor(usuario);
            return objFunc != null && objFunc.Senha_cli == senha ? objFunc : null;
        }

        #endregion

        #region Tela

        private readonly privilegiosIndex privilegio;
        private readonly bool exigePrivilegio;
        private cliente objFuncionario;

        private readonly TextBoxCustom txtUsuario;
        private readonly TextBoxCustom txtSenha;
        private readonly Label lblMensagem;

        private frmLogin(string titulo, privilegiosIndex privilegio, bool exigePrivilegio)
        {
            this.privilegio = privilegio;
            this.exigePrivilegio = exigePrivilegio;

            Text = titulo;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Font = new Font(FontFamily.GenericSansSerif, 10F);
            // On a touch screen the keypad opens to the right of the boxes, so the window makes
            // room for it.
            ClientSize = Configuracao.touchScreen ? new Size(630, 300) : new Size(340, 215);

            Label lblPrivilegio = new Label
            {
                Location = new Point(15, 12),
                Size = new Size(310, 22),
                Font = new Font(FontFamily.GenericSansSerif, 10F, FontStyle.Bold),
                Text = privilegio == privilegiosIndex.Existe ? "Funcionário" : "Permissão: " + privilegio.ToString().Replace('_', ' ')
            };
            Label lblUsuario = new Label { Location = new Point(15, 48), Size = new Size(80, 22), Text = "Usuário" };
            txtUsuario = new TextBoxCustom { Location = new Point(100, 45), Size = new Size(225, 24) };
            Label lblSenha = new Label { Location = new Point(15, 84), Size = new Size(80, 22), Text = "Senha" };
            txtSenha = new TextBoxCustom { Location = new Point(100, 81), Size = new Size(225, 24), PasswordChar = '*', TabSend = false };
            lblMensagem = new Label { Location = new Point(15, 116), Size = new Size(310, 40), ForeColor = Color.Firebrick };
            Button btnEntrar = new Button { Location = new Point(134, 165), Size = new Size(92, 32), Text = "Entrar" };
            Button btnCancelar = new Button { Location = new Point(233, 165), Size = new Size(92, 32), Text = "Cancelar", DialogResult = DialogResult.Cancel };

            btnEntrar.Click += btnEntrar_Click;
            // Enter (or the keypad's OK) in the user box goes to the password (TabSend) and in the
            // password box logs in. There is no AcceptButton: Mono would run it besides KeyDown.
            txtSenha.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.Handled = e.SuppressKeyPress = true;
                    btnEntrar.PerformClick();
                }
            };
            foreach (TextBoxCustom txt in new TextBoxCustom[] { txtUsuario, txtSenha })
            {
                txt.setTecladoNumerico();
                txt.setTecladoDireita();
            }

            Controls.AddRange(new Control[] { lblPrivilegio, lblUsuario, txtUsuario, lblSenha, txtSenha, lblMensagem, btnEntrar, btnCancelar });
            CancelButton = btnCancelar;
        }

        private void btnEntrar_Click(object sender, EventArgs e)
        {
            cliente objFunc;
            try
            {
                objFunc = autentica(txtUsuario.Text.Trim(), txtSenha.Text);
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
                return;
            }

            if (objFunc == null)
            {
                recusa("Usuário ou senha inválidos!");
                return;
            }
            if (exigePrivilegio && !objFunc.getPrivilegio(privilegio))
            {
                recusa(objFunc.Nome_cli + " não tem permissão para esta operação!");
                return;
            }

            objFuncionario = objFunc;
            DialogResult = DialogResult.OK;
        }

        private void recusa(string mensagem)
        {
            lblMensagem.Text = mensagem;
            txtSenha.Clear();
            txtUsuario.SelectAll();
            txtUsuario.Focus();
        }

        #endregion
    }
}
