/*
 * A cliente built from a description that is stored in Nome_cli.
 */
using System;

namespace BLL
{
    public class fornecedor : cliente
    {
        public fornecedor(String descricao)
        {
            this.Nome_cli = descricao;
        }
    }
}
