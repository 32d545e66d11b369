/*
 * Holds a numeric code and a description. retornaEmbalagem builds one from a DataRow only when the
 * row's table has a desc_emb column; otherwise it returns null.
 */
using System;
using System.Data;
using System.Linq;

namespace BLL
{
    public class embalagem
    {
        private int cod_emb;
        private String descricao;

        public embalagem() { }
        public embalagem(String cod_emb, String descricao)
        {
            // Text that is not numeric leaves the code at 0 instead of throwing.
            Int32.TryParse(cod_emb, out this.cod_emb);
            this.descricao = descricao;
        }
        public int Cod_emb { get { return cod_emb; } set { cod_emb = value; } }
        public string Descricao { get { return descricao; } set { descricao = value; } }

        public static embalagem retornaEmbalagem(DataRow row)
        {
            if (row.Table.Columns.Contains("desc_emb"))
            {
                return new embalagem(row["cod_emb"].ToString(),
                    row["desc_emb"].ToString());
            }
            return null;
        }
    }
}
