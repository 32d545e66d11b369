using System;
using CTRL;
using CustomControls;
using Tests.CTRL;
using Xunit;

namespace Tests.Caixa
{
    /// <summary>
    /// The cloud NFC-e (ControlerNFCeNuvem, "NFC-e pela nuvem" of the register) through the cloud
    /// stand-in, which checks the receipt as the authority does.
    /// </summary>
    [Collection("Banco")]
    public class NFCeNuvemTests
    {
        [Fact]
        public void NFCe_pela_nuvem_recusada_com_certificado_de_outro_CNPJ_e_autorizada_com_o_da_loja()
        {
            try { Venda(); }
            finally
            {
                Fiscal.Limpa();
                Configuracao.nuvemDados = null;
            }
        }

        static void Venda()
        {
            // the certificate of another company saved on the NFC-e tab
            Fiscal.Loja(true, true, Fiscal.Certificado("99888777000161"));
            Nuvem.NovaConta(Nuvem.Email("nfce"), "nfce123");
            Assert.True(Configuracao.caixa_nfce_nuvem);
            CaixaTests.Produto(330, "AGUA MINERAL", 4.00m);
            CaixaTests.Produto(331, "SANDUICHE & SUCO", 11.00m);
            var obs = new Observador();
            var caixa = NFCeCaixaTests.Caixa(obs);
            Assert.IsType<ControlerNFCeNuvem>(caixa.ObjNFCe);

            int nsp = NFCeCaixaTests.Vende(caixa, 170);
            Assert.Equal("Digitacao", NFCeCaixaTests.Nfce(nsp, "status"));
            Assert.Contains("213 - Rejeição: CNPJ-Base do Emitente difere do CNPJ-Base do Certificado Digital", caixa.getErro());

            // the store's own certificate saved; the NFC-e list's resend authorises it in the cloud
            Fiscal.Loja(true, true);
            Assert.Null(NFCeCaixaTests.Lista(x => x.ReenviaPendentes()));
            Assert.Equal("Arquivado", NFCeCaixaTests.Nfce(nsp, "status"));
            Assert.NotEmpty(NFCeCaixaTests.Nfce(nsp, "nProt").ToString());

            // the sale cancelled at the POS cancels it in the cloud
            caixa = NFCeCaixaTests.Caixa(obs);
            int mov = Convert.ToInt32(Banco.Valor("select cod_mov from movimento where num_seq_ped = ?0", nsp));
            global::AcessoBD.pdvDAO.retornaComanda(908, true);
            // the cancellation's tab, empty (a cancellation of another test leaves its return there)
            global::AcessoBD.clsAcessoDados.executar("update comanda set num_seq_ped = null where cod_cmd = 908");
            caixa.setPedidosPagos(2, mov);
            caixa.setCancelaMovimento();
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
            Assert.Contains("135 - Evento registrado", string.Join(" | ", obs.mensagens));
            Assert.Equal("Cancelada", NFCeCaixaTests.Nfce(nsp, "status"));
        }
    }
}
