/*
 * Sets up the cost center table for the shared listing base, with columns shown as Codigo and
 * Nome.
 */
using BLL;

namespace AcessoBD
{
    public class centroCustoDAO : clsNegocios
    {
        public centroCustoDAO() :
            base("centro_custo", "id", "nome")
        {
            colunas = "id Codigo, nome as Nome";
        }
    }
}
