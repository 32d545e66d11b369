/*
 * A classification with a code and a description, built from database rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    public class conta_classificacao:iCodigo
    {
        private int cod_cc;
        private String desc_cc;

        public int Cod_cc { get => cod_cc; set => cod_cc = value; }
        public string Desc_cc { get => desc_cc; set => desc_cc = value; }

        public conta_classificacao(String cod_cc, String desc_cc)
        {
            Int32.TryParse(cod_cc, out this.cod_cc);
            this.desc_cc = desc_cc.ToString();
        }

        /// <summary>
        /// Returns null when the row has no desc_cc column, so a row from a join without a
        /// classification gives null instead of a missing-column exception.
        /// </summary>
        public static conta_classificacao retornaUm(System.Data.DataRow row)
        {
            if (!row.Table.Columns.Contains("desc_cc"))
                return null;
            return new conta_classificacao(row["cod_cc"].ToString(), row["desc_cc"].ToString());
        }

        /// <summary>
        /// Because retornaUm may return null, the list can hold nulls: a table without desc_cc
        /// gives one null per row.
        /// </summary>
        public static List<conta_classificacao> retornaContaClassificacoes(System.Data.DataTable table)
        {
            List<conta_classificacao> listaContaClassificacao = new List<conta_classificacao>();
            foreach (System.Data.DataRow row in table.Rows)
                listaContaClassificacao.Add(retornaUm(row));
            return listaContaClassificacao;
        }

        public object getCodigo()
        {
            return cod_cc;
        }
    }
}
