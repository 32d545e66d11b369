/*
 * Logs in through frmLogin by filling its two TextBoxCustom boxes and clicking Entrar, with
 * Janela.Responder acting on the dialogs that logout and verificarPrivilegio open. Covers a wrong
 * password, the administrator's login, and an authorization for a user who lacks PDV_Deletar. In
 * that case ObjCliente stays the logged-in user and ObjUltimoCliente holds whoever authorized.
 */
using System.Linq;
using System.Windows.Forms;
using AcessoBD;
using BLL;
using CustomControls;
using Xunit;
using static BLL.privilegios;

namespace Tests.CustomControls
{
    [Collection("Banco")]
    public class LoginTests
    {
        public static void Digitar(frmLogin f, string usuario, string senha)
        {
            // The first TextBoxCustom among the form's controls is taken as the user box and the
            // second as the password box, so reordering the form's controls breaks every login
            // here.
            var caixas = f.Controls.OfType<TextBoxCustom>().ToList();
            caixas[0].Text = usuario;
            caixas[1].Text = senha;
            Janela.Clicar(f, "Entrar");
        }

        [Fact]
        public void Login_do_administrador_e_senha_errada()
        {
            string mensagem = null;
            Janela.Responder<frmLogin>(
                f => Digitar(f, "admin", "errada"),
                f => { mensagem = f.Controls.OfType<Label>().First(l => l.ForeColor != f.ForeColor && l.Text != "").Text; Janela.Clicar(f, "Cancelar"); });
            Assert.False(frmLogin.logout(privilegiosIndex.Existe));
            Assert.Contains("inválidos", mensagem);
            Assert.False(frmLogin.isLoged);

            Janela.Responder<frmLogin>(f => Digitar(f, "admin", "admin"));
            Assert.True(frmLogin.logout(privilegiosIndex.Existe));
            Assert.True(frmLogin.isLoged);
            Assert.Equal("admin", frmLogin.ObjCliente.Usuario_cli);
        }

        [Fact]
        public void Privilegio_que_um_funcionario_tem_e_outro_nao()
        {
            // Employee 50 is created only when missing, so reruns against the same database reuse
            // it.
            if (clienteDAO.retornaCliente("50") == null)
                clienteDAO.Insert(new cliente { Cod_cli = 50, Nome_cli = "CAIXA NOVO", Funcionario = true, Ativo_cli = true, Usuario_cli = "novo", Senha_cli = "123", Privilegio_cli = privilegios.NOVO });

            Janela.Responder<frmLogin>(f => Digitar(f, "novo", "123"));
            Assert.True(frmLogin.logout(privilegiosIndex.Existe));
            Assert.False(frmLogin.ObjCliente.getPrivilegio(privilegiosIndex.PDV_Deletar));

            // the operation asks an authorization, which the administrator gives
            Janela.Responder<frmLogin>(f => Digitar(f, "admin", "admin"));
            Assert.True(frmLogin.verificarPrivilegio(privilegiosIndex.PDV_Deletar));
            Assert.Equal("novo", frmLogin.ObjCliente.Usuario_cli);
            Assert.Equal("admin", frmLogin.ObjUltimoCliente.Usuario_cli);

            // the one who lacks it cannot authorize it
            Janela.Responder<frmLogin>(f => Digitar(f, "novo", "123"), f => Janela.Clicar(f, "Cancelar"));
            Assert.False(frmLogin.verificarPrivilegio(privilegiosIndex.PDV_Deletar));
        }
    }
}
