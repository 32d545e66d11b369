using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AcessoBD;
using BLL;
using CustomControls;
using global::Caixa;
using global::Perifericos;
using TelasComuns;
using Tests.CTRL;
using Tests.Perifericos;
using Xunit;

namespace Tests.Caixa
{
    [Collection("Banco")]
    public class EtiquetaCaixaTests
    {
        /// <summary>
        /// Funções → Etiqueta with the shipped template "Produto pesado.zpl": each product typed
        /// and confirmed with Enter, weighed on the scale, its label printed (Imprimir - F5).
        /// </summary>
        [Fact]
        public void Etiquetas_de_dois_produtos_um_pesado_na_fila_Etiqueta()
        {
            CaixaTests.Produto(411, "QUEIJO MUSSARELA FATIADO", 39.90m);
            CaixaTests.Produto(412, "PAO DE QUEIJO PACOTE", 24.50m);
            clsAcessoDados.executar("update produto set uni_prod = 'KG', dias_vld_prod = 5 where cod_prod = 411");
            Janela.Responder<frmLogin>(f => Tests.CustomControls.LoginTests.Digitar(f, "admin", "admin"));
            Assert.True(frmLogin.logout(privilegios.privilegiosIndex.ProdutoEtiqueta));

            string pid = PerifericosTests.LigaBalanca();
            var etiquetas = new List<string>();
            string erro = null;
            // an error the form reports is kept and its window closed
            var mensagens = new Timer { Interval = 100 };
            mensagens.Tick += (s, e) => Application.OpenForms.OfType<ReportaUsuario>().ToList().ForEach(r => { erro = ((Control)Janela.Campo(r, "lblMensagem")).Text; r.Close(); });
            mensagens.Start();
            try
            {
                using (var f = new frmEtiqueta(Balanca.getBalanca(new serialPC("9", 9600, 0), "Toledo-PRT2")))
                {
                    Janela.Responder<frmEtiqueta>(x =>
                    {
                        var txtProduto = (Control)Janela.Campo(x, "txtProduto");
                        foreach (string codigo in new[] { "411", "412" })
                        {
                            txtProduto.Text = codigo;
                            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(txtProduto, new object[] { new KeyEventArgs(Keys.Enter) });
                            etiquetas.Add(ImpressoraRawTests.NaFilaEtiqueta(() => Janela.Clicar(x, "Imprimir - F5")));
                        }
                        x.Close();
                    });
                    f.ShowDialog();
                }
            }
            finally
            {
                mensagens.Stop();
                Process.Start("kill", pid).WaitForExit();
            }

            Assert.Null(erro);
            // 1,250 kg less the 0,001 kg tare at R$ 39,90 the kg; the barcode carries code and total
            Assert.Contains("^FDQUEIJO MUSSARELA FAT^FS", etiquetas[0]);
            Assert.Contains("^FDIADO^FS", etiquetas[0]);
            Assert.Contains("R$ kg: 39,90", etiquetas[0]);
            Assert.Contains("Peso: 1,249 kg  Total R$ 49,84", etiquetas[0]);
            Assert.Contains("^FD2411000049840^FS", etiquetas[0]);
            Assert.Contains("Val: " + DateTime.Now.AddDays(5).ToString("dd/MM/yyyy"), etiquetas[0]);
            Assert.Contains("^PQ1", etiquetas[0]);
            // sold by the unit: no price per kg, the unit price as the total
            Assert.Contains("^FDPAO DE QUEIJO PACOTE^FS", etiquetas[1]);
            Assert.Contains("Por unidade ^FS", etiquetas[1]);
            Assert.Contains("Total R$ 24,50", etiquetas[1]);
        }
    }
}
