/*
 * Reads and lists the embalagem table by its code and description columns, and can map a single
 * record to a BLL embalagem.
 */
using System.Linq;
using BLL;
using System.Data;

namespace AcessoBD
{
    public class embalagemDAO : clsNegocios
    {
        public embalagemDAO()
            : base("embalagem", "cod_emb", "desc_emb")
        {
            this.colunas = "cod_emb as Codigo, desc_emb as Descricao";
        }

        /// <summary>
        /// retorna uma BLL embalagem com o registro solicitado.
        /// </summary>
        /// <param name="cod_emb">codigo da embalagem</param>
        /// <returns>BLL Embalagem</returns>
        public static embalagem retornaEmbalagem(string cod_emb)
        {
            DataTable dt = clsAcessoDados.executar("select * from embalagem where cod_emb = '" + EscapaValor(cod_emb) + "'");
            if (dt.Rows.Count > 0)
            {
                // Only the first matching row is mapped; when no row matches, null is returned
                // instead of an object.
                return embalagem.retornaEmbalagem(dt.Rows[0]);
            }
            else
                return null;
        }
    }
}
