/*
 * Gives the tipo_movimento table the shared clsNegocios queries, listing code and description
 * columns.
 */
using BLL;

namespace AcessoBD
{
    /// <summary>
    ///  metodos de acesso BD, relacionados a Movimento
    /// </summary>
    public class clsNegMovimento : clsNegocios
    {
        public clsNegMovimento()
            : base("tipo_movimento", "cod_tipo_mov", "")
        {
            this.colunas = "cod_tipo_mov as Codigo, desc_tipo_mov as Movimento";
        }

        public override bool Delete(string cod)
        {
            // Always reports failure and never touches the database.
            return false;
        }
    }
}
