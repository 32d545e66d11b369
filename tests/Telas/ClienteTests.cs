using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using AcessoBD;
using CustomControls;
using Tests.CustomControls;
using Xunit;
using static BLL.privilegios;

namespace Tests.Telas
{
    [Collection("Banco")]
    public class ClienteTests
    {
        static Control Campo(Form f, string nome)
        {
            return (Control)Janela.Campo(f, nome);
        }

        [Fact]
        public void Cliente_gravado_pela_tela()
        {
            Janela.Responder<frmLogin>(f => LoginTests.Digitar(f, "admin", "admin"));
            Assert.True(frmLogin.logout(privilegiosIndex.Existe));
            typeof(global::Telas.frmCliente).Assembly.GetType("Telas.clsParametros").GetProperty("Stt").SetValue(null, 0);

            string codigo = null;
            var mensagens = new List<string>();
            using (var f = new global::Telas.frmCliente())
            {
                Janela.Responder<global::Telas.frmCliente>(x =>
                {
                    codigo = Campo(x, "txtCod").Text;
                    Campo(x, "txtNome").Text = "JOSE DA TELA";
                    Janela.Chama(x, "txtNome_Leave");
                    Campo(x, "txtTel1").Text = "11977776666";
                    Campo(x, "txtCid").Text = "SAO PAULO";
                    Campo(x, "txtUf").Text = "SP";
                    // an employee who may enter the back office (privilege 60)
                    ((CheckBox)Campo(x, "ckbFuncionario")).Checked = true;
                    Campo(x, "txtFuncUsuario").Text = "jose";
                    Campo(x, "txtFuncSenha").Text = "123";
                    Campo(x, "txtFuncConfSenha").Text = "123";
                    Janela.Controle<CheckBox>(Campo(x, "tabPagePrivilegios"), c => c.TabIndex == (int)privilegiosIndex.AcessarRetaguarda).Checked = true;
                    Janela.FecharMensagens(1, mensagens);
                    Janela.Chama(x, "btnGravar_Click");
                    x.Close();
                });
                f.ShowDialog();
            }
            var c = clienteDAO.retornaCliente(codigo);
            Assert.Equal("JOSE DA TELA", c.Nome_cli);
            Assert.Equal("SAO PAULO", c.Cidade_cli);
            Assert.True(c.getPrivilegio(privilegiosIndex.AcessarRetaguarda));
            Assert.False(c.getPrivilegio(privilegiosIndex.totemFechamento));
        }
    }
}
