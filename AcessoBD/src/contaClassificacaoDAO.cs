/*
 * Sets up the account classification table for the shared listing base, and adds a static read of
 * every classification row.
 */
using BLL;
using System.Data;

namespace AcessoBD
{
    public class contaClassificacaoDAO : clsNegocios
    {
        public contaClassificacaoDAO() : base("conta_classificacao", "cod_cc", "desc_cc")
        {
            colunas = "cod_cc as Codigo, desc_cc as Descricao";
        }
        public static DataTable getAll()
        {
            return clsAcessoDados.executar("select * from conta_classificacao");
        }
    }
}
