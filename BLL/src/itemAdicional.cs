/*
 * Builds add-on items attached to a root item. Each add-on copies the root's seat and service
 * flag, links to the root through Vinculado_add_it, and multiplies its own quantity by the root's.
 * Add-ons under a combo root are priced with table 0, while others use the root's table. The
 * description is indented so it sits under the root.
 */
namespace BLL
{
    public class itemAdicional : itemComposicao
    {
        /// <summary>
        /// The quantity is the root's quantity times the number of answers selected; a root of 2
        /// with 3 selected gives 6.
        /// </summary>
        public static itemAdicional getAdicionalCombo(item i, pergunta_resposta r, cliente vendedor) 
        {
            return new itemAdicional(new item(r.ObjProduto, vendedor, i.Qtd_it * r.Qtd_selecionada, i.Tabela_it, string.Empty, false, i.Lugar_mesa, null) { Vinculado_add_it = i.Id });
        }

        public const string SPACE = "      ";

        public itemAdicional(item i) : base(i) { }

        public itemAdicional(produto objProduto, cliente objVendedor, decimal qtd, string primeiro, item objItemRaiz) 
            : base(objProduto, objVendedor, 1, objItemRaiz.Combo ? 0 : objItemRaiz.Tabela_it, string.Empty, false, objItemRaiz.Lugar_mesa, (primeiro == "-" ? "SEM" : "COM"))
        {
            this.qtd_it = objItemRaiz.Qtd_it * qtd;
            this.Vinculado_add_it = objItemRaiz.Id;
            this.Paga_servico_it = objItemRaiz.Paga_servico_it;

            if (primeiro == "-")
                Valor_venda_it = valor_venda_it1 = valor_venda_it2 = valor_venda_it3 = valor_venda_it4 = Total_bruto_it = Total_alt_it = 0;
            else 
                this.setTabela(tabela_it, string.Empty, false);
        }

        public itemAdicional(produto objProduto, cliente objVendedor, decimal qtd, item objItemRaiz)
            : base(objProduto, objVendedor, 1, objItemRaiz.Combo ? 0 : objItemRaiz.Tabela_it, string.Empty, false, objItemRaiz.Lugar_mesa, string.Empty)
        {
            this.qtd_it = objItemRaiz.Qtd_it * qtd;
            this.Vinculado_add_it = objItemRaiz.Id;
            this.Paga_servico_it = objItemRaiz.Paga_servico_it;
            this.setTabela(tabela_it, string.Empty, false);
        }

        public override string get_iItemPdv_Descricao()
        {
            // SPACE adds six spaces of indentation.
            return SPACE+base.get_iItemPdv_Descricao();
        }
    }
}
