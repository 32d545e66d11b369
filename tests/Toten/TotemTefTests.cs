using System;
using System.IO;
using AcessoBD;
using BLL;
using CTRL;
using CustomControls;
using TelasComuns;
using Tests.Caixa;
using Tests.CTRL;
using Tests.Perifericos;
using Xunit;

namespace Tests.Toten
{
    /// <summary>
    /// The kiosk's Débito through TEF (the CliSiTef stand-in), with the licence's TEF right set in
    /// this process as a licensed store would have it.
    /// </summary>
    [Collection("Banco")]
    public class TotemTefTests : IDisposable
    {
        public void Dispose()
        {
            TefCaixaTests.AguardaFilaPdf();
            Configuracao.cmd_cx = 0;
            clsAcessoDados.executar("update moeda set sitef_funcao = '' where cod_moeda in (2, 3)");
            clsAcessoDados.executar("delete from parametros where cod_param = 90");
            Configuracao.Carregar();
        }

        [Fact]
        public void Compra_paga_no_debito_pelo_TEF_e_finalizada()
        {
            configDAO.gravaConfigSistema(90, config.getParamToSave("127.0.0.1", "00000001", "1234", false, "/tmp/tefgp"));
            clsAcessoDados.executar("update moeda set sitef_funcao = '2' where cod_moeda = 3");
            clsAcessoDados.executar("update moeda set sitef_funcao = '3' where cod_moeda = 2");
            Configuracao.Carregar();
            Configuracao.adminUser.tef = true;
            CaixaTests.Produto(7891000100141, "SUCO DE UVA", 6.40m);

            // frmInicio_Load: the kiosk, its TEF prompts joined to frmTEFIterativo, the self-test
            var obs = new ObservadorTotem();
            var totem = TotemTests.Totem(12, 912, obs);
            Assert.True(totem.getTEF());
            TefCaixaTests.JanelaTefNestaThread();
            totem.setSiTEF_EventHandler_Iterativo(frmTEFIterativo.getEventHandler());
            totem.set_iCommand_Execute();
            Assert.True(totem.erroEmpty(), totem.erroEmpty() ? "" : totem.getErro());
            totem.setDigitacao("7891000100141");

            // Débito: the card typed on the TEF window, the password on the pinpad
            TefCaixaTests.Responder("4111111111111111", "1");
            obs.fases.Clear();
            totem.setCPF(null);
            totem.setPagamentoTotem(totem.getMoedaDebito());
            Assert.Contains(ControlerPDV.Fase.PagamentoCompleto, obs.fases);
            Assert.True(totem.totemPodeFinalizar());
            int nsp = Convert.ToInt32(Banco.Valor("select num_seq_ped from comanda where cod_cmd = 912"));
            Assert.Equal("DEBITO A VISTA", Banco.Valor("select descritivo_modalidade from sitef where num_seq_ped = ?0", nsp));

            // frmInicio.finaliza: the background work confirms the card, prints its slip and saves
            // the sale
            DateTime inicio = DateTime.Now.AddSeconds(-1);
            totem.set_iCommand_Execute();
            Assert.True(totem.erroEmpty(), totem.erroEmpty() ? "" : totem.getErro());
            Assert.Equal("1", Banco.Valor("select group_concat(finaliza_sitef_interativo) from sitef where num_seq_ped = ?0", nsp).ToString());
            string nsu = Banco.Valor("select nsu_host from sitef where num_seq_ped = ?0", nsp).ToString();
            Assert.Contains("CONFIRMADA nsu=" + nsu, File.ReadAllText("CliSiTef.log"));
            Assert.Equal(6.40m, Convert.ToDecimal(Banco.Valor("select valor_movimento from movimento where num_seq_ped = ?0", nsp)));
            Assert.Contains("TRANSACAO AUTORIZADA COM SENHA", PerifericosTests.ProximoPdf(inicio));
        }
    }
}
