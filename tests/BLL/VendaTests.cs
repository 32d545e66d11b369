/*
 * Checks the order arithmetic of BLL without a database: rounding of item totals, order and item
 * discounts, the service charge, price lists, tax amounts, the NF-e access key and CPF/CNPJ check
 * digits. Each test builds its products and items in memory, either through the Item helper or
 * directly.
 */
using System;
using BLL;
using Xunit;

namespace Tests.BLL
{
    public class VendaTests
    {
        /// <summary>
        /// Builds an item of product 1 at the given unit price and quantity; pagaServico decides
        /// whether the item counts toward the service charge.
        /// </summary>
        static item Item(decimal preco, decimal qtd, bool pagaServico = true)
        {
            var p = new produto { Cod_prod = 1, Desc_final_prod = "X", Preco_vnd_prod = preco, Paga_servico_prod = pagaServico };
            return new item(p, null, qtd, 0, null, false, 0);
        }

        [Fact]
        public void Pedido_com_desconto_e_servico()
        {
            // ServicoPorcentagem is static and shared by every order, so the previous rate is
            // restored in finally even when an assertion fails.
            decimal antes = pedido.ServicoPorcentagem;
            try { PedidoComDescontoEServico(); } finally { pedido.ServicoPorcentagem = antes; }
        }

        static void PedidoComDescontoEServico()
        {
            pedido.ServicoPorcentagem = 0.10m;
            var ped = new pedido { Servico_ped = true };
            ped.setAddItem(Item(12.50m, 2));
            ped.setAddItem(Item(4.335m, 3));          // 13.005 rounds to 13.01
            ped.setAddItem(Item(5m, 1, pagaServico: false));
            // Worked total: 12.50 × 2 = 25.00, 4.335 × 3 = 13.005 rounded to 13.01, plus 5.00,
            // gives 43.01.
            Assert.Equal(43.01m, ped.getTotalProdutos());

            ped.setAlteracaoTotal("D%", 10);         // 4.301 -> 4.30 off
            // A 10 % discount on 43.01 is 4.301, kept as 4.30, so the total falls to 38.71; the
            // type is then stored as the fixed-amount "D$".
            Assert.Equal(38.71m, ped.Total_alt_ped);
            Assert.Equal("D$", ped.Tipo_alt_ped);
            Assert.Equal("Desconto", ped.getAlteracaoDesc());

            // the service charge counts only the items that pay it, on their own totals
            Assert.Equal(2.50m + 1.30m, ped.getServico());
            // The 2.50 and 1.30 are 10 % of 25.00 and of 13.01 (1.301 rounded), taken before the
            // order discount; the bill is the discounted 38.71 plus that 3.80.
            Assert.Equal(38.71m + 3.80m, ped.getTotalConta());

            ped.Servico_ped = false;
            // With Servico_ped off, the bill drops back to the product total.
            Assert.Equal(38.71m, ped.getTotalConta());
        }

        [Fact]
        public void Desconto_no_item_e_troca()
        {
            var ped = new pedido();
            var it = Item(10m, 3);
            ped.setAddItem(it);
            // An item discount of 5 on 3 × 10 leaves 25, and the order total follows it.
            ped.setDescontoItem(it, "D$", -5m, -5m);
            Assert.Equal(25m, it.getValorTotalAlterado());
            Assert.Equal(25m, ped.getTotalProdutos());

            // setTroca turns the order into a return: the quantity 3 becomes -3, and the total,
            // discount included, becomes -25.
            ped.setTroca();
            Assert.Equal(-3m, it.getQtd());
            Assert.Equal(-25m, ped.getTotalProdutos());
        }

        [Fact]
        public void Tabela_de_preco_sem_valor_volta_para_a_primeira()
        {
            var p = new produto { Cod_prod = 2, Desc_final_prod = "Y", Preco_vnd_prod = 8m, Preco_vnd2_prod = 7m };
            // Price list 1 takes Preco_vnd2_prod, so 2 × 7 = 14.
            var it = new item(p, null, 2, 1, "ATACADO", false, 0);
            Assert.Equal(14m, it.getValorTotalBruto());
            it.setTabela(2, "OUTRA", false);          // list 3 has no price
            // With no price on the chosen list, the item falls back to Preco_vnd_prod: 2 × 8 = 16.
            Assert.Equal(16m, it.getValorTotalBruto());
        }

        [Fact]
        public void Impostos_destacados_sobre_a_base()
        {
            // Rates are passed as text, two of them with a comma decimal separator: ICMS 18, PIS
            // 1,65 and COFINS 7,6.
            var f = new fisco(new ncm(), "0", "00", "18", "0", "0", "", "99", "0", "01", "1,65", "01", "7,6", "5102", "6102", "", "", "", "");
            // On a base of 1000: PIS 1.65 % = 16.50, COFINS 7.6 % = 76.00 and ICMS 18 % = 180.00.
            f.setVBC(1000m, Item(1000m, 1), null);
            Assert.Equal(16.50m, f.ObjPIS.VPIS);
            Assert.Equal(76.00m, f.ObjCOFINS.VCOFINS);
            Assert.Equal(180.00m, f.ObjICMS.VICMS);
        }

        [Fact]
        public void Chave_de_acesso_com_digito_verificador()
        {
            var ident = new NFeIdent("87654321", "VENDA", "65", "1", "123", new DateTime(2024, 1, 15), DateTime.MinValue, "1", "1", "1", "1", "1", "1", "", null, null, null);
            ident.setConfig(NFeTags.getEstado("SP"), NFeTags.Ambiente.Homologacao, "4.00");
            // The 44-digit key reads 35 (SP) + 2401 (year and month of issue) + the CNPJ + model
            // 65 + series 001 + number 000000123 + 1 + code 87654321, followed by the check digit
            // 8, which is also exposed as CDV.
            ident.montaChaveAcesso("12345678000195");
            Assert.Equal("35240112345678000195650010000001231876543218", ident.ChaveAcesso);
            Assert.Equal("8", ident.CDV);
            Assert.Equal("NFe" + ident.ChaveAcesso, ident.Id);
        }

        [Fact]
        public void Documentos_validados_pelo_digito()
        {
            Assert.True(Validar.CPF("529.982.247-25"));
            Assert.False(Validar.CPF("529.982.247-24"));
            // A CPF of one repeated digit satisfies the check-digit arithmetic, yet it must be
            // rejected.
            Assert.False(Validar.CPF("111.111.111-11"));
            Assert.True(Validar.CNPJ("11.222.333/0001-81"));
            Assert.False(Validar.CNPJ("11.222.333/0001-80"));
            // CPF_CNPJ accepts the bare 14 digits of the CNPJ checked above, without punctuation.
            Assert.True(Validar.CPF_CNPJ("11222333000181"));
        }
    }
}
