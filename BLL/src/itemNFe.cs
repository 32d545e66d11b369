/*
 * Represents one invoice line on top of item, adding freight, insurance, discount, other charges,
 * a stored tax amount, purchase-order references and a returned IPI value. There are three ways to
 * build it: copy an existing item, parse the text columns of a database row, or take a product
 * plus explicit code, description, price, NCM and CFOP. retornaItensNFe and retornaItemNFe turn
 * DataTable rows into lines through the text constructor. getBaseCalculo and getTotal_IBS_CBS
 * combine the gross total with these charges, and the interestadual flag picks which CFOP field
 * getCFOP returns.
 */
using System.Collections.Generic;
using System.Data;

namespace BLL
{
    /// <summary>
    /// An invoice line. It adds freight, insurance, discount, other charges and the CFOP choice to
    /// an item.
    /// </summary>
    public class itemNFe : item
    {
        private string cProd;
        /// <summary>
        /// When true, getTributosTotais reports 0 instead of the base class estimate.
        /// </summary>
        private bool vAproxTribZero = false;
        private bool interestadual;
        /// <summary>
        /// vFrete, vSeguro and vOutro add to, and vDesc subtracts from, the base in getBaseCalculo.
        /// The text constructor never sets vSeguro, so it stays 0 there unless VSeguro is assigned.
        /// </summary>
        private decimal vFrete, vSeguro, vDesc, vOutro, valorImposto;
        private string pedidoCompra;
        private int pedidoCompraItem;
        private decimal vIPIDevol;

        /// <summary>
        /// Freight, insurance, discount and other charges start at 0 here, so copied lines carry
        /// none of them until the properties are set.
        /// </summary>
        public itemNFe(item i) : base(i) 
        {
            // Passes the altered total total_alt_it, not the gross total that getBaseCalculo
            // starts from.
            this.ObjFisco.setVBC(total_alt_it, this, null);
        }

        /// <summary>
        /// Built from database text. Any value that fails to parse stays at 0, and valor_total_nfei
        /// is ignored because calculaTotal recomputes the total.
        /// </summary>
        public itemNFe(string cod_nfei, string cod_prod, string cProd, string descricao_nfei, string valor_unitario_nfei, string quantidade_nfei, string valor_total_nfei, string desconto_nfei, 
            string frete_nfei, string outro_nfei, string unidade_nfei, string valor_imposto_nfei, string pedidoCompra, string pedidoCompraItem, string vIPIDevol, fisco objFisco)
        {
            int.TryParse(cod_nfei, out this.id);
            long.TryParse(cod_prod, out this.cod_prod);
            this.cProd = cProd;
            this.desc_prod = descricao_nfei;
            // decimal.TryParse uses the current culture, so the decimal separator in the stored
            // text must match it.
            decimal.TryParse(valor_unitario_nfei, out this.valor_venda_it);
            decimal.TryParse(quantidade_nfei, out this.qtd_it);
            decimal.TryParse(desconto_nfei, out this.vDesc);
            decimal.TryParse(frete_nfei, out this.vFrete);
            decimal.TryParse(outro_nfei, out this.vOutro);
            this.unidade_it = unidade_nfei;
            decimal.TryParse(valor_imposto_nfei, out this.valorImposto);
            this.pedidoCompra = pedidoCompra;
            int.TryParse(pedidoCompraItem, out this.pedidoCompraItem);
            decimal.TryParse(vIPIDevol, out this.vIPIDevol);
            this.objFisco = objFisco;

            this.calculaTotal();
        }

        /// <summary>
        /// The interestadual flag decides which CFOP field receives cfop, and getCFOP reads the
        /// same field back.
        /// </summary>
        public itemNFe(produto objProduto, string codigo, string descricao, decimal qtd, decimal valor_unitario, string ncm, string cfop, bool interestadual) 
            : base(objProduto, null, qtd, 0, string.Empty, false, 1, null)
        {
            // The base call passes no seller, table 0, an empty name and chair 1. The lines below
            // then replace the description only when one is given.
            this.cProd = codigo;

            if (!string.IsNullOrEmpty(descricao))
                this.desc_prod = descricao;
            // The given unit price always replaces the base price, even when it is 0.
            valor_venda_it = valor_unitario;
            if (!string.IsNullOrEmpty(ncm))
                this.ObjFisco.ObjNCM.Codigo = ncm;
            if (!string.IsNullOrEmpty(cfop))
            {
                if (interestadual)
                    this.ObjFisco.Cfop_federal = cfop;
                else
                    this.ObjFisco.Cfop_estadual = cfop;
            }
            // The flag is stored even when cfop is empty, so getCFOP then returns whatever the
            // chosen field already held.
            this.interestadual = interestadual;

            // Recomputed after the unit price is replaced, so the total reflects valor_unitario.
            this.calculaTotal();
        }

        /// <summary>
        /// Falls back to the internal product code when no external code is set.
        /// </summary>
        public string CodigoProd 
        {
            get 
            {
                if (!string.IsNullOrEmpty(cProd))
                    return cProd;
                return this.Cod_prod.ToString();
            } 
        }

        public string CProd
        {
            get { return cProd; }
            set { cProd = value; }
        }

        public bool VAproxTribZero
        {
            get { return vAproxTribZero; }
            set { vAproxTribZero = value; }
        }

        public bool Interestadual
        {
            get { return interestadual; }
            set { interestadual = value; }
        }

        public decimal VFrete
        {
            get { return vFrete; }
            set { vFrete = value; }
        }

        public decimal VSeguro
        {
            get { return vSeguro; }
            set { vSeguro = value; }
        }

        public decimal VDesc
        {
            get { return vDesc; }
            set { vDesc = value; }
        }

        public decimal VOutro
        {
            get { return vOutro; }
            set { vOutro = value; }
        }

        public decimal ValorImposto
        {
            get { return valorImposto; }
            set { valorImposto = value; }
        }

        public string PedidoCompra
        {
            get { return pedidoCompra; }
            set { pedidoCompra = value; }
        }

        public int PedidoCompraItem
        {
            get { return pedidoCompraItem; }
            set { pedidoCompraItem = value; }
        }

        public decimal VIPIDevol
        {
            get { return vIPIDevol; }
            set { vIPIDevol = value; }
        }

        #region aux
        /// <summary>
        /// Imposto aproximado, não será devidamente calculado
        /// </summary>
        public override decimal getTributosTotais()
        {
            // Affects only this line's figure; other lines keep their approximate tax.
            if (this.vAproxTribZero)
                return 0;
            return base.getTributosTotais();
        }

        /// <summary>
        /// Setting Interestadual after construction changes which field is read, without moving the
        /// stored CFOP value.
        /// </summary>
        public string getCFOP()
        {
            if (!this.interestadual)
                return this.ObjFisco.Cfop_estadual;
            return this.ObjFisco.Cfop_federal;
        }
        #endregion

        /// <summary>
        /// A table with no rows yields an empty list.
        /// </summary>
        public static List<itemNFe> retornaItensNFe(DataTable table)
        {
            List<itemNFe> lstRetorno = new List<itemNFe>();
            foreach (DataRow dr in table.Rows)
            {
                lstRetorno.Add(retornaItemNFe(dr));
            }
            return lstRetorno;
        }

        public static itemNFe retornaItemNFe(DataRow row)
        {
            // Each named column must exist, because the DataRow indexer throws for an unknown
            // name. A DBNull value turns into an empty string and so parses to 0. The fiscal data
            // is built from the same row.
            return new itemNFe(row["cod_nfei"].ToString(),
                            row["cod_prod"].ToString(),
                            row["cProd"].ToString(),
                            row["descricao_nfei"].ToString(),
                            row["valor_unitario_nfei"].ToString(),
                            row["quantidade_nfei"].ToString(),
                            row["valor_total_nfei"].ToString(),
                            row["desconto_nfei"].ToString(),
                            row["frete_nfei"].ToString(),
                            row["outro_nfei"].ToString(),
                            row["unidade_nfei"].ToString(),
                            row["valor_imposto_nfei"].ToString(),
                            row["pedidoCompra"].ToString(),
                            row["pedidoCompraItem"].ToString(),
                            row["vIPIDevol"].ToString(),
                            fisco.retornaFiscoCompleto(row));
        }

        #region nota fiscal consumidor
        /// <summary>
        /// Total do documento subtraindo o desconto geral concedido sobre o mesmo sem a inclusão dos valores de impostos retidos. Utilizado para apuração da base de cálculo dos impostos.
        /// </summary>
        public decimal getBaseCalculo()
        {
            // For example, gross 100 + freight 10 + insurance 0 + other 5 - discount 15 gives 100.
            return total_bruto_it + this.vFrete + this.vSeguro + this.vOutro - this.vDesc; 
        }

        /// <summary>
        /// Continuing the example above with a base of 100 and ICMS-ST 8, FCP-ST 1, PIS 1.65 and
        /// COFINS 7.60, this returns 118.25.
        /// </summary>
        public decimal getTotal_IBS_CBS()
        {
            // The same as the calculation base, plus ICMS-ST, FCP-ST, PIS and COFINS.
            return total_bruto_it + this.vFrete + this.vSeguro + this.vOutro - this.vDesc + ObjFisco.ObjICMS.VICMSST + ObjFisco.ObjICMS.VFCPST + ObjFisco.ObjPIS.VPIS + ObjFisco.ObjCOFINS.VCOFINS; 
        }
        #endregion
    }
}
