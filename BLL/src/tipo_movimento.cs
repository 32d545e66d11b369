/*
 * Holds one row of the tipo_movimento table as a numeric code and a description, and builds lists
 * of them from a DataTable. retornaItens walks the rows in table order and passes each to
 * retornaIten, which reads both columns as strings and hands them to the constructor, where the
 * code is parsed into an int.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace BLL
{
    public class tipo_movimento
    {
        /// <summary>
        /// The codes of the tipo_movimento table.
        /// </summary>
        public enum tipos
        {
            SaidaVenda = 1,
            SaidaOutrasOp = 2,
            RecebimentoCorrentista = 3,
            Consumo = 4,
            Perda = 5,
            ValeCorrentista = 6,
            Sangria = 7,
            PagamentoFornecedor = 8,
            Devolucao = 9,
            CrediarioAguardandoAprovacao = 10,
            SuprimentoCaixa = 11,
            RecebimentoCrediario = 12,
            DevolucaoCorrentista = 13,
            Orcamento = 14,
            Extravio = 15
        }

        private int cod_tipo_mov;

        public int Cod_tipo_mov
        {
            get { return cod_tipo_mov; }
            set { cod_tipo_mov = value; }
        }
        private String desc_tipo_mov;

        public String Desc_tipo_mov
        {
            get { return desc_tipo_mov; }
            set { desc_tipo_mov = value; }
        }

        public tipo_movimento(String cod_tipo_mov, String desc_tipo_mov)
        {
            // If the text is not a valid integer, such as "abc" or an empty string, TryParse sets
            // the code to 0, which matches no tipos value.
            Int32.TryParse(cod_tipo_mov, out this.cod_tipo_mov);
            this.desc_tipo_mov = desc_tipo_mov;
        }


        public static tipo_movimento retornaIten(DataRow row)
        {
            // Both columns must exist in the row, or the indexer throws; a DBNull value becomes an
            // empty string through ToString and so yields code 0.
            tipo_movimento item = new tipo_movimento(row["cod_tipo_mov"].ToString(), row["desc_tipo_mov"].ToString());
            return item;
        }

        public static List<tipo_movimento> retornaItens(DataTable table)
        {
            List<tipo_movimento> itens = new List<tipo_movimento>();
            // An empty table yields an empty list.
            foreach (DataRow row in table.Rows) {
                itens.Add(tipo_movimento.retornaIten(row));
            }
            return itens;
        }
    }
}
