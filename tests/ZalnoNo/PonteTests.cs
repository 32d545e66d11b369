using System;
using System.Collections.Generic;
using BLL;
using CustomControls;
using global::Perifericos;
using Tests.Perifericos;
using Xunit;

namespace Tests.ZalnoNo
{
    /// <summary>
    /// What the kiosk's page bridge (ZalnoNo MainWindow.PosNativeInterface, a WPF program that
    /// cannot run here) calls in the other parts, called the way the bridge calls it: the app
    /// order fetched from the cloud and printed, free text printed, a card payment recorded.
    /// </summary>
    [Collection("Banco")]
    public class PonteTests
    {
        /// <summary>
        /// PosNativeInterface.getPedido: the order from the cloud, adjusted once.
        /// </summary>
        static iFood.Order Pedido(long appPedidoId)
        {
            var order = API.APIWeltalor.Pedido(appPedidoId.ToString()).GetAwaiter().GetResult();
            order.AjustaDadosWeltalor(Configuracao.pdvCodigoEntrega, Configuracao.mesa_igual_comanda, new List<long>());
            return order;
        }

        /// <summary>
        /// An order the customer placed on the store's ordering page (the cloud stand-in's admin
        /// call): two burgers with bacon, paid online by card.
        /// </summary>
        static long NovoPedidoApp()
        {
            int lojaId = Nuvem.NovaConta(Nuvem.Email("quiosque"), "segredo");
            var criado = Nuvem.Admin("admin/app/pedidos", new
            {
                lojaId,
                customer = new { name = "ANA MARIA SOUZA" },
                deliveryMethod = new { mode = "TOTEM" },
                items = new[] { new { name = "X-BURGUER ESPECIAL", quantity = 2, price = 19.90, externalCode = "101", subItems = new[] { new { name = "BACON", quantity = 1, price = 3.00 } } } },
                subTotal = 45.80,
                totalPrice = 45.80,
                payments = new[] { new { name = "CREDITO", value = 45.80, prepaid = true } }
            });
            return long.Parse((string)criado["id"]);
        }

        [Fact]
        public void Pedido_do_app_impresso_como_a_ponte_imprime()
        {
            PerifericosTests.ConfiguraImpressora();
            long appPedidoId = NovoPedidoApp();
            var order = Pedido(appPedidoId);

            // PosNativeInterface.printAppPedido
            DateTime inicio = DateTime.Now.AddSeconds(-1);
            Impressora impressora = Impressora.getImpressora();
            Comprovante comprovante = new Comprovante(impressora, 1);
            comprovante.appPedido(order);
            impressora.imprimirCupom(comprovante);

            string texto = PerifericosTests.ProximoPdf(inicio);
            Assert.NotNull(texto);
            Assert.Contains("PEDIDO " + order.shortReference, texto);
            Assert.Contains("X-BURGUER ESPECIAL", texto);
            Assert.Contains("2x BACON", texto);         // the extra counted per burger
            Assert.Contains("TOTAL = 45,80", texto);
            Assert.Contains("CREDITO: 45,80", texto);
        }

        [Fact]
        public void Texto_livre_impresso_como_a_ponte_imprime()
        {
            PerifericosTests.ConfiguraImpressora();

            // PosNativeInterface.printText: parallel lists separated by "|"
            DateTime inicio = DateTime.Now.AddSeconds(-1);
            Impressora impressora = Impressora.getImpressora();
            Comprovante comprovante = new Comprovante(impressora, 1);
            comprovante.appPrintText("SENHA 0042|=|RETIRE NO BALCÃO|Obrigado", "EXPANDIDO|NORMAL|NORMAL|CONDENSADO", "CENTRO|REPETE_CHAR|ESQUERDA|DIREITA");
            impressora.imprimirCupom(comprovante);

            string texto = PerifericosTests.ProximoPdf(inicio);
            Assert.NotNull(texto);
            Assert.Contains("SENHA 0042", texto);
            Assert.Contains(new string('=', 48), texto);   // REPETE_CHAR fills the 48 columns
            Assert.Contains("RETIRE NO BALCÃO", texto);
            Assert.Contains("Obrigado", texto);
        }

        [Fact]
        public void Texto_livre_com_formato_desconhecido_recusa()
        {
            PerifericosTests.ConfiguraImpressora();
            Comprovante comprovante = new Comprovante(Impressora.getImpressora(), 1);
            // the bridge sends the message of this error back to the page as "$..."
            Assert.Throws<ArgumentException>(() => comprovante.appPrintText("X", "GIGANTE", "CENTRO"));
        }

        [Fact]
        public void Pagamento_TEF_gravado_na_nuvem_e_impresso_com_o_pedido()
        {
            PerifericosTests.ConfiguraImpressora();
            long appPedidoId = NovoPedidoApp();
            // the transaction as ControllerSiTefCDP builds it from the terminal's fields
            var campos = new Dictionary<int, string>
            {
                { 1, "12345" }, { 100, "01" }, { 101, "Cartao de Credito" }, { 102, "CREDITO A VISTA" },
                { 105, "20260101120000" }, { 121, "VIA DO CLIENTE\nVISA ************1234\nAPROVADA" }, { 122, "VIA DA LOJA" },
                { 133, "000111" }, { 134, "998877" }, { 135, "A1B2C3" }, { 156, "VISA" }, { 157, "123" }, { 158, "00125" }
            };
            var transacao = new sitef(1, appPedidoId, 45.80m, campos);

            // PosNativeInterface.saveTransacao / checkTransacaoExist
            Transaction_pos salva = API.APIWeltalor.TransactionSave(transacao).GetAwaiter().GetResult();
            Assert.NotNull(salva);
            Assert.NotNull(API.APIWeltalor.TransactionExist(transacao).GetAwaiter().GetResult());
            // sent again (a save that reached the cloud but threw) it is not recorded twice
            Assert.Equal(salva.id, API.APIWeltalor.TransactionSave(transacao).GetAwaiter().GetResult().id);

            // PosNativeInterface.imprimirTEFPedido
            DateTime inicio = DateTime.Now.AddSeconds(-1);
            var order = Pedido(appPedidoId);
            Impressora impressora = Impressora.getImpressora(Configuracao.caixa_num_impressora);
            Comprovante comprovante = new Comprovante(impressora, 1);
            comprovante.appPedido(order);
            comprovante.caixaImprimeViaTEF(transacao.Via_cliente, true);
            impressora.imprimirCupom(comprovante);

            string texto = PerifericosTests.ProximoPdf(inicio);
            Assert.NotNull(texto);
            Assert.Contains("X-BURGUER ESPECIAL", texto);
            Assert.Contains("VIA DO CLIENTE", texto);
            Assert.Contains("APROVADA", texto);
        }
    }
}
