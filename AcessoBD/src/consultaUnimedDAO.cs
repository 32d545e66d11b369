/*
 * Loads a file of consultas_unimed rows, one per line, stores them under a new batch number
 * (contador) and bills each account holder for that batch. import drives the sequence. It parses
 * every line, reads the last batch number, inserts the rows with that number plus one, and then
 * creates titulo rows due on the 15th of the next month. The other static queries read back one
 * batch per client or list consultations whose card number matches no client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using BLL;
using System.Data;

namespace AcessoBD
{
    public class consultaUnimedDAO : clsNegocios
    {
        public consultaUnimedDAO() : base("consultas_unimed", "id", "nome_dependente")
        {
            colunas = "c.cod_cli as 'Cliente', u.numero_carteira as 'Numero da Carteira', DATE(data) as 'Data', nome_socio as 'Socio', nome_dependente as 'Dependente', nome_medico as 'Medico', contador as 'Arquivo No'";
        }

        public override DataTable Select(string cond, string colunas_add, string limit)
        {
            // The alias u and the order clause wrap cond, so cond must be empty or start with
            // where, and it cannot bring its own ordering. Rows without a matching client sort as
            // code 0.
            cond = " u LEFT JOIN cliente c ON u.numero_carteira = c.numero_carteira " + cond + " ORDER BY IFNULL(c.cod_cli, 0), u.data";
            return base.Select(cond, colunas_add, limit);
        }

        public static void import(string path, decimal fatorModerador)
        {
            List<consultas_unimed> lista = new List<consultas_unimed>();
            using (StreamReader reader = new StreamReader(path))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lista.Add(new consultas_unimed(line));
                }
            }

            // Batch numbers rise by one per import, so the first import into an empty table uses
            // 1.
            int contador = getContador() + 1;
            Insert(lista, contador);
            DateTime vencimento = DateTime.Now.AddMonths(1);
            // Example: an import on 31 January gets the end of February from AddMonths, then day
            // 15, giving 15 February.
            vencimento = new DateTime(vencimento.Year, vencimento.Month, 15);
            GeraTitulosUnimed(vencimento, fatorModerador, contador);
        }

        private static void Insert(List<consultas_unimed> objList, int contador)
        {
            StringBuilder sql = new StringBuilder("insert into consultas_unimed (id, numero_carteira, data, nome_socio, nome_dependente, nome_medico, contador) values ");

            for (int i = 0; i < objList.Count; ++i)
            {
                if (i > 0)
                    sql.Append(',');
                // All rows go into one multi-row insert, with 0 sent for id.
                sql.Append("(0, '" + EscapaValor(objList[i].Numero_carteira) + "', '" + FormataBD.DataHora(objList[i].Data) + "', '" + EscapaValor(objList[i].Nome_socio) + "', '" + EscapaValor(objList[i].Nome_dependente) + "', '" + EscapaValor(objList[i].Nome_medico) + "', " + contador.ToString() + ")");
            }
            clsAcessoDados.executar(sql.ToString());
        }

        //responsável por calcular as consultas feitas pelos clientes e gerar um titulo a ser pago com a Unimed
        private static void GeraTitulosUnimed(DateTime dataVencimento, decimal valorConsulta, int contador)
        {
            // For each client, the innermost query picks the titular (cod_cli_pai when it is set
            // and nonzero, otherwise the client itself), the monthly fee, the count of this
            // batch's consultations and their dd/mm dates. The middle query sums these per
            // titular, so tot = fees + consultations * valorConsulta. For example, fees of 100 and
            // 50 with 3 consultations at 20 give 210. A titulo with cod_cc 2 is inserted only when
            // tot is above zero.
            clsAcessoDados.executar("INSERT INTO titulo (cod_cli, cod_cc, dt_emissao_t, dt_vencimento_t, vlr_bruto_t, vlr_alterado_t, tipo_documento_t, descricao_t) " +
                                    "SELECT t.titular, 2, DATE(NOW()), '" + FormataBD.Data(dataVencimento) + "', t.tot, t.tot, 'Unimed', CONCAT('PLANO DE SAUDE UNIMED. ', t.cons, ' CONSULTAS ', IFNULL(t.datas, '')) FROM " +
                                    "(SELECT tt.titular, SUM(tt.men) as mens, SUM(tt.cons) as cons, SUM(tt.men) + SUM(tt.cons) * " + FormataBD.Decimal(valorConsulta) + " as tot, GROUP_CONCAT(tt.datas SEPARATOR ' ') as datas FROM " +
                                    "( " +
                                    "SELECT IF (IFNULL(c.cod_cli_pai, 0) = 0, c.cod_cli, c.cod_cli_pai) as titular, c.cod_cli as cod, c.cod_cli_pai as pai, IFNULL(c.valor_mensalidade, 0) as men, COUNT(u.id) as cons, GROUP_CONCAT(DATE_FORMAT(u.data, '%d/%m') SEPARATOR ' ') as datas FROM cliente c LEFT JOIN consultas_unimed u ON c.numero_carteira = u.numero_carteira AND u.contador = " + contador.ToString() + " GROUP BY c.cod_cli " +
                                    ") as tt GROUP BY tt.titular) AS t WHERE t.tot > 0");
        }

        public static int getContador()
        {
            // The contador of the row with the highest id counts as the latest batch; an empty
            // table returns 0.
            DataTable dt = clsAcessoDados.executar("SELECT contador FROM consultas_unimed ORDER BY id DESC LIMIT 1");
            if (dt.Rows.Count == 0)
                return 0;
            return Convert.ToInt32(dt.Rows[0][0].ToString());
        }

        public static DataTable getConsultas(int cod_cli, int contador)
        {
            // Covers the client itself and every client whose cod_cli_pai points to it.
            return clsAcessoDados.executar("SELECT contador as 'Contador', DATE(data) as 'Data Consulta', nome_dependente as 'Nome Dependente', nome_medico as 'Nome Medico' FROM consultas_unimed WHERE numero_carteira IN " +
                                           "(SELECT numero_carteira FROM cliente WHERE cod_cli = " + cod_cli.ToString() + " OR cod_cli_pai = " + cod_cli.ToString() + ") AND contador = " + contador.ToString() + " ORDER BY 2, 3");
        }

        public static DataTable getConsultasSemClientes()
        {
            // The right join keeps every consultation, and those with no client holding the same
            // card number have a null cod_cli.
            return clsAcessoDados.executar("SELECT u.* FROM cliente c RIGHT JOIN consultas_unimed u ON c.numero_carteira = u.numero_carteira WHERE c.cod_cli IS NULL");
        }
    }
}
