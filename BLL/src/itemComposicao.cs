/*
 * Marks a part of a composite item that is not the leading one. Such a part reports no PDV number
 * and throws if asked to clone itself. Both setUnifica methods return false, so it never merges
 * with other items, either in production or in sale.
 */
using System;

namespace BLL
{
    public class itemComposicao : item
    {
        public itemComposicao(item i) : base(i) { }

        public itemComposicao(produto objProduto, cliente objVendedor, decimal qtd, int tabela, string nome, bool concatena, int cadeira, string prefixo) 
            : base(objProduto, objVendedor, qtd, tabela, nome, concatena, cadeira, prefixo) { }

        public override string get_iItemPdv_Num()
        {
            return string.Empty;
        }

        public override iItemControler getClone()
        {
            throw new Exception("não é necessário fazer clone de itemComposicao");
        }

        public override bool setUnificaProducao(iItemControler i)
        {
            return false;
        }

        public override bool setUnifica(iItemControler i)
        {
            return false;
        }

    }
}
