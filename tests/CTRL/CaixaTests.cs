/*
 * Drives a register through ControlerCaixa against the test database, and holds two helpers that
 * other test classes reuse. Produto seeds a product and its stock row. AbreCaixa logs an operator
 * in and reuses or opens the register before the controller is used. The tests then type items,
 * pay or move them between tabs, and check both the controller's totals and the rows written to
 * movimento, movimento_moeda, itens and comanda.
 */
using System;
using AcessoBD;
using BLL;
using CTRL;
using CustomControls;
using Xunit;

namespace Tests.CTRL
{
    [Collection("Banco")]
    public class CaixaTests
    {
        public static void Produto(long codigo, string descricao, decimal preco)
        {
            // "insert ignore" skips a row whose key already exists, so tests may call this with
            // the same code repeatedly; the price and description of an existing product are then
            // left as they were. ?1 fills both descriptions.
            Banco.Tabela("insert ignore into produto (cod_prod, cod_aux, grade_cod_prod, cod_uni, cod_emb, cod_forn, id_grupo, desc_prod, desc_final_prod, dt_cad_prod, dt_alt_prod, tam_emb_prod, imp_prod, st_prod, uni_prod, stt_prod, paga_servico_prod, promocao_de, promocao_ate, ncm_codigo, icms_origem, icms_cst, pis_cst, cofins_cst, cfop_estadual, cfop_federal, preco_vnd_prod) " +
                "select ?0, NULL, 0, 1, 1, 1, 1, ?1, ?1, NOW(), NOW(), 1, 0, 'F', 'UN', 1, 1, NOW(), NOW(), 21069090, '0', '102', '49', '49', '5102', '6102', ?2", codigo, descricao, preco);
            // A stock row for the same code with zero quantity, also skipped if it already exists.
            Banco.Tabela("insert ignore into estoque values (?0, 0, NULL)", codigo);
        }

        /// <summary>A cash register open at register number numero, as the PDV opens it.</summary>
        public static ControlerCaixa AbreCaixa(int numero, Observador obs)
        {
            // Configuracao members are static, so these values stay in effect for later tests in
            // the "Banco" collection.
            Configuracao.num_cx = numero;
            Configuracao.pdvConfirmaVenda = 10000m;
            var caixa = new ControlerCaixa(false, false, 0);
            caixa.adicionaObservador(obs);
            cliente operador = clienteDAO.retornaCliente("3");
            caixa.setLogin(operador);
            // An open register with this number left by an earlier test is reused; one is opened
            // with 50 only when none exists.
            if (caixaDAO.getCaixaAbertoPorNumero(numero) == null)
                caixa.setCaixaAbrir(operador.Cod_cli, 50m);
            // The second lookup must now find an open register; if the opening above failed, it
            // returns null and this line throws.
            caixa.setNumeroAberturaCaixa(Convert.ToInt32(caixaDAO.getCaixaAbertoPorNumero(numero).Num_abt_cx));
            Assert.True(caixa.getCaixaAberto());
            caixa.setInicializa();
            return caixa;
        }

        [Fact]
        public void Venda_na_comanda_paga_em_dinheiro()
        {
            Produto(100, "REFRIGERANTE", 12.50m);
            pdvDAO.retornaComanda(110, true);
            var caixa = AbreCaixa(5, new Observador());

            caixa.setComanda("110");
            Assert.Equal(ControlerPDV.Fase.Produto, caixa.getFaseAtual());
            caixa.setDigitacao("100");
            // "100" adds one and "2*100" adds two at 12.50, so 3 × 12.50 = 37.50.
            caixa.setDigitacao("2*100");
            Assert.Equal(37.50m, caixa.getTotalConta());
            // Read before closing, because after Fechar the tab's num_seq_ped is NULL, as the last
            // assertion checks.
            int nsp = Convert.ToInt32(Banco.Valor("select num_seq_ped from comanda where cod_cmd = 110"));

            // The amount is typed in cents: "5000" is 50.00, leaving 12.50 change.
            caixa.setPagamento(caixa.getDinheiro(), "5000");
            Assert.Equal(50m, caixa.getTotalPago());
            Assert.Equal(12.50m, caixa.getTroco());
            caixa.setFinalizaConta(ControlerCaixa.finalizaConta.Fechar);
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
            Assert.Equal(ControlerPDV.Fase.Comanda, caixa.getFaseAtual());

            int mov = Convert.ToInt32(Banco.Valor("select cod_mov from movimento where num_seq_ped = ?0", nsp));
            Assert.Equal(37.50m, Convert.ToDecimal(Banco.Valor("select valor_movimento from movimento where cod_mov = ?0", mov)));
            // The currency rows add up to the 37.50 sale, not the 50 handed over.
            Assert.Equal(37.50m, Convert.ToDecimal(Banco.Valor("select sum(valor) from movimento_moeda where cod_mov = ?0", mov)));
            Assert.Equal(3m, Convert.ToDecimal(Banco.Valor("select sum(qtd_it) from itens where num_seq_ped = ?0", nsp)));
            Assert.Equal(DBNull.Value, Banco.Valor("select num_seq_ped from comanda where cod_cmd = 110"));
        }

        [Fact]
        public void Itens_levados_para_outra_comanda()
        {
            Produto(100, "REFRIGERANTE", 12.50m);
            pdvDAO.retornaComanda(111, true);
            pdvDAO.retornaComanda(121, true);
            var caixa = AbreCaixa(5, new Observador());
            caixa.setComanda("111");
            caixa.setDigitacao("2*100");
            // Levar moves every item of tab 111 to 121, leaving 111 empty.
            caixa.setJuntaComandaF8("121", ControlerPDV.Transferencia.Levar);

            Assert.Equal(0, pdvDAO.retornaComanda(111, false).ObjPedido.getItens().Count);
            Assert.Equal(2m, pdvDAO.retornaComanda(121, false).ObjPedido.getItens()[0].getQtd());

            // and brought back into the first
            caixa.setComanda("111");
            // Trazer pulls 121's items back, so 111 shows 2 × 12.50 = 25.
            caixa.setJuntaComandaF8("121", ControlerPDV.Transferencia.Trazer);
            Assert.Equal(25m, caixa.getTotalConta());
            Assert.Equal(0, pdvDAO.retornaComanda(121, false).ObjPedido.getItens().Count);
        }
    }
}
