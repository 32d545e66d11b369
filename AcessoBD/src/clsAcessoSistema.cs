/*
 * funcionarioDAO and fornecedorDAO reuse all of clienteDAO's behavior unchanged; each constructor
 * only calls clienteDAO's parameterless constructor.
 */
using BLL;

namespace AcessoBD
{
    /// <summary>
    /// classe herdada de cliente, para padrao 2
    /// </summary>
    public class funcionarioDAO : clienteDAO
    {
        public funcionarioDAO()
            : base()
        {

        }
    }

    public class fornecedorDAO : clienteDAO
    {
        public fornecedorDAO()
            : base()
        {

        }
    }
}
