/*
 * Drives the customer form frmCliente through reflection. Each test first logs in as admin through
 * the login dialog, then sets static properties of the form assembly's clsParametros class to
 * choose the mode and the record. The form is then shown modally and the steps run in a
 * Janela.Responder callback registered before ShowDialog, since ShowDialog blocks until the form
 * closes. Values read inside the callback go into captured locals and are asserted after the
 * dialog returns.
 */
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
        /// <summary>
        /// The private field fetched by Janela.Campo is cast to Control; a field of another type
        /// throws InvalidCastException.
        /// </summary>
        static Control Campo(Form f, string nome)
        {
            return (Control)Janela.Campo(f, nome);
        }

        /// <summary>The customer's record opened by the administrator, the step run on it.</summary>
        static void Ficha(int cliente, Action<global::Telas.frmCliente> passo)
        {
            // The login answer is registered before logout is called, and the test expects logout
            // to return true for privilegiosIndex.Existe.
            Janela.Responder<frmLogin>(f => LoginTests.Digitar(f, "admin", "admin"));
            Assert.True(frmLogin.logout(privilegiosIndex.Existe));
            var clsParametros = typeof(global::Telas.frmCliente).Assembly.GetType("Telas.clsParametros");
            // Stt is set to 1 and Codigo_pesquisado to the customer's code as text, so the form
            // opens that record.
            clsParametros.GetProperty("Stt").SetValue(null, 1);
            clsParametros.GetProperty("Codigo_pesquisado").SetValue(null, cliente.ToString());
            using (var f = new global::Telas.frmCliente())
            {
                // The callback closes the form after the step so that ShowDialog returns; without
                // Close the test would block.
                Janela.Responder<global::Telas.frmCliente>(x => { passo(x); x.Close(); });
                f.ShowDialog();
            }
        }

        [Fact]
        public void Cliente_gravado_pela_tela()
        {
            Janela.Responder<frmLogin>(f => LoginTests.Digitar(f, "admin", "admin"));
            Assert.True(frmLogin.logout(privilegiosIndex.Existe));
            // Stt 0 here, unlike Ficha's 1, and no Codigo_pesquisado is set, so the form starts a
            // new record.
            typeof(global::Telas.frmCliente).Assembly.GetType("Telas.clsParametros").GetProperty("Stt").SetValue(null, 0);

            string codigo = null;
            var mensagens = new List<string>();
            using (var f = new global::Telas.frmCliente())
            {
                Janela.Responder<global::Telas.frmCliente>(x =>
                {
                    // The code the form shows is read before saving, and the record is fetched by
                    // it after the dialog closes.
                    codigo = Campo(x, "txtCod").Text;
                    Campo(x, "txtNome").Text = "JOSE DA TELA";
                    // The Leave handler is called by hand because setting Text does not raise
                    // Leave.
                    Janela.Chama(x, "txtNome_Leave");
                    Campo(x, "txtTel1").Text = "11977776666";
                    Campo(x, "txtCid").Text = "SAO PAULO";
                    Campo(x, "txtUf").Text = "SP";
                    // an employee who may enter the back office (privilege 60)
                    ((CheckBox)Campo(x, "ckbFuncionario")).Checked = true;
                    Campo(x, "txtFuncUsuario").Text = "jose";
                    Campo(x, "txtFuncSenha").Text = "123";
                    Campo(x, "txtFuncConfSenha").Text = "123";
                    // Privilege check boxes are matched by a TabIndex equal to the privilege's
                    // enum value.
                    Janela.Controle<CheckBox>(Campo(x, "tabPagePrivilegios"), c => c.TabIndex == (int)privilegiosIndex.AcessarRetaguarda).Checked = true;
                    // One message box is expected from Gravar; it is closed and its text collected
                    // in mensagens.
                    Janela.FecharMensagens(1, mensagens);
                    Janela.Chama(x, "btnGravar_Click");
                    x.Close();
                });
                f.ShowDialog();
            }
            var c = clienteDAO.retornaCliente(codigo);
            Assert.Equal("JOSE DA TELA", c.Nome_cli);
            Assert.Equal("SAO PAULO", c.Cidade_cli);
            // Only the checked privilege is granted; totemFechamento stays false.
            Assert.True(c.getPrivilegio(privilegiosIndex.AcessarRetaguarda));
            Assert.False(c.getPrivilegio(privilegiosIndex.totemFechamento));
        }

        /// <summary>
        /// Slips asked for one of the customer's two titles and refused (no CPF nor address): the
        /// error is shown and both titles are listed again, the list and the form's titles alike.
        /// </summary>
        [Fact]
        public void Boleto_recusado_lista_de_novo_os_titulos()
        {
            var c = RelatoriosTests.Cliente("CLIENTE SEM CPF");
            tituloDAO.InsereNTitulos(c.Cod_cli, null, DateTime.Today.AddDays(10), 80m, 2, 0, global::BLL.titulo.tipoDocumento.FichaFinanceira, 0);
            var erros = new List<string>();
            int linhas = 0, titulos = 0;
            Ficha(c.Cod_cli, x =>
            {
                ((TabControl)Campo(x, "tabControl1")).SelectedTab = (TabPage)Campo(x, "tabPageFinanceiro");
                var lista = (ListView)Campo(x, "lstTitulos");
                // Only the first of the two titles is selected before the slip is asked for.
                lista.Items[0].Selected = true;
                Janela.FecharMensagens(1, erros);
                Janela.Chama(x, "btnGerarPDF_Click");
                // The counts are read inside the callback, while the form and its objCliente still
                // exist.
                linhas = lista.Items.Count;
                titulos = ((global::BLL.cliente)Janela.Campo(x, "objCliente")).ObjTitulos.Count;
            });
            Assert.NotEmpty(erros);
            // Both the ListView and objCliente.ObjTitulos must still hold 2 titles after the
            // refusal.
            Assert.Equal(new[] { 2, 2 }, new[] { linhas, titulos });
        }

        /// <summary>
        /// With the "Unimed" subdivision, the customer's consultations show by import, the last
        /// one first; the previous button goes back one import.
        /// </summary>
        [Fact]
        public void Consultas_Unimed_por_importacao()
        {
            var c = new global::BLL.cliente { Nome_cli = "SOCIO DA UNIMED", Cliente_cli = true, Ativo_cli = true, Numero_carteira = "0865000012345" };
            clienteDAO.Insert(c);
            // Two consultations on the same card, in January and February; ?0 is reused for both
            // rows.
            Banco.Tabela("insert into consultas_unimed (numero_carteira, data, nome_socio, nome_dependente, nome_medico, contador) values (?0, '2026-01-10', 'SOCIO', 'DEPENDENTE UM', 'DR A', 801), (?0, '2026-02-10', 'SOCIO', 'DEPENDENTE DOIS', 'DR B', 802)", c.Numero_carteira);
            // The "Unimed" subdivision is set only for this test; Configuracao.Carregar in finally
            // reloads the settings.
            Configuracao.clienteSubdivisao = new[] { "Unimed" };
            var dependentes = new List<string>();
            try
            {
                Ficha(c.Cod_cli, x =>
                {
                    var grade = (DataGridView)Campo(x, "dtgUnimedConsultas");
                    ((TabControl)Campo(x, "tabControl1")).SelectedTab = (TabPage)Campo(x, "tabPageMaisInfo");
                    // The first row after opening must be the later import (DEPENDENTE DOIS);
                    // after the previous button it must be DEPENDENTE UM.
                    dependentes.Add(Convert.ToString(grade.Rows[0].Cells["Nome Dependente"].Value));
                    Janela.Chama(x, "btnUnimedAnterior_Click");
                    dependentes.Add(Convert.ToString(grade.Rows[0].Cells["Nome Dependente"].Value));
                });
            }
            finally
            {
                Configuracao.Carregar();
            }
            Assert.Equal(new[] { "DEPENDENTE DOIS", "DEPENDENTE UM" }, dependentes);
        }
    }
}
