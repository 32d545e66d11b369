/*
 * Records voided number ranges of fiscal notes: NFeInut writes to nota_fiscal_eletronica_inut and
 * NFCeInut writes to nfce_inut. Both classes use the same listing columns and the same insert.
 */
using MySql.Data.MySqlClient;

namespace AcessoBD
{
    public class NFeInut : clsNegocios
    {
        public NFeInut()
            : base("nota_fiscal_eletronica_inut", "", "")
        {
            colunas = "modelo as Modelo, serie as Serie, nnf_ini as 'Numero inicial', nnf_fim as 'Numero final', xjust as Justificativa";
        }

        public static void Inserir(string mod, string serie, string nNFIni, string nNFFim, string xJust)
        {
            // Inserts a row with key 0 and then the five values in table column order. mod, serie
            // and the range bounds are written unquoted, so they must already be numeric text.
            // xJust is escaped, and a null becomes an empty string.
            clsAcessoDados.executar("insert into nota_fiscal_eletronica_inut values(0, " + mod + ", " + serie + ", " + nNFIni + ", " + nNFFim + ", '" + MySqlHelper.EscapeString(xJust ?? "") + "')");
        }
    }

    public class NFCeInut : clsNegocios
    {
        public NFCeInut()
            : base("nfce_inut", "", "")
        {
            colunas = "modelo as Modelo, serie as Serie, nnf_ini as 'Numero inicial', nnf_fim as 'Numero final', xjust as Justificativa";
        }

        public static void Inserir(string mod, string serie, string nNFIni, string nNFFim, string xJust)
        {
            // Uses the same row layout as NFeInut.Inserir; only the target table differs.
            clsAcessoDados.executar("insert into nfce_inut values(0, " + mod + ", " + serie + ", " + nNFIni + ", " + nNFFim + ", '" + MySqlHelper.EscapeString(xJust ?? "") + "')");
        }
    }
}
