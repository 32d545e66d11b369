/*
 * Groups several items into one sale line: either a combo whose parts are priced from its combo
 * list, or one quantity split across several products. Parts are kept in objItens and are attached
 * through addComposicao. The first part represents the whole line, supplying its item, command and
 * order index, and later parts are itemComposicao. Totals add up the parts, while unit and sale
 * prices follow the static MediaPreco switch: the average when it is set, the highest part
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    public class itemComposto : iItemControler
    {
        /// <summary>
        /// Because it is static, setting MediaPreco changes how every instance reports prices from
        /// then on.
        /// </summary>
        private static bool mediaPreco = false;

        public static bool MediaPreco
        {
            set { mediaPreco = value; }
            get { return mediaPreco; }
        }

        private bool combo;
        private List<iItemControler> objItens;

        /// <summary>
        /// Used only by getClone, which fills the list itself.
        /// </summary>
        private itemComposto()
        {
            objItens = new List<iItemControler>();
        }

        /// <summary>
        /// The combo flag comes from the item, and the item becomes the single, leading part.
        /// </summary>
        public itemComposto(item objItem)
        {
            combo = objItem.Combo;
            objItens = new List<iItemControler>();
            addComposicao(objItem);
        }

        public itemComposto(iItemControler objCombo, List<combo_item> comboItens, cliente objVendedor, int cadeira)
        {
            // A missing or empty combo list is rejected before any state is set.
            if (comboItens == null || comboItens.Count == 0)
            {
                throw new Exception(string.Format("Combo sem lista de produto.\r\nVerifique o cadastro do produto {0} na aba Combo ou reinicie o PDV.", objCombo.getItem().Cod_prod));
            }
            this.combo = true;
            objItens = new List<iItemControler>();

            for (int a = 0; a < comboItens.Count; a++)
            {
                // Writes the combo_item price into all four sale prices of the produto returned by
                // ObjProd, so each part is built at its combo price.
                comboItens[a].ObjProd.Preco_vnd_prod = comboItens[a].ObjProd.Preco_vnd2_prod = comboItens[a].ObjProd.Preco_vnd3_prod = comboItens[a].ObjProd.Preco_vnd4_prod = comboItens[a].Preco_item;
                decimal qtd = objCombo.getQtd();

                // Every part gets the combo's quantity, table -1 and the combo's description as
                // prefix; the first part stays a plain item and later ones are itemComposicao.
                if (a == 0)
                    addComposicao(new item(comboItens[a].ObjProd, objVendedor, qtd, -1, string.Empty, false, cadeira, objCombo.getItem().Desc_prod));
                else
                    addComposicao(new itemComposicao(comboItens[a].ObjProd, objVendedor, qtd, -1, string.Empty, false, cadeira, objCombo.getItem().Desc_prod));
            }
        }

        public itemComposto(List<produto> objProdutos, cliente objVendedor, decimal qtd, int tabela, string nome, bool concatena, int cadeira)
        {
            // Each part's share is qtd divided by the product count, passed through util.Truncar
            // with 3; an empty list throws DivideByZeroException here.
            decimal valor = util.Truncar(qtd / (decimal)objProdutos.Count, 3);
            objItens = new List<iItemControler>();

            for (int a = 0; a < objProdutos.Count; a++)
            {
                if (a == 0)
                    addComposicao(new item(objProdutos[a], objVendedor, valor, tabela, nome, concatena, cadeira, "1/"+objProdutos.Count));
                else if (a == objProdutos.Count - 1)
                {
                    // The last part takes the remainder, so the parts add up to qtd exactly. With
                    // qtd 1, three products and a share of 0.333, it gets 0.333 + 1 - 0.999 =
                    // 0.334. A single product takes the first branch and keeps the plain share.
                    decimal valorUltimo = (valor + qtd - (valor * objProdutos.Count));
                    addComposicao(new itemComposicao(objProdutos[a], objVendedor, valorUltimo, tabela, nome, concatena, cadeira, "1/" + objProdutos.Count));
                }
                else
                    addComposicao(new itemComposicao(objProdutos[a], objVendedor, valor, tabela, nome, concatena, cadeira, "1/" + objProdutos.Count));
            }
            // combo is false on this path, so the table is applied to every part and the prices
            // are then evened out by formataItemVenda.
            setTabela(tabela, nome, concatena);
        }

        public string getIds()
        {
            string sIds = string.Empty;
            // The cast holds because addComposicao only accepts item; ids come out as "(12,13)",
            // and an empty list gives "()".
            foreach (item itm in objItens)
                sIds += itm.Id + ",";
            return "("+sIds.TrimEnd(',')+")";
        }

        public int getNumeroVinculados()
        {
            return objItens.Count;
        }

        public bool podeVender()
        {
            // The line can be sold only when no part is disabled, a grade root or raw material.
            return !this.getDesativado() && !this.getGradeRaiz() && !this.getMateriaPrima();
        }

        public string getInfoTerminal(int c)
        {
            throw new Exception("combo ou meio a meio, realize a venda em um computador.");
        }

        public int getComandaOriginal()
        {
            // The first part answers for the whole line; with no parts the indexer throws
            // ArgumentOutOfRangeException.
            return objItens[0].getComandaOriginal();
        }

        public int getIndexPedido()
        {
            return objItens[0].getIndexPedido();
        }

        public void addComposicao(item objItem)
        {
            // Each part points back to this composite, and parts after the first take the first
            // part's order index, so the whole line shares one index.
            objItem.setComposto(this);
            if (objItens.Count > 0)
                objItem.setIndexPedido(objItens[0].getIndexPedido());
            objItens.Add(objItem);
        }

        public void removeComposicao(item objItem)
        {
            // Removing the first part makes the next one the representative for getItem and the
            // index getters.
            objItens.Remove(objItem);
        }

        public string getInfo()
        {
            string Total = string.Empty;

            // Lists each part with its unit value to two decimals, then the gross total, then one
            // marker for each flag that any part carries.
            foreach (item itm in objItens)
                Total += itm.Desc_prod + " - R$ " + itm.getValorUnitario().ToString("0.00") + "\r\n";

            Total += "\r\n\r\n R$ " + (this.getValorTotalBruto()).ToString("0.00");

            if (this.getAdicional())
                Total += "\r\n>> ADICIONAL <<";
            if (this.getDesativado())
                Total += "\r\n>> DESATIVADO <<";
            if (this.getGradeRaiz())
                Total += "\r\n>> GRADE RAIZ <<";
            if (this.getMateriaPrima())
                Total += "\r\n>> MATÉRIA PRIMA <<";
            return Total;
        }

        public decimal getValorTotalBruto()
        {
            return objItens.Sum(x => x.getValorTotalBruto());
        }

        public decimal getValorTotalAlterado()
        {
            return objItens.Sum(x => x.getValorTotalAlterado());
        }

        public decimal getValorTotalFinal()
        {
            return objItens.Sum(x => x.getValorTotalFinal());
        }

        public decimal getValorUnitario()
        {
            // A combo's price is the sum of its parts. Otherwise, for parts at 40 and 50,
            // MediaPreco gives 45 and the default gives 50. Average and Max throw
            // InvalidOperationException when there are no parts.
            if (this.combo)
                return objItens.Sum(x => x.getValorUnitario());
            if (mediaPreco)
                return objItens.Average(x => x.getValorUnitario());
            return objItens.Max(x => x.getValorUnitario());
        }

        public decimal getQtd()
        {
            // Every combo part carries the combo's quantity, so the first part's quantity is the
            // line's; split parts add back up to the original quantity.
            if (this.combo)
                return objItens[0].getQtd();
            return objItens.Sum(x => x.getQtd());
        }

        /// <summary>
        /// Unlike getValorUnitario, the four sale-price getters ignore the combo flag.
        /// </summary>
        public decimal getValorVenda1()
        {
            if (mediaPreco)
                return objItens.Average(x => x.getValorVenda1());
            return objItens.Max(x => x.getValorVenda1());
        }

        public decimal getValorVenda2()
        {
            if (mediaPreco)
                return objItens.Average(x => x.getValorVenda2());
            return objItens.Max(x => x.getValorVenda2());
        }

        public decimal getValorVenda3()
        {
            if (mediaPreco)
                return objItens.Average(x => x.getValorVenda3());
            return objItens.Max(x => x.getValorVenda3());
        }

        public decimal getValorVenda4()
        {
            if (mediaPreco)
                return objItens.Average(x => x.getValorVenda4());
            return objItens.Max(x => x.getValorVenda4());
        }

        public item getItem()
        {
            return (item)objItens[0];
        }

        public List<item> getItens()
        {
            // The cast succeeds because addComposicao only adds item instances; ToList returns a
            // new list, so changing it leaves objItens as it was.
            return objItens.Cast<item>().ToList();
        }

        public List<item> getItensAll()
        {
            var itens = new List<item>();
            foreach (item i in this.objItens)
            {
                // Concatenates each part's getItensAll result in part order.
                itens.AddRange(i.getItensAll());
            }
            return itens;
        }

        /// <summary>
        /// The clone wraps every part as itemComposicao, including the first, and keeps the
        /// combo flag.
        /// </summary>
        public iItemControler getClone()
        {
            // addComposicao links each copy to the clone and gives later copies the first copy's
            // order index.
            itemComposto objItemClone = new itemComposto();
            objItemClone.combo = this.combo;
            foreach (item i in this.objItens)
            {
                objItemClone.addComposicao(new itemComposicao(i));
            }
            return objItemClone;
        }

        public bool setUnificaProducao(iItemControler i)
        {
            // A composite never merges with another line, in production or in sale.
            return false;
        }

        public bool setUnifica(iItemControler i)
        {
            return false;
        }

        public bool getAdicional()
        {
            // This getter and the flag getters that follow it return true as soon as one part has
            // the flag, and false when there are no parts.
            foreach (var v in objItens)
                if (((item)v).Adicional)
                    return true;
            return false;
        }

        public bool getDesativado()
        {
            foreach (var v in objItens)
                if (((item)v).Desativado)
                    return true;
            return false;
        }

        public bool getMateriaPrima()
        {
            foreach (var v in objItens)
                if (((item)v).MateriaPrima)
                    return true;
            return false;
        }

        public bool getGradeRaiz()
        {
            foreach (var v in objItens)
                if (((item)v).Grade)
                    return true;
            return false;
        }

        public bool possuiPerguntas()
        {
            foreach (var v in objItens)
                if (((item)v).possuiPerguntas())
                    return true;
            return false;
        }

        public bool possuiTabelas()
        {
            // Requires every part to have tables; with no parts it returns true.
            foreach (var v in objItens)
                if (!((item)v).possuiTabelas())
                    return false;
            return true;
        }

        public bool unidadeKilo()
        {
            foreach (var item in objItens)
                if (((BLL.item)item).unidadeKilo())
                    return true;
            return false;
        }

        public bool imprimeCupomProducao()
        {
            foreach (var item in objItens)
                if (((BLL.item)item).imprimeCupomProducao())
                    return true;
            return false;
        }

        public bool imprimeCupomProducaoDelecao()
        {
            foreach (var item in objItens)
                if (((BLL.item)item).imprimeCupomProducaoDelecao())
                    return true;
            return false;
        }

        public void imprimeCupomProducaoCancela()
        {
            foreach (var item in objItens)
                ((BLL.item)item).imprimeCupomProducaoCancela();
        }

        public bool possuiItem(item objItem)
        {
            foreach (var v in objItens)
                if (((item)v).possuiItem(objItem))
                    return true;
            return false;
        }

        public void setTabela(int tabela, string nome, bool concatena)
        {
            // Combos keep the prices set from their combo list, so a table change is ignored.
            if (combo)
                return;

            foreach (item i in objItens)
                i.setTabela(tabela, nome, concatena);

            formataItemVenda();
        }

        public string getTabelaDesc()
        {
            // Returns the table description shared by all parts, or null when two parts differ or
            // there are no parts.
            string ordem = null;
            foreach (item i in objItens)
            {
                if (ordem == null)
                    ordem = i.getTabelaDesc();
                else if (ordem != i.getTabelaDesc())
                    return null;
            }
            return ordem;
        }

        protected void formataItemVenda()
        {
            // With MediaPreco set, parts keep their own prices and getValorUnitario averages them
            // instead.
            if (mediaPreco)
                return;

            // Every part is repriced to the highest unit value and its totals are recalculated, so
            // two halves at 40 and 50 are both sold at 50 per unit.
            decimal maxPreco = objItens.Max(j => j.getValorUnitario());
            foreach (item i in objItens)
            {
                i.Valor_venda_it = maxPreco;
                i.calculaTotal();
            }
        }

        public void setIndexPedido(int indexPedido)
        {
            // Sets one order index on every part, keeping the shared-index rule from
            // addComposicao.
            objItens.ForEach(x => x.setIndexPedido(indexPedido));
        }

        public void setQuantidade(decimal quantidade)
        {
            throw new NotImplementedException();
        }

        public bool NaoSaiuComanda()
        {
            foreach (var item in objItens)
                if (((BLL.item)item).NaoSaiuComanda())
                    return true;
            return false;
        }
    }
}
