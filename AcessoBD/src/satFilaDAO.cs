/*
 * Reads the sat_fila queue table and turns each row into a BLL.sat_fila object, passing its
 * columns as strings.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AcessoBD
{
    public static class satFilaDAO
    {
        static public List<BLL.sat_fila> getFilaCFe()
        {
            // No ordering is requested, so rows arrive in the database's order; an empty table
            // gives an empty list.
            return retornaSats(clsAcessoDados.executar("select * from sat_fila"));
        }

        static public BLL.sat_fila retornaSat(DataRow row)
        {
            return new BLL.sat_fila(row["id"].ToString(), row["num_seq_ped"].ToString(), row["cpf_cnpj"].ToString(), row["cancelamento"].ToString(), row["cod_tipo_mov"].ToString(), row["pagamento"].ToString());
        }

        static public List<BLL.sat_fila> retornaSats(DataTable tabela)
        {
            List<BLL.sat_fila> lista = new List<BLL.sat_fila>();

            foreach (DataRow row in tabela.Rows)
            {
                lista.Add(retornaSat(row));
            }

            return lista;
        }
    }
}
