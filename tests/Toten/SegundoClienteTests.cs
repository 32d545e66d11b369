using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AcessoBD;
using BLL;
using BrightIdeasSoftware;
using CTRL;
using CustomControls;
using TelasComuns;
using Tests.Caixa;
using Tests.CTRL;
using Tests.Perifericos;
using Xunit;

namespace Tests.Toten
{
    [Collection("Banco")]
    public class SegundoClienteTests : IDisposable
    {
        public void Dispose()
        {
            Configuracao.cmd_cx = 0;
            clsAcessoDados.executar("update moeda set sitef_funcao = '' where cod_moeda = 3");
        }

        /// <summary>
        /// Two customers in a row at the market-mode kiosk, as frmInicio drives the controller:
        /// the first scans, pays by debit and the sale is finished by the background command
        /// (frmInicio.finaliza); the second scans a wrong code, is told so, then a product, which
        /// opens a sale of its own on the same cash tab.
        /// </summary>
        [Fact]
        public void Segundo_cliente_depois_que_o_primeiro_pagou()
        {
            PerifericosTests.ConfiguraImpressora();
            clsAcessoDados.executar("update moeda set sitef_funcao = '2' where cod_moeda = 3");
            CaixaTests.Produto(7891000100158, "SUCO DE UVA", 5.17m);
            Configuracao.num_cx = 11;
            Configuracao.cmd_cx = 911;
            Configuracao.pdvConfirmaVenda = 10000m;
            pdvDAO.retornaComanda(911, true);
            var obs = new ObservadorTotem();
            var totem = new ControlerTotem();
            obs.totem = totem;
            totem.adicionaObservador(obs);
            totem.setLogin(Configuracao.objUser);
            totem.setNumeroAberturaCaixa(0);
            totem.setInicializa();
            totem.set_iCommand_Execute();
            Assert.True(totem.erroEmpty(), totem.erroEmpty() ? "" : totem.getErro());

            totem.setDigitacao("7891000100158");
            totem.setCPF(null);
            totem.setPagamentoTotem(totem.getMoedaDebito());
            Assert.True(totem.totemPodeFinalizar());
            totem.set_iCommand_Execute();
            Assert.True(totem.erroEmpty(), totem.erroEmpty() ? "" : totem.getErro());
            Assert.Equal(0m, totem.getTotal());
            Assert.Equal(1L, Convert.ToInt64(Banco.Valor("select count(*) from movimento where valor_movimento = 5.17")));

            obs.fases.Clear();
            totem.setDigitacao("1234");
            Assert.Contains("PRODUTO", totem.getErro());
            totem.setDigitacao("7891000100158");
            Assert.True(totem.erroEmpty(), totem.erroEmpty() ? "" : totem.getErro());
            Assert.Contains(ControlerPDV.Fase.ItemVendido, obs.fases);
            Assert.Equal(5.17m, totem.getTotal());
            Assert.True(totem.ComandaCaixaAberta());
        }

        /// <summary>
        /// frmToten as frmInicio drives it for two customers in a row: shown modal on the first
        /// customer's scan, hidden when that customer leaves (Sair deletes the unpaid item), shown
        /// again on the next customer's scan. Shown again it lists the new item and starts the idle
        /// countdown afresh (under Mono neither Shown nor Activated comes the second time).
        /// </summary>
        [Fact]
        public void Tela_do_segundo_cliente_mostra_o_item_dele_e_a_contagem_inteira()
        {
            CaixaTests.Produto(96600, "AGUA TESTE TOTEM", 2.50m);
            CaixaTests.Produto(96601, "PAO TESTE TOTEM", 1.10m);
            var totem = TotemTests.Totem(87, 850, new ObservadorTotem());
            totem.set_iCommand_Execute();
            totem.setDigitacao("96600");
            // as frmInicio sets them before its frmToten is made
            global::TelasComuns.decorationItem.FontSize = 15.75f;
            global::TelasComuns.decorationPagamento.FontSize = 20.25f;
            var tela = new global::Toten.frmToten(true, totem, (s, e) => { });
            var saida = new Timer { Interval = 4000 };
            saida.Tick += (s, e) =>
            {
                saida.Stop();
                totem.setDeletaComanda();
                totem.setInicializa();
                tela.Hide();
            };
            saida.Start();
            tela.ShowDialog();

            totem.setDigitacao("96601");
            string contagem = null;
            List<string> itens = null;
            Janela.Responder<global::Toten.frmToten>(f =>
            {
                contagem = ((Control)Janela.Campo(f, "lblSair")).Text;
                itens = ((ObjectListView)Janela.Campo(f, "lstItens")).Objects.OfType<item>().Select(i => i.Desc_prod).ToList();
                f.Hide();
            });
            tela.ShowDialog();
            tela.Dispose();

            Assert.Equal(new[] { "PAO TESTE TOTEM" }, itens);
            Assert.True(int.Parse(contagem.Substring(6)) >= 59, contagem);
        }

        /// <summary>
        /// The kiosk (frmInicio) with the SAT on, so that Débito asks the CPF: the first customer
        /// touches Débito (a click through the X server, which gives the button the focus), answers
        /// Sem CPF and the sale is finished; the next customer's two scans, typed through the X
        /// server as the reader types them, sell both products and start no payment.
        /// </summary>
        [Fact]
        public void Depois_do_CPF_o_proximo_cliente_vende_os_dois_produtos()
        {
            try
            {
                VendaCaixaTests.CaixaNaFilaPDF();
                SATTests.Parametros(true, false, SATTests.ATIVACAO, "");
                clsAcessoDados.executar("update moeda set sitef_funcao = '2' where cod_moeda = 3");
                CaixaTests.Produto(96602, "ACAI TESTE TOTEM", 9.00m);
                CaixaTests.Produto(96603, "GRANOLA TESTE TOTEM", 4.50m);
                Configuracao.num_cx = 88;
                Configuracao.cmd_cx = 852;
                pdvDAO.retornaComanda(852, true);
                var f = new global::Toten.frmInicio();
                Func<global::Toten.frmToten> tela = () => Application.OpenForms.OfType<global::Toten.frmToten>().FirstOrDefault(x => x.Visible);
                Func<long> itens = () => Convert.ToInt64(Banco.Valor("select count(*) from itens i join comanda c on c.num_seq_ped = i.num_seq_ped where c.cod_cmd = 852"));
                int nsp = 0;
                bool pagamento = true;
                TotemPixTests.Passos(f,
                    TotemPixTests.Passo(() => TotemPixTests.Aberta<ReportaUsuario>(), () => Application.OpenForms.OfType<ReportaUsuario>().First(x => x.Visible).Close()),
                    TotemPixTests.Passo(() => TotemPixTests.Campo(f, "textBox").Visible && !TotemPixTests.Aberta<ReportaUsuario>(), () => Janela.Ler("96602")),
                    TotemPixTests.Passo(() => tela() != null, () =>
                    {
                        nsp = Convert.ToInt32(Banco.Valor("select num_seq_ped from comanda where cod_cmd = 852"));
                        Janela.Tocar(TotemPixTests.Campo(tela(), "lblDebito"));
                    }),
                    TotemPixTests.Passo(() => TotemPixTests.Aberta<frmTEFIterativo>(), () => Janela.Clicar(Application.OpenForms.OfType<frmTEFIterativo>().First(x => x.Visible), "Sem CPF")),
                    // the sale finished and the start screen back: the next customer
                    TotemPixTests.Passo(() => tela() == null && !TotemPixTests.Aberta<ReportaUsuario>()
                        && Convert.ToInt64(Banco.Valor("select count(*) from movimento where num_seq_ped = ?0", nsp)) > 0, () => Janela.Ler("96602")),
                    TotemPixTests.Passo(() => tela() != null && itens() == 1, () => Janela.Ler("96603")),
                    TotemPixTests.Passo(() => itens() == 2 || TotemPixTests.Aberta<frmTEFIterativo>(), () =>
                    {
                        pagamento = TotemPixTests.Aberta<frmTEFIterativo>();
                        if (pagamento)
                            Janela.Clicar(Application.OpenForms.OfType<frmTEFIterativo>().First(x => x.Visible), "Cancelar");
                        tela().Hide();
                    }));
                Assert.False(pagamento);
                Assert.Equal(2L, itens());
                // the first sale of the start is in the session the self-test opened
                Assert.Equal(Banco.Valor("select max(num_abt_cx) from caixas where num_cx = 88"), Banco.Valor("select num_abt_cx from movimento where num_seq_ped = ?0", nsp));
            }
            finally
            {
                Configuracao.cmd_cx = 0;
                clsAcessoDados.executar("update moeda set sitef_funcao = '' where cod_moeda = 3");
                SATTests.Limpa();
            }
        }

        /// <summary>
        /// A kiosk that stopped while a customer was buying, started again: the basket left on its
        /// cash tab is shown once the self-test has put the kiosk in operation; paid, the sale is
        /// finished once, in the register's session, and the next customer's scan sells.
        /// </summary>
        [Fact]
        public void Cesta_deixada_na_comanda_aparece_depois_do_autoteste_e_e_paga_uma_vez()
        {
            try
            {
                VendaCaixaTests.CaixaNaFilaPDF();
                clsAcessoDados.executar("update moeda set sitef_funcao = '2' where cod_moeda = 3");
                CaixaTests.Produto(96604, "MATE TESTE TOTEM", 3.00m);
                var anterior = TotemTests.Totem(89, 853, new ObservadorTotem());
                anterior.set_iCommand_Execute();
                anterior.setDigitacao("2*96604");
                int nsp = Convert.ToInt32(Banco.Valor("select num_seq_ped from comanda where cod_cmd = 853"));
                object ultimo = Banco.Valor("select coalesce(max(cod_mov), 0) from movimento");
                var f = new global::Toten.frmInicio();
                Func<global::Toten.frmToten> tela = () => Application.OpenForms.OfType<global::Toten.frmToten>().FirstOrDefault(x => x.Visible);
                bool emOperacaoNaCesta = false;
                TotemPixTests.Passos(f,
                    TotemPixTests.Passo(() => TotemPixTests.Aberta<ReportaUsuario>(), () => Application.OpenForms.OfType<ReportaUsuario>().First(x => x.Visible).Close()),
                    TotemPixTests.Passo(() => tela() != null, () =>
                    {
                        // the self-test done: the start screen in operation (its scan box shown)
                        emOperacaoNaCesta = TotemPixTests.Campo(f, "textBox").Visible;
                        Janela.Tocar(TotemPixTests.Campo(tela(), "lblDebito"));
                    }),
                    // the sale finished and the start screen back: the next customer's scan sells
                    TotemPixTests.Passo(() => tela() == null && !TotemPixTests.Aberta<ReportaUsuario>()
                        && Convert.ToInt64(Banco.Valor("select count(*) from movimento where num_seq_ped = ?0", nsp)) > 0, () => Janela.Ler("96604")),
                    TotemPixTests.Passo(() => tela() != null, () => tela().Hide()));
                Assert.True(emOperacaoNaCesta);
                Assert.Equal(1L, Convert.ToInt64(Banco.Valor("select count(*) from movimento where cod_mov > ?0", ultimo)));
                Assert.Equal(Banco.Valor("select max(num_abt_cx) from caixas where num_cx = 89"), Banco.Valor("select num_abt_cx from movimento where num_seq_ped = ?0", nsp));
            }
            finally
            {
                Configuracao.cmd_cx = 0;
                clsAcessoDados.executar("update moeda set sitef_funcao = '' where cod_moeda = 3");
            }
        }
    }
}
