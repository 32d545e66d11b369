/*
 * Plain record of one saved invoice item. It holds a product link, quantities, unit and total
 * values, ICMS, IPI, discount and ST values, and old and new cost and sale prices. The constructor
 * builds every value from strings, and the properties only store and return them, with no derived
 * fields or checks. The class has no access modifier, so it is internal to its assembly.
 */
using System;

namespace BLL
{
    /// <summary>
    /// Item da nota fiscal.
    /// </summary>
    class nota_fiscal_item
    {
        /// <summary>
        /// cod_nf, num_it and cod_prod are parsed with Int32.TryParse; every other field is a
        /// decimal parsed with Decimal.TryParse.
        /// </summary>
        private int cod_nf;

        private int num_it;

        private int cod_prod;

        /// <summary>
        /// The three quantity fields are stored separately; nothing here multiplies qtd_emb_it by
        /// qtd_por_emb_it into qtd_it, so any relation between them is up to the caller.
        /// </summary>
        private decimal qtd_emb_it;

        private decimal qtd_por_emb_it;

        private decimal qtd_it;

        /// <summary>
        /// Unit and total values are independent; the total is not computed here from quantity and
        /// unit value.
        /// </summary>
        private decimal vlr_unit_it;

        private decimal vlr_total_it;

        private decimal bc_icms_it;

        private decimal alq_imcs_it;

        private decimal vlr_icms_it;

        private decimal alq_ipi_it;

        private decimal vlr_ipi_it;

        private decimal vlr_desconto_it;

        private decimal bc_st;

        private decimal vlr_st;

        /// <summary>
        /// Old and new cost and sale prices are stored side by side, and none of them is derived
        /// from another.
        /// </summary>
        private decimal custo_antigo;

        private decimal venda_antigo;

        private decimal custo_novo;

        private decimal venda_novo;

        // getters e setters
        public int Cod_nf
        {
            get
            {
                return cod_nf;
            }

            set
            {
                cod_nf = value;
            }
        }

        public int Num_it
        {
            get
            {
                return num_it;
            }

            set
            {
                num_it = value;
            }
        }

        public int Cod_prod
        {
            get
            {
                return cod_prod;
            }

            set
            {
                cod_prod = value;
            }
        }

        public decimal Qtd_emb_it
        {
            get
            {
                return qtd_emb_it;
            }

            set
            {
                qtd_emb_it = value;
            }
        }

        public decimal Qtd_por_emb_it
        {
            get
            {
                return qtd_por_emb_it;
            }

            set
            {
                qtd_por_emb_it = value;
            }
        }

        public decimal Qtd_it
        {
            get
            {
                return qtd_it;
            }

            set
            {
                qtd_it = value;
            }
        }

        public decimal Vlr_unit_it
        {
            get
            {
                return vlr_unit_it;
            }

            set
            {
                vlr_unit_it = value;
            }
        }

        public decimal Vlr_total_it
        {
            get
            {
                return vlr_total_it;
            }

            set
            {
                vlr_total_it = value;
            }
        }

        public decimal Bc_icms_it
        {
            get
            {
                return bc_icms_it;
            }

            set
            {
                bc_icms_it = value;
            }
        }

        public decimal Alq_imcs_it
        {
            get
            {
                return alq_imcs_it;
            }

            set
            {
                alq_imcs_it = value;
            }
        }

        public decimal Vlr_icms_it
        {
            get
            {
                return vlr_icms_it;
            }

            set
            {
                vlr_icms_it = value;
            }
        }

        public decimal Alq_ipi_it
        {
            get
            {
                return alq_ipi_it;
            }

            set
            {
                alq_ipi_it = value;
            }
        }

        public decimal Vlr_ipi_it
        {
            get
            {
                return vlr_ipi_it;
            }

            set
            {
                vlr_ipi_it = value;
            }
        }

        public decimal Vlr_desconto_it
        {
            get
            {
                return vlr_desconto_it;
            }

            set
            {
                vlr_desconto_it = value;
            }
        }

        public decimal Bc_st
        {
            get
            {
                return bc_st;
            }

            set
            {
                bc_st = value;
            }
        }

        public decimal Vlr_st
        {
            get
            {
                return vlr_st;
            }

            set
            {
                vlr_st = value;
            }
        }

        /// <summary>
        /// Like every property here, the old values have public setters, so they can be overwritten
        /// after construction.
        /// </summary>
        public decimal Custo_antigo
        {
            get
            {
                return custo_antigo;
            }

            set
            {
                custo_antigo = value;
            }
        }

        public decimal Venda_antigo
        {
            get
            {
                return venda_antigo;
            }

            set
            {
                venda_antigo = value;
            }
        }

        public decimal Custo_novo
        {
            get
            {
                return custo_novo;
            }

            set
            {
                custo_novo = value;
            }
        }

        public decimal Venda_novo
        {
            get
            {
                return venda_novo;
            }

            set
            {
                venda_novo = value;
            }
        }
        /// <summary>
        /// Construtor
        /// </summary>
        public nota_fiscal_item(
            string cod_nf,
            string num_it,
            string cod_prod,
            string qtd_emb_it,
            string qtd_por_emb_it,
            string qtd_it,
            string vlr_unit_it,
            string vlr_total_it,
            string bc_icms_it,
            string alq_imcs_it,
            string vlr_icms_it,
            string alq_ipi_it,
            string vlr_ipi_it,
            string vlr_desconto_it,
            string bc_st,
            string vlr_st,
            string custo_antigo,
            string venda_antigo,
            string custo_novo,
            string venda_novo)
        {
            // Each TryParse result is ignored, so a null, empty or unparsable string stores 0.
            // Decimals use the current culture, so "1,5" reads as 1.5 only where the comma is the
            // decimal separator; e.g. qtd_it "abc" becomes 0.
            Int32.TryParse(cod_nf, out this.cod_nf);
            Int32.TryParse(num_it, out this.num_it);
            Int32.TryParse(cod_prod, out this.cod_prod);
            // The arguments follow the field order, and all twenty are required, since this is the
            // class's only constructor.
            Decimal.TryParse(qtd_emb_it, out this.qtd_emb_it);
            Decimal.TryParse(qtd_por_emb_it, out this.qtd_por_emb_it);
            Decimal.TryParse(qtd_it, out this.qtd_it);
            Decimal.TryParse(vlr_unit_it, out this.vlr_unit_it);
            Decimal.TryParse(vlr_total_it, out this.vlr_total_it);
            Decimal.TryParse(bc_icms_it, out this.bc_icms_it);
            Decimal.TryParse(alq_imcs_it, out this.alq_imcs_it);
            Decimal.TryParse(vlr_icms_it, out this.vlr_icms_it);
            Decimal.TryParse(alq_ipi_it, out this.alq_ipi_it);
            Decimal.TryParse(vlr_ipi_it, out this.vlr_ipi_it);
            Decimal.TryParse(vlr_desconto_it, out this.vlr_desconto_it);
            Decimal.TryParse(bc_st, out this.bc_st);
            Decimal.TryParse(vlr_st, out this.vlr_st);
            Decimal.TryParse(custo_antigo, out this.custo_antigo);
            Decimal.TryParse(venda_antigo, out this.venda_antigo);
            // custo_novo and venda_novo are stored as given; unlike NFeEntradaItem, nothing here
            // derives a margin or a cost from them.
            Decimal.TryParse(custo_novo, out this.custo_novo);
            Decimal.TryParse(venda_novo, out this.venda_novo);
        }

    }

}
