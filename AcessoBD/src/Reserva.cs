/*
 * Data access for the reserva table: the generic operations are inherited from clsNegocios, plus a
 * static read of every row.
 */
using System.Data;
using System.Linq;

namespace AcessoBD
{
    public class Reserva : clsNegocios
    {
        public  Reserva():base("reserva", "cod_reserva", "desc_reserva")
        {
            colunas = "cod_reserva as Codigo, desc_reserva as Descricao";
        }

        public override void Insert(string desc)
        {
            base.Insert(desc);
        }

        public override void Update(int cod, string desc)
        {
            base.Update(cod, desc);
        }

        /// <summary>
        /// Returns all columns of every reserve and ignores the column list set in the constructor.
        /// </summary>
        static public DataTable getAll()
        {
            return clsAcessoDados.executar("select * from reserva");
        }
    }
}
