using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AcessoBD;
using BrightIdeasSoftware;
using CustomControls;
using Integrador;
using Newtonsoft.Json.Linq;
using Tests.CTRL;
using Tests.Perifericos;
using Xunit;

namespace Tests.Integrador
{
    /// <summary>
    /// The orders window (frmIntegrador) with the store's own ordering app ("Cardápio Digital")
    /// through the cloud stand-in.
    /// </summary>
    [Collection("Banco")]
    public class JanelaAppTests
    {
        /// <summary>A delivery order of the app: two items of code 620, paid online.</summary>
        static string PedidoApp(int lojaId, string cliente)
        {
            return (string)Nuvem.Admin("admin/app/pedidos", new
            {
                lojaId,
                customer = new { id = "cli-620", name = cliente, phone = "11912345678", taxPayerIdentificationNumber = "" },
                inLocoLocation = "",
                deliveryMethod = new { mode = "DELIVERY", deliveredBy = "MERCHANT", id = "DEFAULT" },
                deliveryAddress = new { streetName = "Rua das Palmeiras", streetNumber = "62", neighborhood = "Centro", city = "São Paulo", state = "SP", postalCode = "01001-000", complement = "", reference = "" },
                items = new[] { new { index = "1", name = "MARMITA DO DIA", quantity = 2, price = 18m, externalCode = "620", observations = "" } },
                subTotal = 36m, deliveryFee = 0m, totalPrice = 36m,
                total = new { subTotal = 36m, deliveryFee = 0m, orderAmount = 36m, additionalFees = 0m },
                deliveryDateTime = DateTime.UtcNow.AddMinutes(40),
                payments = new[] { new { name = "CREDITO", value = 36m, prepaid = true, changeFor = 0m } },
                benefits = new object[0]
            })["id"];
        }

        /// <summary>The window over a register, for a new cloud account (with the tables' app if mesas).</summary>
        static frmIntegrador Janela(int caixa, bool mesas = false)
        {
            string email = Nuvem.Email("app");
            int lojaId = (int)Nuvem.Admin("admin/contas", new { email, senha = "segredo", loja = new { nome_fantasia = "LOJA APP", cnpj = "11222333000181", cidade = "São Paulo", appMesa = mesas } })["lojaId"];
            Configuracao.nuvemEmail = email;
            Configuracao.nuvemSenha = "segredo";
            // the session cache is this account's before the window's integrations log in: an
            // earlier test's cloud loop may still be logging in with that test's account
            for (int i = 0; i < 10 && Configuracao.nuvemDados?.Loja?.id != lojaId; i++)
            {
                Configuracao.nuvemDados = null;
                new API.nuvemAPI().VerificaDadosCache().Wait();
            }
            var moeda = moedaDAO.retornaMoedas()[0];
            Configuracao.cdpMoeda = Configuracao.iFoodMoeda = moeda.Cod_moeda;
            PerifericosTests.ConfiguraImpressora();
            // the product the app's orders name, known to the integrations as they start
            CaixaTests.Produto(620, "MARMITA DO DIA", 18m);
            var f = new frmIntegrador(CaixaTests.AbreCaixa(caixa, new Observador()));
            f.Tag = lojaId;
            return f;
        }

        /// <summary>Runs the steps on the window's loop, each once the one before is done.</summary>
        static List<string> caixas = new List<string>();

        static void Passos(frmIntegrador f, params Func<bool>[] passos)
        {
            var fila = new Queue<Func<bool>>(passos);
            f.Show();
            for (var fim = DateTime.Now.AddSeconds(240); fila.Count > 0 && DateTime.Now < fim; Thread.Sleep(300))
            {
                Application.DoEvents();
                if (fila.Peek()())
                    fila.Dequeue();
            }
            string erro = ((Label)Tests.Janela.Campo(f, "lblErro")).Text;
            f.Dispose();
            Assert.True(fila.Count == 0, "passo " + (passos.Length - fila.Count + 1) + ": " + erro + " " + string.Join(" | ", caixas));
        }

        static string Situacao(int lojaId, string id)
        {
            return (string)((JArray)Nuvem.Get("admin/dados/Pedido_app?loja=" + lojaId)).Single(p => (string)p["id"] == id)["situacao"];
        }

        static Func<bool> Clica(frmIntegrador f, string botao)
        {
            return () =>
            {
                var b = (Button)Tests.Janela.Campo(f, botao);
                if (!b.Enabled)
                    return false;
                b.PerformClick();
                return true;
            };
        }

        [Fact]
        public void Pedido_do_app_confirmado_pronto_e_despachado_pelos_botoes_e_o_seguinte_confirmado_automaticamente()
        {
            try
            {
                var f = Janela(62);
                int lojaId = (int)f.Tag;
                string id = PedidoApp(lojaId, "Bruno Carvalho Lima");
                var lista = (ObjectListView)Tests.Janela.Campo(f, "lvPedidos");
                iFood.Order pedido = null;
                string segundo = null;
                Passos(f,
                    // the orders of the earlier windows are listed too, from the database
                    () => { lista.SelectedObject = pedido = lista.Objects.Cast<iFood.Order>().FirstOrDefault(o => o.reference == id); return pedido != null; },
                    Clica(f, "btnConfirmar"),
                    Clica(f, "btnPronto"),
                    () => Situacao(lojaId, id) == "READY_TO_DELIVER",
                    Clica(f, "btnDespachar"),
                    () => Situacao(lojaId, id) == "DISPATCHED",
                    () => (pedido = lista.Objects.Cast<iFood.Order>().First(o => o.reference == id)).pedidoIntegrador.Num_seq_ped > 0,
                    // automatic confirmation: the next order is confirmed with no button clicked
                    () => { Tests.Janela.Controle<CheckBox>(f, c => c.Text == "Confirmar automaticamente").Checked = true; segundo = PedidoApp(lojaId, "Carla Dias"); return true; },
                    () => new[] { "CONFIRMED", "PREPARATION_STARTED" }.Contains(Situacao(lojaId, segundo)));
                int nsp = pedido.pedidoIntegrador.Num_seq_ped;
                Assert.Equal(2m, Convert.ToDecimal(Banco.Valor("select sum(qtd_it) from itens where cod_prod = 620 and num_seq_ped = ?0", nsp)));
                Assert.Equal(36m, Convert.ToDecimal(Banco.Valor("select sum(mm.valor) from movimento_moeda mm join movimento m on m.cod_mov = mm.cod_mov where m.num_seq_ped = ?0", nsp)));
            }
            finally
            {
                Configuracao.Carregar();
            }
        }

        /// <summary>
        /// The store list's Abrir/Fechar loja flips the Cardápio Digital store from the open state
        /// the window starts in (set so in the cloud first), and back; a waiter called at a table
        /// is listed in the store's detail and its slip printed. After a click the cloud's record
        /// is checked: under load the row's status text may show an older answer, so it is not read.
        /// </summary>
        [Fact]
        public void Loja_fechada_e_aberta_pela_janela_e_garcom_chamado_impresso()
        {
            string ultimo = Configuracao.getConfigLocal(Configuracao.Local.appLojaUltimoEventoImpresso);
            try
            {
                // the cloud stand-in's ids start over each run: no waiter request printed yet
                Configuracao.setConfigLocal(Configuracao.Local.appLojaUltimoEventoImpresso, "0");
                DateTime inicio = DateTime.Now.AddSeconds(-1);
                var f = Janela(83, true);
                int lojaId = (int)f.Tag;
                Nuvem.Admin("admin/dados/Loja_status", new { lojaId, aberto = true, inicio = DateTime.UtcNow, fim = DateTime.MinValue, motivo = "Aberta" });
                Nuvem.Admin("admin/app/lojaEventos", new { lojaId, code = "REQUEST_WAITER", location = "812" });
                var lojas = (ObjectListView)Tests.Janela.Campo(f, "lvLojas");
                var detalhe = (RichTextBox)Tests.Janela.Campo(f, "rtbDetalhe");
                // the iFood store is listed too, in the order the integrations report
                Func<OLVListItem> app = () => lojas.Items.Cast<OLVListItem>().FirstOrDefault(i => (((IntegradorDecoration)((OLVListSubItem)i.SubItems[0]).Decoration)?.Description ?? "").StartsWith("Cardápio Digital"));
                Func<bool> aberta = () => (bool)((JArray)Nuvem.Get("admin/dados/Loja_status?loja=" + lojaId)).Single()["aberto"];
                // an error of the button is a message box: closed, so the steps end; the row is
                // selected again before each click, as the list may have been reordered
                Tests.Janela.FecharMensagens(2, caixas);
                Passos(f,
                    () => { if (app() == null) return false; lojas.SelectedIndex = app().Index; return true; },
                    () => detalhe.Text.Contains("MESA 812: GARÇOM"),
                    () => { lojas.SelectedIndex = app().Index; return Clica(f, "btnLoja")(); },
                    () => !aberta(),
                    () => { lojas.SelectedIndex = app().Index; return Clica(f, "btnLoja")(); },
                    () => aberta());
                string texto = null;
                for (var fim = DateTime.Now.AddSeconds(60); DateTime.Now < fim && (texto == null || !texto.Contains("MESA 812")); )
                    texto = PerifericosTests.ProximoPdf(inicio);
                Assert.Contains("MESA 812", texto);
                Assert.Contains("GARÇOM", texto);
            }
            finally
            {
                Configuracao.setConfigLocal(Configuracao.Local.appLojaUltimoEventoImpresso, ultimo);
                Configuracao.Carregar();
            }
        }
    }
}
