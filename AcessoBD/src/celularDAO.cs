/*
 * Stores order commands and builds JSON payloads for the user, payment methods, staff, groups,
 * printers, tabs and a tab's statement. It also runs item deletion, item transfer, statement
 * printing and cash-register opening. Most reads pass a query result straight to
 * DataTableToJSON.Convert, while the statement uses the index-based ExtratoToJSON. Deletion and
 * transfer call stored procedures and turn any output message other than ok into an exception.
 * Text inputs pass through escapa before being placed in quoted SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text;
using MySql.Data.MySqlClient;
using RenviTia;
using System.Globalization;
using BLL;

namespace AcessoBD
{
    public static class celularDAO
    {
        public static void SalvaComando(ComandoVendeItens comando)
        {
            // A positive Id means the command is already stored, so only its three status columns
            // are updated. Otherwise a new row is inserted with those flags at 0, and the
            // generated id is written back to comando.Id, so a later call on the same object
            // becomes an update.
            if (comando.Id > 0)
            {
                MySqlCommand command = new MySqlCommand() { CommandText = "update pedido_renvitia set banco = ?Banco, catraca = ?Catraca, producao = ?Producao where id = ?Id" };
                command.Parameters.AddWithValue("?Banco", comando.Banco);
                command.Parameters.AddWithValue("?Catraca", comando.Catraca);
                command.Parameters.AddWithValue("?Producao", comando.Producao);
                command.Parameters.AddWithValue("?Id", comando.Id);
                clsAcessoDados.executaStoredProcedure(command);
            }
            else
            {
                MySqlCommand command = new MySqlCommand() { CommandText = "insert into pedido_renvitia values (null, ?Uuid, ?Json, ?Data, 0, 0, 0)" };
                command.Parameters.AddWithValue("?Uuid", comando.Pedido.uuid);
                command.Parameters.AddWithValue("?Json", comando.Json);
                command.Parameters.AddWithValue("?Data", DateTime.Now);
                clsAcessoDados.executaStoredProcedure(command);
                comando.Id = command.LastInsertedId;
            }
        }

        public static List<ComandoVendeItens> CarregaUltimosComandos()
        {
            // Loads commands from the last 60 minutes of local time, newest first.
            return ComandoVendeItens.retornaComandos(clsAcessoDados.executar("select * from pedido_renvitia where data > '" + FormataBD.DataHora(DateTime.Now.AddMinutes(-60)) + "' order by data desc"));
        }

        /// <summary>
        /// Fixed en-US culture, so the discount string is parsed with a dot as the decimal
        /// separator: "2.50" gives 2.50 on any machine locale.
        /// </summary>
        static CultureInfo culture = new CultureInfo("en-US");

        public static string jsonUsuario()
        {
            // Always reads the cliente with cod_cli = 1. It passes false to Convert, as
            // caixaStatus does, while the list payloads pass true.
            return DataTableToJSON.Convert(clsAcessoDados.executar("SELECT nome_cli AS nome, cpf_cli AS cnpj, ftel(tel_cli) AS telefone, foto_cli as foto FROM cliente WHERE cod_cli = 1"), "usuario", false);
        }

        public static string jsonMoedas()
        {
            return DataTableToJSON.Convert(clsAcessoDados.executar("SELECT cod_moeda, desc_moeda, cod_sat, sitef_funcao FROM moeda WHERE ativo = 1"), "moedas", true);
        }

        public static string jsonFuncionarios()
        {
            // Lists only active staff with both a non-empty user name and a non-empty password,
            // ordered by cod_cli.
            return DataTableToJSON.Convert(clsAcessoDados.executar("SELECT cod_cli, nome_cli, usuario_cli, senha_cli, privilegio_cli FROM cliente WHERE ativo_cli = 1 AND funcionario = 1 AND usuario_cli IS NOT NULL AND usuario_cli != '' AND senha_cli IS NOT NULL AND senha_cli != '' ORDER BY 1"), "funcionarios", true);
        }

        public static string jsonGrupos()
        {
            // The first union branch lists groups flagged android, each with its active products
            // whose grade_raiz_prod is 0 or null, and its category-1 subgroups whose path ends in
            // /id/. The second branch builds one pseudo-group with id 0 named after the day from
            // GrupoTouch.getDoDia. It holds active products flagged in the weekday column p.dia_
            // plus utilDAO.getDiaSemana().
            string dia = GrupoTouch.getDoDia();
            DataTable table = clsAcessoDados.executar("SELECT g.id, g.nome, g.categoria, (SELECT GROUP_CONCAT(id SEPARATOR '|') FROM grupo WHERE path LIKE CONCAT('%/', g.id, '/') AND categoria = 1) AS subgrupos," +
                "GROUP_CONCAT(p.cod_prod SEPARATOR '|') AS produtos, g.remove_prod, g.grupos_add AS grupos, g.cor, g.ordem, g.path, g.android " +
                "FROM grupo g LEFT JOIN produto p ON g.id = p.id_grupo AND p.stt_prod = 1 AND (p.grade_raiz_prod = 0 OR p.grade_raiz_prod IS NULL) WHERE g.android = 1 GROUP BY g.id " +
                "UNION ALL " +
                "SELECT 0, '" + dia + "', 1, '', GROUP_CONCAT(p.cod_prod SEPARATOR '|'), '', GROUP_CONCAT(DISTINCT(g.grupos_add) SEPARATOR '|'), 0, 0, '', 1 " +
                "FROM produto p inner join grupo g on p.id_grupo = g.id WHERE p.stt_prod = 1 AND p.dia_" + utilDAO.getDiaSemana() + " = 1 ORDER BY 3 desc, 1");
            // The second branch is an aggregate without GROUP BY, so it always yields one row and
            // Rows[0] exists. ORDER BY 3 desc, 1 sorts by categoria, then id, which puts the day
            // row (categoria 1, id 0) ahead of every other categoria-1 row. When the first row
            // carries the day's name and an empty sixth column, it is dropped.
            if (table.Rows[0][1].ToString() == dia && table.Rows[0][5].ToString() == string.Empty)
                table.Rows.RemoveAt(0);

            return DataTableToJSON.Convert(table, "grupos", true);
        }

        public static string jsonImpressoras()
        {
            // Printer settings are the parametros rows with cod_param 3, ordered by numero.
            return DataTableToJSON.Convert(clsAcessoDados.executar("SELECT numero, desc_param FROM parametros WHERE cod_param = 3 ORDER BY numero"), "impressorasConfig", true);
        }

        public static string jsonComandas(int comandaDelivery)
        {
            // stt is 2 once the order's conferencia_mesa_ped is set, otherwise 1 for a tab with an
            // order and 0 for one without. ult is the latest item time, or null without an order.
            // A nonzero comandaDelivery keeps only tabs numbered below it.
            return DataTableToJSON.Convert(clsAcessoDados.executar("select c.cod_cmd as cod, IF(IFNULL(p.conferencia_mesa_ped, 0) = 0, IF(c.num_seq_ped IS NULL, 0, 1), 2) as stt, c.identificador_cmd as ide, c.bloqueada as bloq, c.prepaga as pre, " +
                "cli.nome_cli as nome, cli.tel_cli as tel, IF(c.num_seq_ped IS NULL, NULL, (SELECT MAX(i.dt_hr_it) FROM itens i WHERE i.num_seq_ped = c.num_seq_ped)) AS ult " +
                "FROM comanda c left join pedido p on c.num_seq_ped = p.num_seq_ped left join cliente cli on c.cod_cli = cli.cod_cli WHERE c.cod_cmd > 0 " + (comandaDelivery == 0 ? "" : " AND c.cod_cmd < " + comandaDelivery.ToString())), "comandas", true);
        }

        public static string jsonExtrato(string comanda, bool salvaPagamento)
        {
            // ExtratoToJSON reads these columns by position, so the select order must not change.
            // Deleted and zero-total items are excluded. An add-on with vinculado_add_it set sorts
            // under its parent's id, so it lands next to the parent. Payments are queried only
            // when salvaPagamento is true; otherwise null yields an empty pagamentos array.
            return ExtratoToJSON(
                clsAcessoDados.executar("SELECT cod_prod as cod, desc_prod as 'desc', valor_venda_it AS preco, impressora_it AS imp, paga_servico_it AS serv, 0 AS 'add', qtd_it as quantidade, lugar_mesa as cadeira, total_final_it - total_bruto_it AS desconto, p.num_seq_ped as pedido, IFNULL(c.numero_pessoas_cmd, 0) as pessoas, p.cpf_cnpj as cpf, i.id as id, i.dt_hr_it as data " +
                    "FROM itens i INNER JOIN pedido p ON i.num_seq_ped = p.num_seq_ped INNER JOIN comanda c ON c.num_seq_ped = p.num_seq_ped WHERE c.cod_cmd = '" + escapa(comanda) + "' AND i.deleta_it = 0 AND i.total_final_it > 0 ORDER BY IF(IFNULL(i.vinculado_add_it, 0) = 0, i.id, i.vinculado_add_it)"),
                salvaPagamento ? clsAcessoDados.executar("SELECT m.cod_moeda, desc_moeda, valor FROM comanda_moeda c INNER JOIN moeda m ON c.cod_moeda = m.cod_moeda WHERE c.cod_cmd = '" + escapa(comanda) + "'") : null);
        }

        public static List<renvitia_item> pedidoItens(string createTable, string valuesInsert)
        {
            // Runs as one batch: it drops any previous temporary venda_pedido, creates and fills
            // it with the caller's SQL text, then joins products. codigo 0 is mapped to product
            // 9999.
            DataTable table = clsAcessoDados.executar("DROP TEMPORARY TABLE IF EXISTS venda_pedido;" + createTable + ";" + valuesInsert + ";SELECT v.*, p.* FROM venda_pedido v LEFT JOIN produto p on IF(v.codigo = 0, 9999, v.codigo) = p.cod_prod;");
            List<renvitia_item> ret = new List<renvitia_item>();
            foreach (DataRow dr in table.Rows)
            {
                renvitia_item item = renvitia_item.retornaItem(dr);
                ret.Add(item);
            }
            return ret;
        }

        public static void deletaItens(string func, comanda objComanda, List<int> itensIds, int maquina, string motivo)
        {
            // The item ids reach sp_deleta_itens as one string built by util.getIDs, and the
            // procedure reports through ?msg.
            Procedure prc = new Procedure("sp_deleta_itens");
            prc.AddIn("?func", func);
            prc.AddIn("?comanda", objComanda.Cod_cmd);
            prc.AddIn("?prepaga", objComanda.Prepaga);
            prc.AddIn("?itens", util.getIDs(itensIds));
            prc.AddIn("?maquina", maquina);
            prc.AddIn("?motivo", motivo);
            prc.AddOut("?msg", MySqlDbType.String);
            clsAcessoDados.executaStoredProcedure(prc.cmd);
            string msg = prc.Get("?msg").ToString();
            // Any message other than ok throws, carrying the procedure's text.
            if (msg != "ok")
                throw new Exception("Erro ao deletar os itens!\r\n" + msg);
        }

        public static void transferirItens(string cmd1, string cmd2, string itens, int maquina)
        {
            comanda c1 = pdvDAO.retornaComanda(cmd1, false);
            // itens must carry one wrapping character on each side, so "[12,15]" gives "12" and
            // "15". A non-numeric part makes Convert.ToInt32 throw.
            var itensArr = itens.Substring(1, itens.Length - 2).Split(',').ToList();
            List<iItemControler> itensObj = new List<iItemControler>();

            var todosItens = c1.ObjPedido.getItensAll();
            foreach (var idStr in itensArr)
            {
                int id = Convert.ToInt32(idStr);
                iItemControler tempItem = todosItens.FirstOrDefault(i => i.Id == id);
                // An id missing from the source tab's items aborts before the procedure runs, so
                // nothing is transferred.
                if (tempItem == null)
                    throw new Exception(string.Format("Erro ao transferir os itens. ID {0} não existe.", id));
                // Each item is replaced by what getItemRaiz returns. The list is then expanded
                // through getItens and de-duplicated, so two selections under the same root send
                // its ids once.
                tempItem = c1.ObjPedido.getItemRaiz(tempItem);
                itensObj.Add(tempItem);
            }
            itens = util.getIDs(itensObj.SelectMany(i => i.getItens()).Select(i => i.Id).Distinct().ToList());

            Procedure prc = new Procedure("sp_transfere_itens");
            prc.AddIn("?comanda1", cmd1);
            prc.AddIn("?comanda2", cmd2);
            prc.AddIn("?itens", itens);
            prc.AddIn("?maquina", maquina);
            prc.AddOut("?msg", MySqlDbType.String);
            clsAcessoDados.executaStoredProcedure(prc.cmd);
            string msg = prc.Get("?msg").ToString();
            // As with deletion, any ?msg other than ok throws.
            if (msg != "ok")
                throw new Exception("Erro ao transferir os itens!\r\n" + msg);
        }

        public static void imprimirExtrato(string comanda, string pessoas, string cpf)
        {
            // Saves the people count on the tab and the CPF/CNPJ on its order, and sets
            // conferencia_mesa_ped = 1, which makes jsonComandas report stt 2 for that tab.
            clsAcessoDados.executar("update comanda, pedido set comanda.numero_pessoas_cmd = '" + escapa(pessoas) + "', pedido.cpf_cnpj = '" + escapa(cpf) + "', pedido.conferencia_mesa_ped = 1 where comanda.num_seq_ped = pedido.num_seq_ped and comanda.cod_cmd = '" + escapa(comanda) + "'");
        }

        public static void movimento(string abt, string cmd, string servico, string desconto, string pagamento, string fiscal)
        {
            comanda com = pdvDAO.retornaComanda(cmd, false);
            var ped = com.ObjPedido;
            
            movimento mov = new movimento(Convert.ToInt32(abt), String.Empty);
            pedido objPed = com.ObjPedido;
            // servico "1" turns the service charge on; any other value turns it off.
            objPed.Servico_ped = (servico == "1");
            objPed.setAlteracaoTotal("D$", Convert.ToDecimal(desconto, culture));
        }

        public static bool caixaAberturaInvalida(int abertura)
        {
            // Returns true when no register with that abertura number has stt_cx = 0, whether the
            // number is unknown or the register is not at 0.
            return clsAcessoDados.executar("select num_abt_cx from caixas where num_abt_cx = " + abertura + " and stt_cx = 0").Rows.Count == 0;
        }

        public static string caixaStatus(string func)
        {
            // Looks up the employee's register with no num_cx and stt_cx 0; the same condition
            // guards caixaAbrir.
            return DataTableToJSON.Convert(clsAcessoDados.executar("SELECT num_abt_cx as abertura, dt_ini_cx as data, vlr_ini_cx as troco FROM caixas WHERE cod_func = '" + escapa(func) + "' AND num_cx IS NULL AND stt_cx = 0"), "caixa", false);
        }

        public static void caixaAbrir(string func, string troco)
        {
            // INSERT ... SELECT from a one-row derived table guarded by NOT EXISTS, so a call
            // while the employee already has such a register inserts nothing. troco goes through
            // util.ConvertToDecimal before formatting.
            clsAcessoDados.executar("INSERT INTO caixas (num_abt_cx, cod_func, num_cx, stt_cx, vlr_ini_cx, dt_ini_cx, dt_fim_cx, vlr_proximo_cx, obs_cx) SELECT * FROM(SELECT null as a, '" + escapa(func) + "' as b, null as c, 0 as d, " + FormataBD.Decimal(util.ConvertToDecimal(troco)) + " as e, NOW() as f, NULL as g, 0 as h, NULL as i) AS tmp WHERE NOT EXISTS(SELECT num_abt_cx FROM caixas WHERE cod_func = '" + escapa(func) + "' AND num_cx IS NULL AND stt_cx = 0) LIMIT 1");
        }

        private static string escapa(string valor)
        {
            // Null becomes an empty string, so it is stored as '' rather than NULL.
            return valor == null ? string.Empty : MySqlHelper.EscapeString(valor);
        }

        /// <summary>
        /// Builds JSON by column position from jsonExtrato's select. Columns 9 to 11 of the first
        /// row fill pedido, columns 0 to 5 form each produto, and columns 6 to 8 plus 12 to 13 form
        /// the item. The pedido object is never closed here, so pedidoItems and pagamentos become
        /// its members, and the trailing comma after its third cell separates them. The final "]}"
        /// closes pagamentos and pedido, leaving a property fragment without outer braces.
        /// </summary>
        private static string ExtratoToJSON(DataTable table, DataTable pagamentos)
        {
            StringBuilder json = new StringBuilder();
            json.Append("\"pedido\":{");
            if (table.Rows.Count > 0)
            {
                DataTableToJSON.appendCell(table.Rows[0][9], table.Columns[9], json);
                DataTableToJSON.appendCell(table.Rows[0][10], table.Columns[10], json);
                DataTableToJSON.appendCell(table.Rows[0][11], table.Columns[11], json);
            }
            json.Append("\"pedidoItems\":[");
            for (int linha = 0; linha < table.Rows.Count; linha++)
            {
                json.Append("{\"produto\":{");
                DataTableToJSON.appendCell(table.Rows[linha][0], table.Columns[0], json);
                DataTableToJSON.appendCell(table.Rows[linha][1], table.Columns[1], json);
                DataTableToJSON.appendCell(table.Rows[linha][2], table.Columns[2], json);
                DataTableToJSON.appendCell(table.Rows[linha][3], table.Columns[3], json);
                DataTableToJSON.appendCell(table.Rows[linha][4], table.Columns[4], json);
                DataTableToJSON.appendCell(table.Rows[linha][5], table.Columns[5], json);
                // Removes the comma that appendCell leaves after the last cell, before closing the
                // object.
                json.Length--;
                json.Append("},");
                DataTableToJSON.appendCell(table.Rows[linha][6], table.Columns[6], json);
                DataTableToJSON.appendCell(table.Rows[linha][7], table.Columns[7], json);
                DataTableToJSON.appendCell(table.Rows[linha][8], table.Columns[8], json);
                DataTableToJSON.appendCell(table.Rows[linha][12], table.Columns[12], json);
                DataTableToJSON.appendCell(table.Rows[linha][13], table.Columns[13], json);
                json.Length--;
                json.Append("},");
                // After the last item, the comma following its closing brace is removed; with no
                // rows the array stays empty.
                if (linha == table.Rows.Count - 1)
                    json.Length--;
            }
            json.Append("],\"pagamentos\":[");
            if (pagamentos != null)
            {
                for (int linha = 0; linha < pagamentos.Rows.Count; linha++)
                {
                    json.Append("{\"moeda\":{");
                    DataTableToJSON.appendCell(pagamentos.Rows[linha][0], pagamentos.Columns[0], json);
                    DataTableToJSON.appendCell(pagamentos.Rows[linha][1], pagamentos.Columns[1], json);
                    json.Length--;
                    json.Append("},");
                    DataTableToJSON.appendCell(pagamentos.Rows[linha][2], pagamentos.Columns[2], json);
                    json.Length--;
                    json.Append("},");
                    // The same trailing-comma trim as for items, so the last payment is not
                    // followed by a comma.
                    if (linha == pagamentos.Rows.Count - 1)
                        json.Length--;
                }
            }
            json.Append("]}");
            return json.ToString();
        }
    }
}
