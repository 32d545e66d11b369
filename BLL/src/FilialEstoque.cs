/*
 * Pairs one Loja with the list of its ProdutoEstoque stock rows.
 */
using System.Collections.Generic;

namespace BLL
{
    public class FilialEstoque
    {
        public Loja loja { get; set; }
        public List<ProdutoEstoque> estoque { get; set; }
    }
}
