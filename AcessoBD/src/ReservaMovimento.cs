/*
 * Records and reads reserve movements in movimento_reserva. Saldo takes the balance stored on the
 * latest movement, GravaMovimento inserts one movement or a transfer pair, and Historico lists the
 * movements in a date range.
 */
using System;
using System.Linq;
using System.Data;
using MySql.Data.MySqlClient;

namespace AcessoBD
{
    public class ReservaMovimento : clsNegocios
    {
        public  ReservaMovimento():base("","","") { }

        /// <summary>
        /// The latest movement is the one with the highest cod_mr for this reserve. Its saldo_mr is
        /// returned, or 0 when the reserve has no movements.
        /// </summary>
        public decimal Saldo(int cod_reserva)
        {
            DataTable dados = clsAcessoDados.executar("select * from movimento_reserva where cod_mr = (select MAX(cod_mr) from movimento_reserva where cod_reserva = " + cod_reserva + ")");

            if (dados.Rows.Count > 0)
                return Convert.ToDecimal(dados.Rows[0]["saldo_mr"].ToString());

            else return 0;
        }

        public void GravaMovimento(int cod_reserva, string valor, string desc)
        {
            clsAcessoDados.executar("insert into movimento_reserva values (null, " + cod_reserva + ", null, NOW(), '" + MySqlHelper.EscapeString(desc ?? "") + "', '" + MySqlHelper.EscapeString(valor ?? "") + "', 0)");
        }

        /// <summary>
        /// Writes two rows in one statement: the amount into cod_reserva and the same amount
        /// negated into cod_reservaD, so valor 50 gives 50 and -50. Both rows store 0 in the last
        /// column.
        /// </summary>
        public void GravaMovimento(int cod_reserva, string valor, string desc, int cod_reservaD)
        {
            clsAcessoDados.executar("insert into movimento_reserva values (null, " + cod_reserva + " , null, NOW(), '" +
                                     MySqlHelper.EscapeString(desc ?? "") + "',  '" + MySqlHelper.EscapeString(valor ?? "") + "', 0),(null, " + cod_reservaD + ", null, NOW(), '" +
                                     MySqlHelper.EscapeString(desc ?? "") + "', -'" + MySqlHelper.EscapeString(valor ?? "") + "', 0)");
        }

        static public DataTable Historico(string cod_reserva, DateTime ini, DateTime fim)
        {
            // The inner query sorts newest first, and the outer query sorts by the first column
            // ascending. DATE() makes both ends of the range inclusive whole days.
            string query = "select * from (select mr.*, r.desc_reserva from movimento_reserva mr inner join reserva r ON mr.cod_reserva = r.cod_reserva where mr.cod_reserva = '" + MySqlHelper.EscapeString(cod_reserva ?? "") +
                "' and DATE(mr.data_mr) between '" + FormataBD.Data(ini) + "' and '" + FormataBD.Data(fim) + "' order by mr.cod_mr desc) as temp order by 1";
            return AcessoBD.clsAcessoDados.executar(query);
        }
    }
}
