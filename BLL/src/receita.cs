/*
 * Models both a recipe and its ingredient lines, where each line is another receita held in
 * objItens and wrapping the ingredient's produto. A line's Total is its unit cost (Preco_cst_prod
 * / Tam_emb_prod) times qtd_prod_receita, rounded to 4 places. calculaCustoUnitario adds up these
 * totals, writes the cost per yielded unit back onto the recipe's produto, and sets each line's
 * share in percent. addItem, removeItem and the Qtd_receita setter rerun that calculation.
 * getMaxProducao and setRendimento work down the same item tree, and getMaxProducao recurses into
 * lines that are recipes themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    public class receita
    {
        private int cod_receita_itens;
        private int cod_receita;
        private produto objProd;
        private string unidade;
        private string modo_fazer;
        private decimal qtd_receita;
        private DateTime dt_inclusao_receita;
        private DateTime dt_alteracao_receita;
        private bool baixa_venda;
        private decimal porcentagem;
        private decimal estoque;
        private List<receita> objItens;
        private decimal custo_total;
        private decimal qtd_prod_receita;
        private decimal qtd_rende_usa;

        public int Cod_receita_itens { get => cod_receita_itens; set => cod_receita_itens = value; }
        public int Cod_receita { get => cod_receita; set => cod_receita = value; }
        public produto ObjProd { get => objProd; set => objProd = value; }
        /// <summary>
        /// Derived lazily from the description: the token that follows the one matching the package
        /// size. For "Farinha 5 Kg" with Tam_emb_prod printing as 5, this gives "Kg". Otherwise it
        /// falls back to Uni_prod. Once non-empty, the value is cached in the field.
        /// </summary>
        public string Unidade {
            get {
                if (string.IsNullOrEmpty(unidade))
                {
                    var partes = objProd.Desc_final_prod.Split(' ');

                    for (int x = 0; x < partes.Length; x++)
                    {
                        // The partes.Length > x+1 check keeps x + 1 in range when the size is the
                        // last token.
                        if (partes[x] == objProd.Tam_emb_prod.ToString() && partes.Length > x+1)
                        {
                            unidade = partes[x + 1];
                            break;
                        }
                    }

                    if (string.IsNullOrEmpty(unidade))
                    {
                        unidade = this.ObjProd.Uni_prod;
                    }
                }

                return unidade;
            }
        }
        public string Modo_fazer { get => modo_fazer; set => modo_fazer = value; }
        public decimal Qtd_receita {
            get => qtd_receita;
            // Zero or negative values are ignored silently, so the previous quantity and cost stay
            // as they were.
            set {
                if (value > 0)
                {
                    qtd_receita = value;
                    calculaCustoUnitario();
                }
            } }
        public DateTime Dt_inclusao_receita { get => dt_inclusao_receita; set => dt_inclusao_receita = value; }
        public DateTime Dt_alteracao_receita { get => dt_alteracao_receita; set => dt_alteracao_receita = value; }
        public bool Baixa_venda { get => baixa_venda; set => baixa_venda = value; }
        public decimal Porcentagem => porcentagem;
        public decimal Estoque { get => estoque; set => estoque = value; }
        public List<receita> ObjItens { get => objItens; set => objItens = value; }
        public decimal Custo_total => custo_total;
        public decimal Qtd_prod_receita { get => qtd_prod_receita; set => qtd_prod_receita = value; }
        public decimal Qtd_rende_usa => qtd_rende_usa;

        /// <summary>
        /// Apresentação de lista de receitas
        /// </summary>
        public receita(string cod_receita, produto objProd, string modo_fazer, string qtd_receita, string dt_inclusao_receita, string dt_alteracao_receita, bool baixa_venda, string estoque)
        {
            // A failed parse leaves 0, which possuiReceita reads as "no recipe".
            int.TryParse(cod_receita, out this.cod_receita);
            this.objProd = objProd;

            // This mutates the shared produto so that getCustoUnitario never divides by a package
            // size of 0.
            if (ObjProd.Tam_emb_prod == 0)
            {
                this.ObjProd.Tam_emb_prod = 1;
            }

            this.modo_fazer = modo_fazer;
            decimal.TryParse(qtd_receita, out this.qtd_receita);
            DateTime.TryParse(dt_inclusao_receita, out this.dt_inclusao_receita);
            DateTime.TryParse(dt_alteracao_receita, out this.dt_alteracao_receita);
            this.baixa_venda = baixa_venda;
            decimal.TryParse(estoque, out this.estoque);
            this.objItens = new List<receita>();
        }

        /// <summary>
        /// Builds an ingredient line. The empty modo_fazer and dates parse to defaults, and
        /// baixa_venda is false.
        /// </summary>
        public receita(string cod_receita, produto objProd, string qtd_receita, string cod_receita_itens, string qtd_prod_receita, string estoque) 
            : this(cod_receita, objProd, String.Empty, qtd_receita, String.Empty, String.Empty, false, estoque)
        {
            int.TryParse(cod_receita_itens, out this.cod_receita_itens);
            decimal.TryParse(qtd_prod_receita, out this.qtd_prod_receita);
        }

        public bool possuiReceita()
        {
            return this.cod_receita > 0;
        }

        public decimal getCustoUnitario()
        {
            // Cost per unit of the package, for example a cost of 20 over a package of 5 gives 4.
            return this.objProd.Preco_cst_prod /this.objProd.Tam_emb_prod;
        }

        public decimal getValorCusto(decimal quantidade)
        {
            return Math.Round(this.getCustoUnitario() * quantidade, 4);
        }

        public void addItem(receita objItem)
        {
            this.objItens.Add(objItem);
            this.calculaCustoUnitario();
        }

        public Boolean removeItem(receita objItem)
        {
            // receita does not override Equals, so only the same instance is matched and removed.
            if(this.objItens.Contains(objItem))
            {
                this.objItens.Remove(objItem);
                this.calculaCustoUnitario();
                return true;
            }

            return false;
        }

        public void calculaCustoUnitario()
        {
            // A yield of 0 is stored as 1 before dividing.
            if (qtd_receita == 0)
            {
                qtd_receita = 1;
            }

            // Example: line totals 6 and 4 with qtd_receita 2 give custo_total 10, a produto cost
            // of 5, and shares of 60 and 40. When the total is 0, the cost and the shares are left
            // unchanged.
            custo_total = objItens.Sum(x => x.Total());
            if (custo_total > 0)
            {
                this.ObjProd.Preco_cst_prod =  custo_total / qtd_receita;
                foreach (var item in this.objItens)
                {
                    item.porcentagem = Math.Round((item.Total() / custo_total) * 100, 2);
                }
            }
        }

        /// <summary>
        /// Calcular quantidade máxima de produção
        /// </summary>
        /// <returns>Quantidade de produção / Estoque disponível</returns>
        public decimal getMaxProducao()
        {
            if (objItens.Count > 0)
            {
                // The scarcest ingredient limits production. If the lines allow 3 and 5 batches
                // and one batch yields 2, the result is 6.
                return objItens.Min(x => x.getMaxProducaoItem()) * qtd_receita;
            }

            return 0;
        }

        private decimal getMaxProducaoItem()
        {
            if (this.possuiReceita())
            {
                // A line that is a sub-recipe uses what that recipe can produce, divided by the
                // amount one batch consumes.
                return this.getMaxProducao() / qtd_prod_receita;
            }

            if (estoque > 0)
            {
                // Stock counted in packages is converted to units, for example 2 packages × 1000 /
                // 250 per batch gives 8 batches.
                return (estoque * ObjProd.Tam_emb_prod) / qtd_prod_receita;
            }

            return 0;
        }

        /// <summary>
        /// Scales each direct line to the requested yield, for example wanting 5 from a batch of 2
        /// turns a use of 100 into 250. Nested sub-recipes are not rescaled.
        /// </summary>
        public void setRendimento(decimal qtd)
        {
            this.qtd_rende_usa = qtd;
            foreach (var item in this.objItens)
            {
                item.qtd_rende_usa = (qtd / this.qtd_receita) * item.Qtd_prod_receita;
            }
        }

        public decimal getRendimentoCusto()
        {
            return Math.Round(getCustoUnitario() * this.qtd_rende_usa, 4);
        }

        public string getQuantidadeConvertida(decimal qtd)
        {
            // Quantities under 1 Kg or L are shown in g or ml (0.25 Kg gives "250 g"), and 1000 or
            // more g or ml are shown in Kg or L (1500 g gives "1.5 Kg"). Numbers use the current
            // culture's separator.
            if (qtd < 1)
            {
                if (this.Unidade == "Kg")
                {
                    return (qtd * 1000).ToString("0.####") + " g";
                }
                else if (this.Unidade == "L")
                {
                    return (qtd * 1000).ToString("0.####") + " ml";
                }
            }
            else if (qtd >= 1000)
            {
                if (this.Unidade == "g")
                {
                    return (qtd / 1000).ToString("0.####") + " Kg";
                }
                else if (this.Unidade == "ml")
                {
                    return (qtd / 1000).ToString("0.####") + " L";
                }
            }

            // The format string contains a literal space, which separates the number from the
            // unit.
            return qtd.ToString("0.#### ") + Unidade;
        }

        public string Descricao()
        {
            return this.objProd.Desc_final_prod;
        }

        public string Valor_unitario()
        {
            // Shows 2 to 4 decimals, then a space and the unit.
            return this.getCustoUnitario().ToString("0.00## ") + Unidade;
        }

        public string QuantidadeS()
        {
            return this.getQuantidadeConvertida(this.qtd_prod_receita);
        }

        public decimal Total()
        {
            // Summed by the parent's calculaCustoUnitario to get custo_total and each line's
            // percentage.
            return this.getValorCusto(this.qtd_prod_receita);
        }

        public string Codigo_produto()
        {
            return this.objProd.Cod_prod.ToString();
        }
    }
}
