using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AcessoBD;
using BLL;
using CTRL;
using CustomControls;
using TelasComuns;
using Tests.CTRL;
using Tests.Perifericos;
using Xunit;

namespace Tests.Toten
{
    /// <summary>
    /// The view ControlerTotem talks to, answering as the kiosk's staff would; the phases it is
    /// told of are kept (frmInicio.atualizar acts on Comanda, Produto, ItemVendido, ...).
    /// </summary>
    public class ObservadorTotem : Observador, iObservador
    {
        public ControlerTotem totem;
        public readonly List<ControlerPDV.Fase> fases = new List<ControlerPDV.Fase>();
        void iObservador.atualizar() { fases.Add(totem.getFaseAtual()); }
    }

    [Collection("Banco")]
    public class TotemTests : IDisposable
    {
        /// <summary>The list's fonts, as frmInicio sets them before its frmToten is made.</summary>
        public TotemTests()
        {
            decorationItem.FontSize = 15.75f;
            decorationPagamento.FontSize = 20.25f;
        }

        /// <summary>The other tests' registers open no cash tab and have no turnstile.</summary>
        public void Dispose()
        {
            Configuracao.cmd_cx = 0;
            Configuracao.catraca_possui = false;
            clsAcessoDados.executar("update moeda set sitef_funcao = '' where cod_moeda in (2, 3)");
        }

        /// <summary>The kiosk controller of frmInicio, in market mode (cash tab cmd), its tab opened.</summary>
        public static ControlerTotem Totem(int caixa, int cmd, ObservadorTotem obs)
        {
            PerifericosTests.ConfiguraImpressora();
            Configuracao.num_cx = caixa;
            Configuracao.cmd_cx = cmd;
            Configuracao.pdvConfirmaVenda = 10000m;
            pdvDAO.retornaComanda(cmd, true);
            var totem = new ControlerTotem();
            obs.totem = totem;
            totem.adicionaObservador(obs);
            totem.setLogin(Configuracao.objUser);
            totem.setNumeroAberturaCaixa(0);
            totem.setInicializa();
            return totem;
        }

        [Fact]
        public void Autoteste_libera_e_produto_escaneado_soma_o_total()
        {
            string pasta = Path.Combine(Path.GetTempPath(), "catraca");
            Directory.CreateDirectory(pasta);
            Configuracao.catraca_possui = true;
            Configuracao.catraca_modelo = "Acesso";
            Configuracao.catraca_path_xml = pasta;
            // the kiosk's Débito and Crédito buttons: SiTef debit (2) and credit (3) functions
            clsAcessoDados.executar("update moeda set sitef_funcao = '2' where cod_moeda = 3");
            clsAcessoDados.executar("update moeda set sitef_funcao = '3' where cod_moeda = 2");
            CaixaTests.Produto(7891000100103, "AGUA MINERAL 500ML", 3.50m);
            var obs = new ObservadorTotem();
            var totem = Totem(8, 908, obs);
            Assert.Equal(ControlerPDV.Fase.Produto, totem.getFaseAtual());
            Assert.True(totem.ComandaCaixaAberta());
            Assert.Equal(0m, totem.getTotal());

            // the self-test (frmInicio.totemStatus runs it in the background): register opened,
            // test page printed, turnstile file written; no error, so the kiosk unlocks
            DateTime inicio = DateTime.Now.AddSeconds(-1);
            totem.set_iCommand_Execute();
            Assert.True(totem.erroEmpty(), totem.erroEmpty() ? "" : totem.getErro());
            Assert.NotEqual(0, totem.Num_abt_cx);
            Assert.NotNull(caixaDAO.getCaixaAbertoPorNumero(8));
            Assert.Contains("TESTE DE ACENTOS", PerifericosTests.ProximoPdf(inicio));
            Assert.Contains("EVENTO=\"C\"", File.ReadAllText(Path.Combine(pasta, "0.xml")));

            // products scanned as a customer would: sold on the cash tab, and ItemVendido (the
            // phase on which frmInicio opens frmToten) is told
            totem.setDigitacao("7891000100103");
            totem.setDigitacao("2*7891000100103");
            Assert.Contains(ControlerPDV.Fase.ItemVendido, obs.fases);
            Assert.Equal(10.50m, totem.getTotal());
            Assert.Equal(3m, Convert.ToDecimal(Banco.Valor("select sum(i.qtd_it) from itens i join comanda c on c.num_seq_ped = i.num_seq_ped where c.cod_cmd = 908")));

            // the payment choice (frmInicio.Pagamento_Click on Débito): the payment is taken and
            // PagamentoCompleto (on which frmInicio finishes the sale) is told; the card, the
            // fiscal receipt and the finish are the payment's own issue
            moeda debito = totem.getMoedaDebito();
            Assert.Equal(3, debito.Cod_moeda);
            obs.fases.Clear();
            totem.setCPF(null);
            totem.setPagamentoTotem(debito);
            Assert.Equal(new[] { ControlerPDV.Fase.PagamentoEfetuado, ControlerPDV.Fase.PagamentoCompleto }, obs.fases.ToArray());
            Assert.True(totem.totemPodeFinalizar());
        }

        [Fact]
        public void Tempo_esgotado_remove_os_itens_nao_pagos()
        {
            CaixaTests.Produto(7891000100110, "BISCOITO", 4.20m);
            var obs = new ObservadorTotem();
            var totem = Totem(9, 909, obs);
            totem.set_iCommand_Execute();
            totem.setDigitacao("7891000100110");
            Assert.Equal(4.20m, totem.getTotal());

            // frmToten's idle countdown ends in lblSair_Click: in market mode the unpaid items are
            // deleted (PDV_Deletar, authorized by a staff login through the view), then the kiosk
            // starts over on its empty cash tab, the Produto phase on which frmToten hides
            obs.fases.Clear();
            if (totem.ComandaCaixaAberta() && totem.possuiItens())
                totem.setDeletaComanda();
            totem.setInicializa();
            Assert.Equal(0m, totem.getTotal());
            Assert.False(totem.possuiItens());
            Assert.Equal(ControlerPDV.Fase.Produto, obs.fases[obs.fases.Count - 1]);
            Assert.Equal(0L, Convert.ToInt64(Banco.Valor("select count(*) from itens i join comanda c on c.num_seq_ped = i.num_seq_ped where c.cod_cmd = 909")));
        }

        /// <summary>
        /// frmToten's countdown stands still while a payment's prompt is open (frmInicio's payment
        /// handler asks the CPF through frmTEFIterativo.CPF, then the card), so that it cannot end
        /// in Sair under a card transaction; the prompt answered, it starts over from the full count.
        /// </summary>
        [Fact]
        public void Contagem_parada_enquanto_o_pagamento_pergunta()
        {
            clsAcessoDados.executar("update moeda set sitef_funcao = '2' where cod_moeda = 3");
            CaixaTests.Produto(7891000100134, "CHOCOLATE", 5.60m);
            var totem = Totem(13, 913, new ObservadorTotem());
            totem.set_iCommand_Execute();
            totem.setDigitacao("7891000100134");
            var tela = new global::Toten.frmToten(true, totem, (s, e) => frmTEFIterativo.CPF());
            var lidas = new List<string>();
            Action sair = () => lidas.Add(((Control)Janela.Campo(tela, "lblSair")).Text);
            // Débito touched after the tick (Mono ticks no timer inside its own tick); the countdown
            // read twice 3 s apart under the CPF prompt, then after Cancelar
            var passos = new Queue<Action>(new Action[] {
                () => tela.BeginInvoke((Action)((Button)Janela.Campo(tela, "lblDebito")).PerformClick),
                sair, () => { }, sair,
                () => Janela.Clicar(Application.OpenForms.OfType<frmTEFIterativo>().First(f => f.Visible), "Cancelar"),
                () => { sair(); tela.Hide(); } });
            var relogio = new Timer { Interval = 1500 };
            relogio.Tick += (s, e) => { if (passos.Count > 0) passos.Dequeue()(); };
            relogio.Start();
            tela.ShowDialog();
            relogio.Stop();
            tela.Dispose();

            Assert.Equal(lidas[0], lidas[1]);
            Assert.True(int.Parse(lidas[2].Substring(6)) >= 58, lidas[2]);
        }

        /// <summary>
        /// A customer scanning at frmToten touches nothing on the screen: the reader's keys in the
        /// scan box start the idle countdown over, so that a countdown near its end does not end
        /// in Sair, which deletes the cash tab with the items scanned.
        /// </summary>
        [Fact]
        public void Leitura_no_totem_reinicia_a_contagem()
        {
            CaixaTests.Produto(7891000100165, "PIPOCA", 2.30m);
            var totem = Totem(14, 914, new ObservadorTotem());
            totem.set_iCommand_Execute();
            totem.setDigitacao("7891000100165");
            var tela = new global::Toten.frmToten(true, totem, (s, e) => { });
            string lida = null;
            // the countdown 3 s from its end, then a scan typed through the X server as the reader
            // types it; read after the scan, the window hidden once the former end has passed
            var passos = new Queue<Action>(new Action[] {
                () =>
                {
                    typeof(global::Toten.frmToten).GetField("timerCount", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(tela, 3);
                    Janela.Ler("7891000100165");
                },
                () => lida = ((Control)Janela.Campo(tela, "lblSair")).Text,
                () => { }, () => { }, () => { },
                tela.Hide });
            var relogio = new Timer { Interval = 1500 };
            relogio.Tick += (s, e) => { if (passos.Count > 0) passos.Dequeue()(); };
            relogio.Start();
            tela.ShowDialog();
            relogio.Stop();
            tela.Dispose();

            Assert.True(int.Parse(lida.Substring(6)) >= 57, lida);
            Assert.Equal(2m, Convert.ToDecimal(Banco.Valor("select coalesce(sum(i.qtd_it), 0) from itens i join comanda c on c.num_seq_ped = i.num_seq_ped where c.cod_cmd = 914")));
        }
    }
}
