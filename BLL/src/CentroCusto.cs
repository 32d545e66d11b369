/*
 * Builds cost-centre objects from DataTable rows with "id" and "nome" columns and exposes the id
 * as the object's code through iCodigo.
 */
using System.Collections.Generic;
using System.Data;

namespace BLL
{
    public class CentroCusto : iCodigo
    {
        int id;
        string nome;

        public int Id { get => id; set => id = value; }
        public string Nome { get => nome; set => nome = value; }

        public CentroCusto(string id, string nome)
        {
            int.TryParse(id, out this.id);
            this.nome = nome;
        }

        /// <summary>
        /// Adds one entry per row, in row order; a row with an empty id adds null, so callers must
        /// handle null items.
        /// </summary>
        public static List<CentroCusto> retornaCentrosCustos(DataTable table)
        {
            List<CentroCusto> retorno = new List<CentroCusto>();
            foreach (DataRow row in table.Rows)
                retorno.Add(retornaCentroCusto(row));
            return retorno;
        }


        public static CentroCusto retornaCentroCusto(DataRow row)
        {
            // A DBNull id also converts to an empty string, so a missing id gives null rather than
            // a CentroCusto with Id 0.
            if (row["id"].ToString() == string.Empty) return null;
            return new CentroCusto(row["id"].ToString(), row["nome"].ToString());
        }

        public object getCodigo()
        {
            return id;
        }
    }
}
