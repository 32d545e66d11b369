using System;
using System.Linq;
using System.Data;
using BLL;
using MySql.Data.MySqlClient;

namespace AcessoBD
{
    public class orcamentoDAO
    {
        public static DataTable contatoNaoRealizado(DateTime ini, DateTime fim)
        {
            // Vendedor comes from a subquery that takes the employee of any one item of the order,
            // through limit 1. The left join combined with o.cod_mov IS NULL keeps only movements
            // that have no contact row.
            return clsAcessoDados.executar("SELECT DATE(m.dt_hr_rec) as 'Data', m.cod_mov as 'Mov.', " +
                "(select c1.nome_cli from itens i1 inner join cliente c1 on i1.cod_func = c1.cod_cli where num_seq_ped = m.num_seq_ped limit 1) as 'Vendedor'," +
                "c.nome_cli as 'Cliente', o.observacao as 'Oberservacao', p.total_alt_ped as 'Total', o.id, f.nome_cli as 'Contato por', ftel(c.tel_cli1) as 'Telefone 1', ftel(c.tel_cli2) as 'Telefone 2', c.email_cli as 'Email' " +
                "FROM movimento m INNER JOIN pedido p ON m.num_seq_ped = p.num_seq_ped " +
                "LEFT JOIN orcamento_contato o ON m.cod_mov = o.cod_mov " +
                "LEFT JOIN cliente c ON m.cod_cli = c.cod_cli " +
                "LEFT JOIN cliente f ON o.cod_func = f.cod_cli " +
                "WHERE m.cod_tipo_mov = 14 AND (DATE(m.dt_hr_rec) BETWEEN '" + FormataBD.Data(ini) + "' AND '" + FormataBD.Data(fim) + "') AND o.cod_mov IS NULL " +
                "ORDER BY 1");
        }

        public static DataTable contatoRealizado(DateTime ini, DateTime fim)
        {
            // The inner join keeps only movements that have a contact row.
            return clsAcessoDados.executar("SELECT DATE(m.dt_hr_rec) as 'Data', m.cod_mov as 'Mov.', "+
                "(select c1.nome_cli from itens i1 inner join cliente c1 on i1.cod_func = c1.cod_cli where num_seq_ped = m.num_seq_ped limit 1) as 'Vendedor',"+
                "c.nome_cli as 'Cliente', o.observacao as 'Oberservacao', p.total_alt_ped as 'Total', o.id, f.nome_cli as 'Contato por', ftel(c.tel_cli1) as 'Telefone 1', ftel(c.tel_cli2) as 'Telefone 2', c.email_cli as 'Email' "+
                "FROM movimento m INNER JOIN pedido p ON m.num_seq_ped = p.num_seq_ped " +
                "INNER JOIN orcamento_contato o ON m.cod_mov = o.cod_mov " +
                "LEFT JOIN cliente c ON m.cod_cli = c.cod_cli " +
                "LEFT JOIN cliente f ON o.cod_func = f.cod_cli " +
                "WHERE m.cod_tipo_mov = 14 AND (DATE(m.dt_hr_rec) BETWEEN '" + FormataBD.Data(ini) + "' AND '" + FormataBD.Data(fim) + "') " +
                "ORDER BY 1");
        }

        public static DataTable todos(DateTime ini, DateTime fim)
        {
            // The left join without a null filter returns every movement. Contact columns are null
            // where no contact exists.
            return clsAcessoDados.executar("SELECT DATE(m.dt_hr_rec) as 'Data', m.cod_mov as 'Mov.'," +
                "(select c1.nome_cli from itens i1 inner join cliente c1 on i1.cod_func = c1.cod_cli where num_seq_ped = m.num_seq_ped limit 1) as 'Vendedor'," +
                "c.nome_cli as 'Cliente', o.observacao as 'Oberservacao', p.total_alt_ped as 'Total', o.id, f.nome_cli as 'Contato por', ftel(c.tel_cli1) as 'Telefone 1', ftel(c.tel_cli2) as 'Telefone 2', c.email_cli as 'Email' " +
                "FROM movimento m INNER JOIN pedido p ON m.num_seq_ped = p.num_seq_ped " +
                "LEFT JOIN orcamento_contato o ON m.cod_mov = o.cod_mov " +
                "LEFT JOIN cliente c ON m.cod_cli = c.cod_cli " +
                "LEFT JOIN cliente f ON o.cod_func = f.cod_cli " +
                "WHERE m.cod_tipo_mov = 14 AND (DATE(m.dt_hr_rec) BETWEEN '" + FormataBD.Data(ini) + "' AND '" + FormataBD.Data(fim) + "') " +
                "ORDER BY 1");
        }

        public static int orcamentoContato(string cod_mov, string observacao, cliente objFunc)
        {
            // Deletes any earlier contact for the movement before inserting the new one, so each
            // movement keeps at most one contact. The new id comes from LAST_INSERT_ID in the same
            // batch, and a null observacao becomes empty.
            return Convert.ToInt32(clsAcessoDados.executar("DELETE FROM orcamento_contato WHERE cod_mov = '" + MySqlHelper.EscapeString(cod_mov) + "';" +
                "INSERT INTO orcamento_contato VALUES(0, '" + MySqlHelper.EscapeString(cod_mov) + "', " +
                FormataBD.Codigo(objFunc) + ", NOW(), '" + MySqlHelper.EscapeString(observacao ?? "") + "');" +
                "SELECT LAST_INSERT_ID();").Rows[0][0].ToString());
        }

        public static void orcamentoContatoCancela(string cod_mov)
        {
            // Removes the movement's contact, after which the movement appears again in
            // contatoNaoRealizado.
            clsAcessoDados.executar("DELETE FROM orcamento_contato WHERE cod_mov = '" + MySqlHelper.EscapeString(cod_mov) + "'");
        }
    }
}
