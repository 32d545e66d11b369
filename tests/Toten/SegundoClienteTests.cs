using System;
using AcessoBD;
using CTRL;
using CustomControls;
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
    }
}
