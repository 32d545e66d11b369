using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AcessoBD;
using CTRL;
using CustomControls;
using Newtonsoft.Json.Linq;
using TelasComuns;
using Tests.CTRL;
using Tests.Perifericos;
using Xunit;

namespace Tests.Toten
{
    [Collection("Banco")]
    public class TotemPixTests : IDisposable
    {
        public void Dispose()
        {
            Configuracao.cmd_cx = 0;
            clsAcessoDados.executar("update moeda set sitef_funcao = '' where cod_moeda = 4");
            Configuracao.Carregar();
        }

        internal static Control Campo(object dono, string nome)
        {
            return (Control)Janela.Campo(dono, nome);
        }

        /// <summary>
        /// Runs the steps (a condition, then what is done) on the window's loop, each once the one
        /// before is done; the modal windows left open when the time is over are closed, so that
        /// no step can block the runner.
        /// </summary>
        internal static void Passos(Form f, params Tuple<Func<bool>, Action>[] passos)
        {
            var fila = new Queue<Tuple<Func<bool>, Action>>(passos);
            var fim = DateTime.Now.AddSeconds(150);
            string visto = null, tempos = "";
            var inicio = DateTime.Now;
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                if (DateTime.Now > fim)
                {
                    visto = visto ?? string.Join(", ", Application.OpenForms.Cast<Form>().Where(x => x.Visible).Select(x => x.GetType().Name + (x.Enabled ? "" : " (desabilitada)") + (x is ReportaUsuario ? " " + Campo(x, "lblTitulo").Text + " " + Campo(x, "lblMensagem").Text : "")));
                    Application.OpenForms.Cast<Form>().Where(x => x.Modal && x.Visible).Reverse().ToList().ForEach(x => x.Close());
                }
                // the step runs after the tick: Mono ticks no timer inside its own tick
                else if (fila.Count > 0 && fila.Peek().Item1())
                {
                    f.BeginInvoke(fila.Dequeue().Item2);
                    tempos += " " + (int)(DateTime.Now - inicio).TotalSeconds + "s";
                }
            };
            timer.Start();
            f.Show();
            while (fila.Count > 0 && DateTime.Now < fim)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
            timer.Stop();
            f.Close();
            f.Dispose();
            Assert.True(fila.Count == 0, "passos por fazer: " + fila.Count + " (feitos em" + tempos + "); janelas: " + visto);
        }

        internal static Tuple<Func<bool>, Action> Passo(Func<bool> quando, Action faz)
        {
            return Tuple.Create(quando, faz);
        }

        internal static bool Aberta<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().Any(x => x.Visible);
        }

        /// <summary>
        /// The market-mode kiosk (frmInicio) with a PIX button: the product scanned, Pix chosen,
        /// the QR window waits until the customer pays the charge in the cloud, and the sale is
        /// then finished on its own.
        /// </summary>
        [Fact]
        public void Compra_paga_por_PIX_na_nuvem_e_finalizada()
        {
            int lojaId = Nuvem.NovaConta(Nuvem.Email("totempix"), "segredo");
            clsAcessoDados.executar("update moeda set sitef_funcao = 'PIX' where cod_moeda = 4");
            CaixaTests.Produto(96501, "AGUA DE COCO", 7.30m);
            PerifericosTests.ConfiguraImpressora();
            Configuracao.num_cx = 84;
            Configuracao.cmd_cx = 820;
            Configuracao.pdvConfirmaVenda = 10000m;
            pdvDAO.retornaComanda(820, true);
            var f = new global::Toten.frmInicio();
            int nsp = 0;
            Func<JObject> cobranca = () => ((JArray)Nuvem.Get("admin/dados/Pix?loja=" + lojaId)).Cast<JObject>().FirstOrDefault();
            Passos(f,
                // the mode notice; then the self-test unlocks the scan box
                Passo(() => Aberta<ReportaUsuario>(), () => Application.OpenForms.OfType<ReportaUsuario>().First(x => x.Visible).Close()),
                Passo(() => Campo(f, "textBox").Visible && !Aberta<ReportaUsuario>(), () =>
                {
                    Campo(f, "textBox").Text = "96501";
                    Janela.Chama(f, "textBox_KeyDown", Campo(f, "textBox"), new KeyEventArgs(Keys.Return));
                }),
                // the items' screen: the Pix button
                Passo(() => Aberta<global::Toten.frmToten>(), () =>
                {
                    nsp = Convert.ToInt32(Banco.Valor("select num_seq_ped from comanda where cod_cmd = 820"));
                    Janela.Chama(f, "Pagamento_Click", Campo(Application.OpenForms.OfType<global::Toten.frmToten>().First(), "lblPix"), EventArgs.Empty);
                }),
                // the customer pays the QR shown
                Passo(() => Aberta<global::Caixa.frmPIX>() && cobranca() != null, () => Nuvem.Admin("admin/pix/" + cobranca()["id"] + "/pagar", new { })),
                // the QR window closes on the payment, the sale is finished and the kiosk is free
                Passo(() => !Aberta<global::Caixa.frmPIX>() && !Aberta<global::Toten.frmToten>() && !Aberta<ReportaUsuario>() && !Campo(f, "lblBloqueado").Visible
                    && Convert.ToInt64(Banco.Valor("select count(*) from movimento where num_seq_ped = ?0", nsp)) > 0, () => { }));
            // the next register's window is made for its own payments
            global::Caixa.frmPIX.getInstance(null).Dispose();
            Assert.Equal("approved", (string)cobranca()["status"]);
            Assert.Equal(7.30m, Convert.ToDecimal(Banco.Valor("select valor_movimento from movimento where num_seq_ped = ?0", nsp)));
            Assert.Equal(7.30m, Convert.ToDecimal(Banco.Valor("select sum(mm.valor) from movimento_moeda mm join movimento m on m.cod_mov = mm.cod_mov where mm.cod_moeda = 4 and m.num_seq_ped = ?0", nsp)));
        }

        /// <summary>
        /// The tab-mode kiosk's Juntar outra Comanda: the customer's tab is shown, the other tab is
        /// scanned under the wait notice into the items' screen, the notice closes and its items
        /// are brought into the customer's tab.
        /// </summary>
        [Fact]
        public void Comanda_juntada_traz_os_itens_e_soma_o_total()
        {
            PerifericosTests.ConfiguraImpressora();
            CaixaTests.Produto(96510, "PASTEL DE QUEIJO", 8.50m);
            CaixaTests.Produto(96511, "CALDO DE CANA", 6m);
            pdvDAO.retornaComanda(821, true);
            pdvDAO.retornaComanda(822, true);
            var caixa = CaixaTests.AbreCaixa(85, new Observador());
            caixa.setComanda("821");
            caixa.setDigitacao("2*96510");
            caixa.setComanda("822");
            caixa.setDigitacao("96511");

            // the kiosk in tab mode (frmInicio_Load), unlocked by its self-test, the first tab scanned
            Configuracao.num_cx = 86;
            Configuracao.cmd_cx = 0;
            var totem = new ControlerTotem();
            var obs = new ObservadorTotem { totem = totem };
            totem.adicionaObservador(obs);
            totem.setLogin(Configuracao.objUser);
            totem.setNumeroAberturaCaixa(0);
            totem.setInicializa();
            totem.set_iCommand_Execute();
            Assert.True(totem.erroEmpty(), totem.erroEmpty() ? "" : totem.getErro());
            totem.setComanda("821");
            Assert.Equal(17m, totem.getTotalConta());

            // frmToten modal, as frmInicio shows it; Juntar touched, the other tab read by the
            // scanner (typed through the X server) into the box under the wait notice
            var f = new global::Toten.frmToten(false, totem, (s, e) => { });
            bool aviso = false, avisoNoFim = true;
            int passo = 0;
            var timer = new System.Windows.Forms.Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                if (++passo == 2)
                {
                    Janela.Chama(f, "lblJuntar_Click", Campo(f, "lblJuntar"));
                    aviso = Application.OpenForms.OfType<ReportaUsuario>().Any(x => x.Visible);
                    Janela.Ler("**822", 1);
                }
                if (passo > 2 && (totem.getTotalConta() == 23m || passo > 40))
                {
                    timer.Stop();
                    avisoNoFim = Application.OpenForms.OfType<ReportaUsuario>().Any(x => x.Visible);
                    f.Hide();
                }
            };
            timer.Start();
            try
            {
                f.ShowDialog();
            }
            finally
            {
                ReportaUsuario.CloseWait();
                f.Dispose();
            }
            Assert.True(aviso);
            // the scan closed the notice (juntaComandaFecha)
            Assert.False(avisoNoFim);
            Assert.True(totem.erroEmpty(), totem.erroEmpty() ? "" : totem.getErro());
            Assert.Equal(23m, totem.getTotalConta());
            var itens = totem.getItens().Select(i => i.get_iItemPdv_Descricao()).ToList();
            Assert.Equal(2, itens.Count);
            Assert.Contains(itens, d => d.Contains("CALDO DE CANA"));
            Assert.Contains(itens, d => d.Contains("PASTEL DE QUEIJO"));
            Assert.Equal(3m, Convert.ToDecimal(Banco.Valor("select sum(i.qtd_it) from itens i join comanda c on c.num_seq_ped = i.num_seq_ped where c.cod_cmd = 821")));
            Assert.Equal(0L, Convert.ToInt64(Banco.Valor("select count(*) from itens i join comanda c on c.num_seq_ped = i.num_seq_ped where c.cod_cmd = 822")));
        }
    }
}
