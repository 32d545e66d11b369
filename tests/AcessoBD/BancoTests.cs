/*
 * Exercises the data-access layer against the real database. One test checks the seed rows that
 * the code creates. The others round-trip a customer, record a sale paid at an open till, and
 * settle a bill item through its DAO. The "Banco" collection stops xUnit from running these tests
 * in parallel with other classes in that collection, so rows written by one test may be seen by
 * another.
 */
using System;
using System.Collections.Generic;
using AcessoBD;
using BLL;
using Xunit;

namespace Tests.AcessoBD
{
    [Collection("Banco")]
    public class BancoTests
    {
        [Fact]
        public void Banco_criado_pelo_codigo_com_os_dados_iniciais()
        {
            // The seed must hold exactly 15 movement types, at least one NCM row, product 9999 and
            // at least one active currency; the sale test below relies on product 9999 and
            // currency 1.
            Assert.Equal(15L, Convert.ToInt64(Banco.Valor("select count(*) from tipo_movimento")));
            Assert.True(Convert.ToInt64(Banco.Valor("select count(*) from ncm")) > 0);
            Assert.Equal("Especial da Casa", Banco.Valor("select desc_prod from produto where cod_prod = 9999").ToString());
            Assert.NotEmpty(caixaDAO.getMoedasAtivas());
        }

        [Fact]
        public void Cliente_gravado_e_lido_de_volta()
        {
            var c = new cliente { Nome_cli = "MARIA TESTE", Cpf_cli = "529.982.247-25", Tel_cli = "(11) 99999-0000", Cliente_cli = true };
            clienteDAO.Insert(c);
            // Insert writes the generated code back into Cod_cli; the check only requires that
            // code to be above 2.
            Assert.True(c.Cod_cli > 2);

            var lido = clienteDAO.retornaCliente(c.Cod_cli.ToString());
            Assert.Equal("MARIA TESTE", lido.Nome_cli);
            Assert.Equal("529.982.247-25", lido.Cpf_cli);

            // For the CPF just stored, UniqueCPF must answer with a non-empty string; its second
            // argument is passed as "0".
            Assert.NotEqual(string.Empty, clienteDAO.UniqueCPF("529.982.247-25", "0"));
            lido.Nome_cli = "MARIA ALTERADA";
            clienteDAO.Update(lido);
            Assert.Equal("MARIA ALTERADA", clienteDAO.retornaCliente(c.Cod_cli.ToString()).Nome_cli);
        }

        [Fact]
        public void Venda_com_pagamentos_no_caixa_aberto()
        {
            // Opens till 1 with 50, then reads back the newest opening of till 1 still at status
            // 0, and the movement below is booked against that opening.
            caixaDAO.setAbrir(1, 3, 50m);
            int abertura = Convert.ToInt32(Banco.Valor("select max(num_abt_cx) from caixas where num_cx = 1 and stt_cx = 0"));

            var cmd = pdvDAO.retornaComanda(15, true);
            var prod = pdvDAO.retornaProduto("9999");
            // The price is forced to 20, so two units make 40, the value that the movement and its
            // currency rows must add up to.
            prod.Preco_vnd_prod = 20m;
            var it = new item(prod, null, 2, 0, null, false, 0);
            cmd.ObjPedido.setAddItem(it);
            pdvDAO.vendeItem(cmd.ObjPedido, it);
            Assert.True(cmd.ObjPedido.Num_seq_ped > 0);

            var dinheiro = caixaDAO.getMoedasAtivas().Find(m => m.Cod_moeda == 1);
            var mov = new movimento(abertura, "CAIXA 1") { Cod_tipo_mov = (int)tipo_movimento.tipos.SaidaVenda, ObjPedido = cmd.ObjPedido, Valor_movimento = 40m };
            // Worked figures: 50 handed over in cash plus a -10 row for change gives 50 - 10 = 40,
            // matching Valor_movimento and the sum asserted at the end.
            mov.ObjListMovimentoMoeda = new List<movimento_moeda> { new movimento_moeda(dinheiro, 50m), new movimento_moeda(new moeda("1", "Dinheiro", "01"), -10m) };
            mov.mudaDescricaoTroco();
            caixaDAO.gravaMovimento(mov, false);

            Assert.True(mov.Cod_mov > 0);
            var gravado = caixaDAO.getMovimento(2, mov.Cod_mov);
            Assert.Equal(40m, gravado.Valor_movimento);
            // dates come back readable in the culture the code parses them in
            Assert.Equal(DateTime.Today, gravado.Dt_hr_rec.Date);
            // ?0 is the placeholder that Banco.Valor fills with the first extra argument.
            Assert.Equal(40m, Convert.ToDecimal(Banco.Valor("select sum(valor) from movimento_moeda where cod_mov = ?0", mov.Cod_mov)));
        }

        [Fact]
        public void Conta_paga_pelo_procedimento()
        {
            var forn = clienteDAO.retornaCliente("1");
            // Dates are passed as text made by DateTime.ToString() in the running culture, and the
            // amount as "120.50" with a dot.
            var conta = new conta(contaDAO.retornaClassificacao(1), forn, null, "NF 10", "1", DateTime.Today.ToString());
            conta.ObjItens.Add(new conta_itens("1", "NF 10/1", "120.50", DateTime.Today.AddDays(10).ToString(), ""));
            contaDAO.save(conta);

            var item = contaDAO.retornaContaItens(conta.Cod_conta)[0];
            item.Data_pagamento_ci = DateTime.Today;
            // baixaItem settles the item carrying today's payment date; the test only checks that
            // data_pagamento_ci is no longer null afterwards.
            contaDAO.baixaItem(false, conta, item, 0);
            Assert.NotEqual(DBNull.Value, Banco.Valor("select data_pagamento_ci from conta_itens where cod_conta = ?0", conta.Cod_conta));
        }
    }
}
