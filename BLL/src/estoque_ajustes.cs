/*
 * Holds one adjustment record: a produto, a quantity, a motivo, the previous and current position,
 * cod_func, an etiqueta flag, numero_lote and a vencimento date. All values arrive as strings and
 * are parsed without throwing. retornaEstoqueAjustes maps each table row in order through
 * retornaEstoqueAjuste. That method also builds the nested produto from the same row.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace BLL
{
    public class estoque_ajustes
    {
        private Int32 cod_ea;
        private produto objProd;
        private DateTime data_ea;
        private Decimal qtd_ea;
        private String motivo_ea; // qual o motivo do ajuste?
        private Decimal posicao_anterior;
        private Decimal posicao_atual;
        private Int32 cod_func; // cod do funcionário que fez o ajuste
        private Boolean etiqueta;
        private String numero_lote;
        private DateTime data_vencimento;
        /// <summary>
        /// Neither constructor nor retornaEstoqueAjuste sets this field, so it stays false unless
        /// it is assigned through the property.
        /// </summary>
        private Boolean lote_esgotado;

        public int Cod_ea { get { return cod_ea; } set { cod_ea = value; } }
        public produto ObjProd { get { return objProd; } set { objProd = value; } }
        public DateTime Data_ea { get { return data_ea; } set { data_ea = value; } }
        public decimal Qtd_ea { get { return qtd_ea; } set { qtd_ea = value; } }
        public string Motivo_ea { get { return motivo_ea; } set { motivo_ea = value; } }
        public decimal Posicao_anterior { get { return posicao_anterior; } set { posicao_anterior = value; } }
        public decimal Posicao_atual { get { return posicao_atual; } set { posicao_atual = value; } }
        public int Cod_func { get { return cod_func; } set { cod_func = value; } }
        public bool Etiqueta { get { return etiqueta; } set { etiqueta = value; } }
        public string Numero_lote { get { return numero_lote; } set { numero_lote = value; } }
        public DateTime Data_vencimento { get { return data_vencimento; } set { data_vencimento = value; } }
        public bool Lote_esgotado { get { return lote_esgotado; } set { lote_esgotado = value; } }

        /// <summary>
        /// In this short form, the empty strings make cod_ea, both positions and cod_func 0,
        /// data_ea becomes DateTime.MinValue and etiqueta is false. Only the produto, quantity,
        /// motivo, lote and vencimento carry real values.
        /// </summary>
        public estoque_ajustes(produto objProd, string qtd_ea, string motivo_ea, string numero_lote, string data_vencimento) : this(string.Empty, objProd, string.Empty, qtd_ea, motivo_ea, string.Empty, string.Empty, string.Empty, false, numero_lote, data_vencimento)
        {
        }
        public estoque_ajustes(string cod_ea, produto objProd,
        string data_ea, string qtd_ea,
            string motivo_ea, string posicao_anterior,
            string posicao_atual,
            string cod_func, bool etiqueta,
            string numero_lote, string data_vencimento)
        {
            // Every numeric or date field uses TryParse, so bad text never throws. Numbers fall
            // back to 0 and dates to DateTime.MinValue, and dates parse in the current culture.
            Int32.TryParse(cod_ea, out this.cod_ea);
            this.objProd = objProd;
            DateTime.TryParse(data_ea, out this.data_ea);
            Decimal.TryParse(qtd_ea, out this.qtd_ea);
            this.motivo_ea = motivo_ea;
            Decimal.TryParse(posicao_anterior, out this.posicao_anterior);
            Decimal.TryParse(posicao_atual, out this.posicao_atual);
            Int32.TryParse(cod_func, out this.cod_func);
            this.etiqueta = etiqueta;

            this.numero_lote = numero_lote;
            // An empty numero_lote is stored as given, while an empty data_vencimento becomes
            // DateTime.MinValue.
            DateTime.TryParse(data_vencimento, out this.data_vencimento);
        }

        public static List<estoque_ajustes> retornaEstoqueAjustes(DataTable table)
        {
            List<estoque_ajustes> lista = new List<estoque_ajustes>();
            foreach (DataRow row in table.Rows)
            {
                lista.Add(retornaEstoqueAjuste(row));
            }
            return lista;
        }
        public static estoque_ajustes retornaEstoqueAjuste(DataRow row)
        {
            // Every named column must exist in the row's table, or the indexer throws. The
            // vencimento date is read from data_vencimento_lote, and the etiqueta text is
            // converted by FormataBD.Boolean.
            return new estoque_ajustes(
                row["cod_ea"].ToString(),
                produto.retornaProduto(row),
                row["data_ea"].ToString(),
                row["qtd_ea"].ToString(),
                row["motivo_ea"].ToString(),
                row["posicao_anterior"].ToString(),
                row["posicao_atual"].ToString(),
                row["cod_func"].ToString(),
                FormataBD.Boolean(row["etiqueta"].ToString()),
                row["numero_lote"].ToString(),
                row["data_vencimento_lote"].ToString()
            );
        }
    }
}
