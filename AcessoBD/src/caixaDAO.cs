/*
 * Data access for the point-of-sale cash side: opening, closing and checking register sessions,
 * recording sales movements with their payment rows, Pix charges, the SAT fiscal queue and
 * records, and the closing reports. Almost every method builds SQL text and passes it to
 * clsAcessoDados (executar, TransactionExecute or executaStoredProcedure), then turns the
 * DataTable into domain objects through their static retorna* factories. Reading one movement goes
 * through the shared selectMovimento prefix and getMovimento(DataRow), which then runs more
 * queries for client, items, fiscal documents, payments and titles. Movement writes go through
 * stored procedures that signal success by setting the output msg to "ok"; any other text is
 * thrown as an Exception. Report methods take a caixas string that is pasted after IN, so it must
 * be a parenthesized list of opening numbers.
 */
using System;
using System.Data;
using BLL;
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MercadoPago;

namespace AcessoBD {
    /// <summary>
    /// Most members are static helpers; only the constructor and the Select override use the
    /// inherited clsNegocios instance, which lists register sessions from the caixas table.
    /// </summary>
    public class caixaDAO : clsNegocios {
        /// <summary>
        /// Passes the table name caixas and two empty strings to the base, so the base Select
        /// builds its query against caixas.
        /// </summary>
        public caixaDAO() : base("caixas", string.Empty, string.Empty) {
        }

        /// <summary>
        /// Overwrites the inherited colunas on every call, so any columns set earlier are replaced.
        /// The caller's cond is placed after the join with the alias c, so it must be empty or
        /// start with a clause that can follow a FROM/JOIN, such as "where ...". Results are
        /// ordered by the first column descending, newest opening first. A null num_cx is shown as
        /// Android, and stt_cx 0 and 1 get their own labels while every other value shows as
        /// Conferido.
        /// </summary>
        public override DataTable Select(string cond, string colunas_add, string limit) {
            colunas = @"c.num_abt_cx as 'Numero Abertura', cli.nome_cli as Funcionario, IFNULL(c.num_cx, 'Android') as Caixa, DATE_FORMAT(c.dt_ini_cx, '%d/%c/%y %H:%i') as Abertura, DATE_FORMAT(c.dt_fim_cx, '%d/%c/%y %H:%i') as Fechamento, if(c.stt_cx = 0, 'Aberto', if(c.stt_cx = 1, 'Não Conf.', 'Conferido')) as Situacao";
            cond = " c left join cliente cli on c.cod_func = cli.cod_cli " + cond + " order by 1 desc";
            return base.Select(cond, colunas_add, limit);
        }

        /// <summary>
        /// Only escapes the text; callers still wrap the result in single quotes inside the SQL
        /// they build.
        /// </summary>
        private static string sqlTexto(object valor) {
            return MySqlHelper.EscapeString(Convert.ToString(valor));
        }

        #region Pix
        /// <summary>
        /// Both deletes run in one transaction, so the Pix row and its comanda_moeda payment go
        /// away together. When mm.Id is zero or less the second entry of the list is null rather
        /// than a statement.
        /// </summary>
        public static void PixDeleta(movimento_moeda mm) {
            var sqls = new List<string> {
                $"delete from movimento_pix where id = {mm.Pix.id}",
                mm.Id > 0 ? $"delete from comanda_moeda where id = {mm.Id}" : null
            };
            clsAcessoDados.TransactionExecute(sqls);
        }

        /// <summary>
        /// Updates only status and the stored JSON text of an existing Pix row, found by pix.id,
        /// which PixSalva filled in.
        /// </summary>
        public static void PixStatus(Pix pix) {
            clsAcessoDados.executar($"update movimento_pix set status = '{sqlTexto(pix.status)}', jsonStatus = '{sqlTexto(pix.jsonStatus)}' where id = {pix.id}");
        }

        /// <summary>
        /// The insert is positional, so the order of values must match the movimento_pix column
        /// order; the first null lets the database assign the id.
        /// </summary>
        public static void PixSalva(Pix pix) {
            clsAcessoDados.executar($"insert into movimento_pix values(null, {pix.objMoeda.Cod_moeda}, {pix.num_seq_ped}, {pix.pedido_id}, '{sqlTexto(pix.qr_data)}', '{sqlTexto(pix.status)}', {FormataBD.Decimal(pix.valor)}, null)");
            // Reads the new id right after the insert so that later PixStatus and PixDeleta calls
            // can address this row.
            pix.id = clsAcessoDados.LastId();
        }

        /// <summary>
        /// Joins moeda so that each row also carries its currency columns, which the Pix(DataRow)
        /// constructor reads. Returns an empty list when the order has no Pix charges.
        /// </summary>
        public static List<Pix> PixList(int nsp) {
            return clsAcessoDados.executar($"select p.*, m.* from movimento_pix p inner join moeda m on p.cod_moeda = m.cod_moeda where num_seq_ped = {nsp}").AsEnumerable().Select(r => new Pix(r)).ToList();
        }
        #endregion

        /// <summary>
        /// True when at least one movement already references this order number, whatever its type.
        /// </summary>
        public static bool verificaDuplicidade(int nsp) {
            return clsAcessoDados.executar("select cod_mov from movimento where num_seq_ped = " + nsp.ToString()).Rows.Count > 0;
        }

        /// <summary>
        /// Returns the client's titles that have neither a write-off date nor a payment date, plus
        /// every title of that client whose documento_t equals the client's smallest documento_t,
        /// even if that one is paid. Example: titles with documents 7, 9 and 12 where only 12 is
        /// unpaid returns 7 and 12, ordered by due date.
        /// </summary>
        public static List<titulo> titulosNaoPagos(int codigoCliente) {
            string sql = "select * from titulo where cod_cli = " + codigoCliente.ToString() +
                " AND ((dt_baixa_t IS NULL AND dt_pagamento_t IS NULL) OR documento_t = (SELECT MIN(documento_t) FROM titulo WHERE cod_cli = " + codigoCliente.ToString() + ")) order by dt_vencimento_t";
            return tituloDAO.retornaTitulos(clsAcessoDados.executar(sql));
        }

        /// <summary>
        /// Titles whose pagamento_t holds this movement code; getMovimento(DataRow) uses this for
        /// movements of type 12.
        /// </summary>
        public static List<titulo> titulosPagamento(int cod_mov) {
            return tituloDAO.retornaTitulos(clsAcessoDados.executar("select * from titulo where pagamento_t = " + cod_mov.ToString() + " ORDER BY dt_vencimento_t"));
        }

        public static List<moeda> getMoedasAtivas() {
            return moeda.getMoedas(clsAcessoDados.executar("select * from moeda where ativo = 1"));
        }

        /// <summary>
        /// The type codes listed here and in getMovimentosSemPedido do not overlap.
        /// </summary>
        public static List<tipo_movimento> getMovimentosComPedido() {
            return tipo_movimento.retornaItens(clsAcessoDados.executar("select * from tipo_movimento where cod_tipo_mov in (2, 4, 5, 9, 10, 13, 15)"));
        }

        public static List<tipo_movimento> getMovimentosSemPedido() {
            return tipo_movimento.retornaItens(clsAcessoDados.executar("select * from tipo_movimento where cod_tipo_mov in (3, 6, 7, 8, 11, 12)"));
        }

        public static List<conta_classificacao> getClassificacaoContas() {
            return conta_classificacao.retornaContaClassificacoes(clsAcessoDados.executar("select * from conta_classificacao"));
        }

        /// <summary>
        /// Returns at most five movements of types 2, 3, 6 and 13 for the client, newest first.
        /// cod_mov 0 starts from the newest; any other value returns only movements below it, so
        /// passing the smallest code of one page gives the next older page. Example: a page with
        /// codes 120 to 116, then 116 is passed, returns up to five codes below 116.
        /// </summary>
        public static List<movimento> getHistoricoCliente(int cod_cli, int cod_mov) {
            if (cod_mov == 0) {
                return movimento.retornaMovimentos(clsAcessoDados.executar(selectMovimento + "m.cod_cli = " + cod_cli.ToString() + " and m.cod_tipo_mov in (2, 3, 6, 13) order by m.cod_mov desc limit 5"));
            } else {
                return movimento.retornaMovimentos(clsAcessoDados.executar(selectMovimento + "m.cod_cli = " + cod_cli.ToString() + " and m.cod_mov < " + cod_mov.ToString() + " and m.cod_tipo_mov in (2, 3, 6, 13) order by m.cod_mov desc limit 5"));
            }
        }

        /// <summary>
        /// The condition is appended right after "where" in selectMovimento. Each row goes through
        /// getMovimento(DataRow), which runs several further queries per row, so this is costly for
        /// large results.
        /// </summary>
        public static List<movimento> getMovimentos(string condicao) {
            var dt = clsAcessoDados.executar(selectMovimento + condicao);
            var resp = new List<movimento>();
            foreach (DataRow row in dt.Rows) resp.Add(getMovimento(row));
            return resp;
        }

        /// <summary>
        /// Cancelled movements are kept by filtering in memory after every movement matching the
        /// condition has been loaded. Items and payments are then loaded in two batch queries for
        /// the whole list instead of per movement; client, fiscal documents and Pix are not loaded
        /// on this path.
        /// </summary>
        public static List<movimento> getMovCompletoCancelado(string condicao) {
            var movimentos = movimento.retornaMovimentos(clsAcessoDados.executar(selectMovimento + condicao)).Where(m => m.ObjPedido.Cancelado).OrderBy(m => m.Cod_mov).ToList();
            // Skipped when nothing matched, so no IN list is built from an empty set.
            if (movimentos.Count > 0) {
                getMovimentosItens(movimentos);
                getMovimentosPagamentos(movimentos);
            }

            return movimentos;
        }

        /// <summary>
        /// Same batch loading as getMovCompletoCancelado, without the cancellation filter; results
        /// are ordered by Cod_mov ascending.
        /// </summary>
        public static List<movimento> getMovsCompleto(string condicao) {
            var movimentos = movimento.retornaMovimentos(clsAcessoDados.executar(selectMovimento + condicao)).OrderBy(m => m.Cod_mov).ToList();
            if (movimentos.Count > 0) {
                getMovimentosItens(movimentos);
                getMovimentosPagamentos(movimentos);
            }

            return movimentos;
        }

        /// <summary>
        /// One query fetches the non-deleted items (deleta_it = 0) of all the orders, with the
        /// vendor's code and name from a left join on cod_func. The items are then spread over the
        /// movements by matching Num_seq_ped, so each order gets only its own items and an order
        /// with none gets an empty list.
        /// </summary>
        private static void getMovimentosItens(List<movimento> movimentos) {
            string nsps = util.getIDs(movimentos.Select(m => m.ObjPedido.Num_seq_ped.ToString()).ToList());
            var itens = item.retornaItens(clsAcessoDados.executar("select i.*, f.cod_cli as 'vendedor_cod', f.nome_cli as 'vendedor_nome' from itens i left join cliente f on f.cod_cli = i.cod_func where i.num_seq_ped IN " + nsps + " and i.deleta_it = 0"));
            foreach (var m in movimentos) {
                m.ObjPedido.ObjItens = itens.Where(i => i.Num_seq_ped == m.ObjPedido.Num_seq_ped).ToList();
            }
        }

        /// <summary>
        /// One query fetches the payment rows of all movements through util.getIDsICodigo. Each
        /// movement then receives the payments whose Id equals its Cod_mov, so the grouping depends
        /// on how retornaMoedas fills Id for these rows.
        /// </summary>
        private static void getMovimentosPagamentos(List<movimento> movimentos) {
            string ids = util.getIDsICodigo(movimentos);
            var movMoedasAll = movimento_moeda.retornaMoedas(clsAcessoDados.executar("select m.*, mm.* from moeda m inner join movimento_moeda mm on m.cod_moeda = mm.cod_moeda where mm.cod_mov IN " + ids));
            foreach (var m in movimentos) {
                m.ObjListMovimentoMoeda = movMoedasAll.Where(mm => mm.Id == m.Cod_mov).ToList();
            }
        }

        /// <summary>
        /// Starts from pedido_integrador with left joins, so a row is returned even before any
        /// movement or caixa exists for the order. When a comanda is linked, its client, identifier
        /// and number of people replace the order's values. The sat and nfce columns hold the first
        /// fiscal record id or NULL, and getMovimento(DataRow) reads both. Returns null when there
        /// is no integrator row for nsp.
        /// </summary>
        public static movimento getMovimentoPedidoIntegrador(int nsp) {
            DataTable dt = clsAcessoDados.executar("select IF(cmd.cod_cmd IS NULL, m.cod_cli, cmd.cod_cli) AS cod_cli, IF(cmd.cod_cmd IS NULL, identificador_ped, identificador_cmd) AS identificador_ped, IF(cmd.cod_cmd IS NULL, numero_pessoas_ped, numero_pessoas_cmd) AS numero_pessoas_ped, pi.*, m.*, p.*, c.*, f.*, (SELECT id FROM sat_cfe WHERE num_seq_ped = " + nsp.ToString() + " LIMIT 1) as sat , (SELECT id FROM nfce WHERE num_seq_ped = " + nsp.ToString() + " LIMIT 1) as nfce from pedido_integrador pi left join comanda cmd on pi.num_seq_ped = cmd.num_seq_ped left join pedido p on pi.num_seq_ped = p.num_seq_ped left join movimento m on pi.num_seq_ped = m.num_seq_ped left join caixas c on m.num_abt_cx = c.num_abt_cx left join cliente f on c.cod_func = f.cod_cli where pi.num_seq_ped = " + nsp.ToString());
            if (dt.Rows.Count > 0)
                return getMovimento(dt.Rows[0]);
            return null;
        }

        /// <summary>
        /// tipo selects the lookup: 0 newest movement, 1 by order number, 2 by movement code, 3
        /// newest movement dated on or before a DateTime, 4 through an nfce id, 5 through the
        /// newest integrator row with that referenceCliente, 6 through the newest sitef row with
        /// that nsu_host. Only 0 to 6 are handled; any other value leaves dt null, so dt.Rows then
        /// throws.
        /// </summary>
        public static movimento getMovimento(int tipo, object valor) {
            DataTable dt = null;
            switch (tipo) {
                case 0:
                    dt = clsAcessoDados.executar(selectMovimento + "m.cod_mov = (select max(cod_mov) from movimento)");
                    break;
                case 1:
                    dt = clsAcessoDados.executar(selectMovimento + "p.num_seq_ped = " + valor.ToString());
                    break;
                case 2:
                    dt = clsAcessoDados.executar(selectMovimento + "m.cod_mov = " + valor.ToString());
                    break;
                case 3:
                    // valor must be a DateTime here because of the cast; only the date part of
                    // dt_hr_rec is compared, so every movement of that day counts.
                    dt = clsAcessoDados.executar(selectMovimento + "m.cod_mov = (select max(cod_mov) from movimento where DATE(dt_hr_rec) <= '" + FormataBD.Data((DateTime)valor) + "')");
                    break;
                case 4:
                    dt = clsAcessoDados.executar(selectMovimento + "p.num_seq_ped = (select num_seq_ped from nfce where id = " + valor.ToString() + ")");
                    break;
                case 5:
                    dt = clsAcessoDados.executar(selectMovimento + "p.num_seq_ped = (select num_seq_ped from pedido_integrador where referenciaCliente = '" + sqlTexto(valor.ToString()) + "' order by id desc limit 1)");
                    break;
                case 6:
                    dt = clsAcessoDados.executar(selectMovimento + "p.num_seq_ped = (select num_seq_ped from sitef where nsu_host = '" + sqlTexto(valor.ToString()) + "' order by id desc limit 1)");
                    break;
            }
            // Returns only the first row; the lookups by order number can match more than one
            // movement.
            if (dt.Rows.Count > 0)
                return getMovimento(dt.Rows[0]);
            return null;
        }

        /// <summary>
        /// Moves to the neighbouring movement code: voltar true takes the largest code below
        /// cod_mov, false takes the smallest code above it. Example: with codes 10, 12 and 15, from
        /// 12 back gives 10 and forward gives 15; forward from 15 the subquery yields NULL, nothing
        /// matches and null is returned.
        /// </summary>
        public static movimento getMovimento(int cod_mov, bool voltar) {
            DataTable dt;
            if (voltar) {
                dt = clsAcessoDados.executar(selectMovimento + "m.cod_mov = (select max(cod_mov) from movimento where cod_mov < " + cod_mov.ToString() + ")");
            } else {
                dt = clsAcessoDados.executar(selectMovimento + "m.cod_mov = (select min(cod_mov) from movimento where cod_mov > " + cod_mov.ToString() + ")");
            }
            if (dt.Rows.Count > 0)
                return getMovimento(dt.Rows[0]);

            return null;
        }

        /// <summary>
        /// Builds a fully loaded movement from one row, which must include the sat and nfce columns
        /// supplied by selectMovimento and getMovimentoPedidoIntegrador. Each step below runs its
        /// own query.
        /// </summary>
        public static movimento getMovimento(DataRow row) {
            movimento objMov = movimento.retornaMovimento(row);
            // The client is loaded only for a positive Cod_cli; its addresses are loaded only when
            // the order's Endereco is above 1.
            if (objMov.Cod_cli > 0) {
                objMov.ObjCliente = pdvDAO.retornaCliente(objMov.Cod_cli);
                if (objMov.ObjPedido.Endereco > 1)
                    clienteDAO.CarregaEnderecos(objMov.ObjCliente, objMov.ObjPedido.Endereco, false);
            }
            if (objMov != null) {
                if (objMov.ObjPedido.Num_seq_ped > 0) {
                    objMov.ObjPedido.ObjItens = getHistoricoItens(objMov.ObjPedido.Num_seq_ped);
                    // A NULL sat or nfce id becomes an empty string through DBNull.ToString, so
                    // the fiscal records are queried only when one exists.
                    if (row["sat"].ToString() != string.Empty) getCFe(objMov.ObjPedido);
                    if (row["nfce"].ToString() != string.Empty) getNFCe(objMov.ObjPedido);
                    objMov.ObjPedido.PedidosIntegrador = pedidoIntegradorDAO.retornaPedidos(objMov.ObjPedido.Num_seq_ped);
                }
                objMov.ObjListMovimentoMoeda = getHistoricoMoedas(objMov.Cod_mov);
                // Pix charges are looked up only when the movement has payment rows; setPixList is
                // called before setPixStatus.
                if (objMov.ObjListMovimentoMoeda.Count > 0) {
                    var byPix = PixList(objMov.ObjPedido.Num_seq_ped);
                    objMov.setPixList(byPix);
                    objMov.setPixStatus();
                }
                // For type 10 the titles are assigned to ObjCliente, so such a movement needs a
                // positive Cod_cli, or ObjCliente is not loaded here. Type 12 loads the titles
                // that this movement paid.
                if (objMov.Cod_tipo_mov == 10) {
                    objMov.ObjCliente.ObjTitulos = tituloDAO.titulosDocumento(titulo.tipoDocumento.itens, objMov.ObjPedido.Num_seq_ped.ToString());
                } else if (objMov.Cod_tipo_mov == 12) {
                    objMov.ObjTitulosPagos = titulosPagamento(objMov.Cod_mov);
                }
            }

            return objMov;
        }

        /// <summary>
        /// Always replaces ListNFCe with a new list, with one entry per nfce row of the order; it
        /// is empty when there are none.
        /// </summary>
        private static void getNFCe(pedido objPedido) {
            objPedido.ListNFCe = new List<nfe>();
            foreach (DataRow dr in clsAcessoDados.executar("select * from nfce where num_seq_ped = " + objPedido.Num_seq_ped.ToString()).Rows)
                objPedido.ListNFCe.Add(nfe.retornaNFCe(dr));
        }

        /// <summary>
        /// With one sat_cfe row it becomes ObjCFe. With two, the first becomes ObjCFe and the
        /// second ObjCFeCancelamento. With zero or more than two rows, both properties are left as
        /// they were.
        /// </summary>
        private static void getCFe(pedido objPedido) {
            var dt = clsAcessoDados.executar("select * from sat_cfe where num_seq_ped = " + objPedido.Num_seq_ped.ToString());
            switch (dt.Rows.Count) {
                case 1:
                    objPedido.ObjCFe = sat_cfe.retornaSAT_CFe(dt.Rows[0]);
                    break;
                case 2:
                    objPedido.ObjCFe = sat_cfe.retornaSAT_CFe(dt.Rows[0]);
                    objPedido.ObjCFeCancelamento = sat_cfe.retornaSAT_CFe(dt.Rows[1]);
                    break;
            }
        }

        /// <summary>
        /// Single-order form of the getMovimentosItens query; deleted items are excluded and vendor
        /// code and name come from cod_func.
        /// </summary>
        public static List<item> getHistoricoItens(int num_seq_ped) {
            return item.retornaItens(clsAcessoDados.executar("select i.*, f.cod_cli as 'vendedor_cod', f.nome_cli as 'vendedor_nome' from itens i left join cliente f on f.cod_cli = i.cod_func where i.num_seq_ped = " + num_seq_ped.ToString() + " and i.deleta_it = 0"));
        }

        /// <summary>
        /// Payment rows of one movement joined with their currency, so each movimento_moeda has its
        /// moeda filled.
        /// </summary>
        public static List<movimento_moeda> getHistoricoMoedas(int cod_mov) {
            return movimento_moeda.retornaMoedas(clsAcessoDados.executar("select m.*, mm.* from moeda m inner join movimento_moeda mm on m.cod_moeda = mm.cod_moeda where mm.cod_mov = " + cod_mov.ToString()));
        }

        /// <summary>
        /// Reads payment rows from comanda_moeda by comanda code instead of movimento_moeda, in the
        /// same row shape, so retornaMoedas can build them.
        /// </summary>
        public static List<movimento_moeda> getComandaPagamentos(comanda comanda) {
            return movimento_moeda.retornaMoedas(clsAcessoDados.executar("select m.*, pm.* from moeda m inner join comanda_moeda pm on m.cod_moeda = pm.cod_moeda where pm.cod_cmd = " + comanda.Cod_cmd.ToString()));
        }

        /// <summary>
        /// Rows never saved have Id 0 and are ignored; gravaMovimentoMoeda sets Id after inserting.
        /// </summary>
        public static void deletaMoeda(movimento_moeda mm) {
            if (mm.Id > 0)
                clsAcessoDados.executar("delete from comanda_moeda where id = " + mm.Id.ToString());
        }

        /// <summary>
        /// Replaces all comanda_moeda rows of the comanda with the movement's payments, excluding
        /// change (troco) entries, in one multi-statement command. The DELETE and INSERT header is
        /// written only when the first non-change payment is met, so an empty list, or one with
        /// only change, runs nothing and leaves the existing rows.
        /// </summary>
        public static void gravaMoedasApp(movimento objMov, caixa objCaixa) {
            StringBuilder sbInsert = new StringBuilder();
            foreach (var mm in objMov.ObjListMovimentoMoeda) {
                if (!mm.isTroco()) {
                    // Example with two payments: "DELETE FROM comanda_moeda WHERE cod_cmd =
                    // 5;INSERT ... VALUES (5,...),(5,...)," with the last comma removed below.
                    if (sbInsert.Length == 0) {
                        sbInsert.Append("DELETE FROM comanda_moeda WHERE cod_cmd = ");
                        sbInsert.Append(objMov.ObjPedido.Cmd_ped);
                        sbInsert.Append(";");
                        sbInsert.Append("INSERT INTO comanda_moeda (cod_cmd, cod_moeda, valor, cod_func, pago_em, num_abt_cx) VALUES ");
                    }
                    sbInsert.Append("(");
                    sbInsert.Append(objMov.ObjPedido.Cmd_ped);
                    sbInsert.Append(",");
                    sbInsert.Append(mm.ObjMoeda.Cod_moeda);
                    sbInsert.Append(",");
                    sbInsert.Append(FormataBD.Decimal(mm.Valor));
                    sbInsert.Append(",");
                    // Every row is credited to the caixa's employee and opening number and stamped
                    // with the current local time.
                    sbInsert.Append(objCaixa.ObjFunc.Cod_cli);
                    sbInsert.Append(",'");
                    sbInsert.Append(FormataBD.DataHora(DateTime.Now));
                    sbInsert.Append("',");
                    sbInsert.Append(objCaixa.Num_abt_cx);
                    sbInsert.Append("),");
                }
            }
            if (sbInsert.Length > 0) {
                // Drops the trailing comma left after the last values tuple.
                sbInsert.Length--;
                clsAcessoDados.executar(sbInsert.ToString());
            }
        }

        /// <summary>
        /// Inserts a single payment row for the comanda without checking for change entries or
        /// duplicates, then stores the new id in mm.Id so deletaMoeda can remove it later.
        /// </summary>
        public static void gravaMovimentoMoeda(movimento objMov, movimento_moeda mm, cliente objFunc, int num_abt_cx) {
            StringBuilder sbInsert = new StringBuilder();
            sbInsert.Append("INSERT INTO comanda_moeda (cod_cmd, cod_moeda, valor, cod_func, pago_em, num_abt_cx) VALUES (");
            sbInsert.Append(objMov.ObjPedido.Cmd_ped);
            sbInsert.Append(",");
            sbInsert.Append(mm.ObjMoeda.Cod_moeda);
            sbInsert.Append(",");
            sbInsert.Append(FormataBD.Decimal(mm.Valor));
            sbInsert.Append(",");
            sbInsert.Append(objFunc.Cod_cli);
            sbInsert.Append(",'");
            sbInsert.Append(FormataBD.DataHora(DateTime.Now));
            sbInsert.Append("',");
            sbInsert.Append(num_abt_cx);
            sbInsert.Append(")");
            clsAcessoDados.executar(sbInsert.ToString());
            mm.Id = clsAcessoDados.LastId();
        }

        /// <summary>
        /// Asks sp_movimento_contador for the order's sequence number and stores it in
        /// Contador_ped; gravaMovimento passes that value in and out of sp_movimento as ?sequencia.
        /// </summary>
        public static void contadorMovimento(pedido objPedido) {

            var pc = new Procedure("sp_movimento_contador");
            pc.AddIn("?pedido", objPedido.Num_seq_ped);
            pc.AddOut("?sequencia", MySqlDbType.Int32);

            clsAcessoDados.executaStoredProcedure(pc.cmd);
            objPedido.Contador_ped = Convert.ToInt32(pc.Get("?sequencia"));
        }

        public static movimento gravaOrcamentoPDV(comanda objComanda, int numeroMaquina) {
            // The orçamento is recorded as movement type 14, described as "PDV " plus the machine
            // number, with the order's Total_alt_ped as its value.
            movimento objMov = new movimento(0, string.Empty) { Cod_tipo_mov = 14, ObjPedido = objComanda.ObjPedido, ObjCliente = objComanda.ObjCliente, Caixa_desc = "PDV " + numeroMaquina.ToString(), Valor_movimento = objComanda.ObjPedido.Total_alt_ped };
            // Not a cancellation; gravaMovimento fills Cod_mov, Dt_hr_rec and Contador_ped on the
            // returned object or throws with the procedure's message.
            gravaMovimento(objMov, false);
            return objMov;
        }

        /// <summary>
        /// Writes a movement with its payments through sp_movimento in one call. Opening number 0,
        /// order number 0 and a missing or non-positive client are sent as null rather than 0. On
        /// success the generated movement code, date and sequence are copied back into objMovimento
        /// and its order.
        /// </summary>
        public static void gravaMovimento(movimento objMovimento, bool cancelamento) {
            int ultimo_movimento = 0;
            string num_abt_cx = objMovimento.Num_abt_cx.ToString();
            string num_seq_ped = null;
            string cod_cli = null;

            if (objMovimento.Num_abt_cx == 0) {
                num_abt_cx = null;
            }

            if (objMovimento.ObjPedido.Num_seq_ped > 0)
                num_seq_ped = objMovimento.ObjPedido.Num_seq_ped.ToString();

            if (objMovimento.ObjCliente != null && objMovimento.ObjCliente.Cod_cli > 0) {
                cod_cli = objMovimento.ObjCliente.Cod_cli.ToString();
                // The client's last movement code is sent only when a client is present; otherwise
                // 0 goes to the procedure.
                ultimo_movimento = objMovimento.ObjCliente.Codigo_ultimo_movimento;
            }

            // Takes the largest Id among items with negative quantity, or 0 when there are none.
            // Example: item 5 with quantity -1, item 8 with -2 and item 9 with 3 gives 8.
            int id_item_devolucao = 0;
            foreach (var i in objMovimento.ObjPedido.getItensAll()) {
                if (i.getQtd() < 0 && i.Id > id_item_devolucao) {
                    id_item_devolucao = i.Id;
                }
            }

            // Builds one text of comma-separated tuples "(null,idMov,currency,value)", where idMov
            // is written as that word, and skips payments whose currency code is not positive.
            // Change entries are always stored negative; other values are multiplied by
            // objMovimento.Sinal. Example: a payment of 50 with Sinal -1 gives -50, and change of
            // 5 gives -5 whatever the sign.
            var sb_movMoeda = new StringBuilder();
            for (var i = 0; i < objMovimento.ObjListMovimentoMoeda.Count; i++) {
                if (objMovimento.ObjListMovimentoMoeda[i].ObjMoeda.Cod_moeda > 0) {
                    if (sb_movMoeda.Length > 0) sb_movMoeda.Append(',');
                    sb_movMoeda.Append("(null,idMov,");
                    sb_movMoeda.Append(objMovimento.ObjListMovimentoMoeda[i].ObjMoeda.Cod_moeda);
                    sb_movMoeda.Append(',');
                    sb_movMoeda.Append(FormataBD.Decimal(objMovimento.ObjListMovimentoMoeda[i].Valor * (objMovimento.ObjListMovimentoMoeda[i].isTroco() ? -1 : objMovimento.Sinal)));
                    sb_movMoeda.Append(')');
                }
            }

            var procedure = new Procedure("sp_movimento");
            procedure.AddIn("?cancelamento", cancelamento);
            procedure.AddIn("?num_abt_caixa", num_abt_cx);
            procedure.AddIn("?cod_tp_mov", objMovimento.Cod_tipo_mov);
            procedure.AddIn("?num_seq_ped", num_seq_ped);
            procedure.AddIn("?cod_cli", cod_cli);
            procedure.AddIn("?vlr_mov", objMovimento.Valor_movimento);
            procedure.AddIn("?valor1", objMovimento.Valor1);

            procedure.AddIn("?comanda", objMovimento.ObjPedido.Cmd_ped);
            procedure.AddIn("?cpfCnpj", objMovimento.ObjPedido.Cpf_cnpj);
            procedure.AddIn("?tipo_alt", objMovimento.ObjPedido.Tipo_alt_ped);
            procedure.AddIn("?total_desconto", objMovimento.ObjPedido.Valor_alt_ped);
            procedure.AddIn("?porcentagem_desconto", objMovimento.ObjPedido.getPorcentagemAlteracaoTotal());
            procedure.AddIn("?pagou_servico", objMovimento.ObjPedido.Servico_ped);
            procedure.AddIn("?porcentagem_servico", pedido.ServicoPorcentagem);
            procedure.AddIn("?valor_servico", objMovimento.ObjPedido.getServico());

            procedure.AddIn("?ultimo_movimento_cliente", ultimo_movimento);

            procedure.AddIn("?descricao", objMovimento.Desc_mov);
            procedure.AddIn("?cod_class_conta", objMovimento.Conta_classificacao);
            procedure.AddIn("?id_item_devolucao", id_item_devolucao);

            procedure.AddIn("?mov_moeda", sb_movMoeda.ToString());

            // Seeded with the counter obtained by contadorMovimento and read back after the call,
            // so the order keeps the value the procedure settled on.
            procedure.AddInOut("?sequencia", objMovimento.ObjPedido.Contador_ped);
            procedure.AddOut("?mov", MySqlDbType.Int32);
            procedure.AddOut("?dataMov", MySqlDbType.DateTime);
            procedure.AddOut("?msg", MySqlDbType.String);
            clsAcessoDados.executaStoredProcedure(procedure.cmd);

            // Any message other than exactly "ok" is thrown as the exception text, and then none
            // of the output values are copied into the objects.
            var msg = procedure.Get("?msg").ToString();
            if (msg != "ok")
                throw new Exception(msg);
            objMovimento.Cod_mov = Convert.ToInt32(procedure.Get("?mov"));
            objMovimento.Dt_hr_rec = Convert.ToDateTime(procedure.Get("?dataMov"));
            objMovimento.ObjPedido.Contador_ped = Convert.ToInt32(procedure.Get("?sequencia"));
        }

        /// <summary>
        /// Cancels through sp_movimento_cancela; the client is sent as null when the movement has
        /// none, and a message other than "ok" is thrown.
        /// </summary>
        public static void cancelaMovimento(int comandaCaixa, int numeroMaquina, movimento objMovimento) {
            var procedure = new Procedure("sp_movimento_cancela");
            procedure.AddIn("?cmd", comandaCaixa);
            procedure.AddIn("?ped", objMovimento.ObjPedido.Num_seq_ped);
            procedure.AddIn("?tipo_mov", objMovimento.Cod_tipo_mov);
            procedure.AddIn("?cli", objMovimento.ObjCliente == null ? null : objMovimento.ObjCliente.Cod_cli.ToString());
            procedure.AddIn("?maquina", numeroMaquina);
            procedure.AddOut("?msg", MySqlDbType.String);
            clsAcessoDados.executaStoredProcedure(procedure.cmd);
            var msg = procedure.Get("?msg").ToString();
            if (msg != "ok")
                throw new Exception(msg);
        }

        /// <summary>
        /// Cancels the integrator order for this movement; it needs both the order number and the
        /// saved movement code.
        /// </summary>
        public static void cancelaMovimentoIntegrador(movimento objMovimento) {
            var procedure = new Procedure("sp_pedido_integrador_cancela");
            procedure.AddIn("?ped", objMovimento.ObjPedido.Num_seq_ped);
            procedure.AddIn("?mov", objMovimento.Cod_mov);
            procedure.AddOut("?msg", MySqlDbType.String);
            clsAcessoDados.executaStoredProcedure(procedure.cmd);
            var msg = procedure.Get("?msg").ToString();
            if (msg != "ok")
                throw new Exception(msg);
        }

        /// <summary>
        /// Copies the movement's order through sp_movimento_duplica for the given comanda and
        /// machine. vendedor must not be null because its Cod_cli is read directly.
        /// </summary>
        public static void duplicaMovimento(int cmd, int numeroMaquina, movimento objMovimento, cliente vendedor) {
            var procedure = new Procedure("sp_movimento_duplica");
            procedure.AddIn("?cmd", cmd);
            procedure.AddIn("?ped", objMovimento.ObjPedido.Num_seq_ped);
            procedure.AddIn("?tipo_mov", objMovimento.Cod_tipo_mov);
            procedure.AddIn("?vendedor", vendedor.Cod_cli);
            procedure.AddIn("?cli", objMovimento.ObjCliente == null ? null : objMovimento.ObjCliente.Cod_cli.ToString());
            procedure.AddIn("?maquina", numeroMaquina);
            procedure.AddOut("?msg", MySqlDbType.String);

            clsAcessoDados.executaStoredProcedure(procedure.cmd);
            var msg = procedure.Get("?msg").ToString();
            if (msg != "ok")
                throw new Exception(msg);
        }

        /// <summary>
        /// Queues a SAT emission: order number, escaped CPF/CNPJ, the cancellation flag as 0 or 1,
        /// movement type and the payment text from getPagamentoFilaSAT.
        /// </summary>
        public static void gravaFilaSAT(movimento objMovimento, bool cancelamento) {
            clsAcessoDados.executar("insert into sat_fila values (null, " + objMovimento.ObjPedido.Num_seq_ped.ToString() + ", '" + sqlTexto(objMovimento.ObjPedido.Cpf_cnpj) + "', " + Convert.ToInt16(cancelamento).ToString() + ", " + objMovimento.Cod_tipo_mov.ToString() + ", '" + sqlTexto(objMovimento.getPagamentoFilaSAT()) + "')");
        }

        /// <summary>
        /// In one transaction it removes the order from the SAT queue, saves a non-empty CPF/CNPJ
        /// on the order and records the issued CFe. When ObjCFe.Consulta is true no sat_cfe row is
        /// inserted, and only the queue and CPF steps run.
        /// </summary>
        public static void gravaEmissaoSAT(movimento objMov) {
            var lstSQL = new List<string>();
            lstSQL.Add("delete from sat_fila where num_seq_ped = " + objMov.ObjPedido.Num_seq_ped.ToString());

            if (!string.IsNullOrEmpty(objMov.ObjPedido.Cpf_cnpj))
                lstSQL.Add("update pedido set cpf_cnpj = '" + sqlTexto(objMov.ObjPedido.Cpf_cnpj) + "' where num_seq_ped = " + objMov.ObjPedido.Num_seq_ped.ToString());

            // The third value is 0 here and 1 in gravaEmissaoSATCancelamento; verificaSATEmitido
            // filters on the cancelamento column.
            if (!objMov.ObjPedido.ObjCFe.Consulta)
                lstSQL.Add("insert into sat_cfe values (null, " + objMov.ObjPedido.Num_seq_ped.ToString() + ", 0, " + objMov.ObjPedido.ObjCFe.Sessao.ToString() + ", " + objMov.ObjPedido.ObjCFe.Sat_numero.ToString() + ", " + objMov.ObjPedido.ObjCFe.Cfe_numero.ToString() + ", '" + sqlTexto(objMov.ObjPedido.ObjCFe.Qr_code) + "', '" + FormataBD.DataHora(objMov.ObjPedido.ObjCFe.Data_emissao) + "', 0)");

            clsAcessoDados.TransactionExecute(lstSQL);
        }

        /// <summary>
        /// One batch clears the order's SAT queue and then looks for a sat_cfe row with the given
        /// cancellation flag. The queue is cleared whether or not a record is found, and the row
        /// count comes from the select, the only statement that returns rows.
        /// </summary>
        public static bool verificaSATEmitido(movimento objMov, bool cancelamento) {
            return clsAcessoDados.executar("delete from sat_fila where num_seq_ped = " + objMov.ObjPedido.Num_seq_ped.ToString() + ";" + "select id from sat_cfe where num_seq_ped = " + objMov.ObjPedido.Num_seq_ped.ToString() + " and cancelamento = " + Convert.ToInt16(cancelamento).ToString() + ";").Rows.Count > 0;
        }

        /// <summary>
        /// Needs both ObjCFe and ObjCFeCancelamento. In one transaction it clears the queue,
        /// records the cancellation CFe unless it came from a Consulta, and sets cancelado = 1 on
        /// every sat_cfe row with the original CFe number.
        /// </summary>
        public static void gravaEmissaoSATCancelamento(movimento objMov) {
            var lstSQL = new List<string>();
            lstSQL.Add("delete from sat_fila where num_seq_ped = " + objMov.ObjPedido.Num_seq_ped.ToString());
            if (!objMov.ObjPedido.ObjCFeCancelamento.Consulta)
                lstSQL.Add("insert into sat_cfe values (null, " + objMov.ObjPedido.Num_seq_ped.ToString() + ", 1, " + objMov.ObjPedido.ObjCFeCancelamento.Sessao.ToString() + ", " + objMov.ObjPedido.ObjCFeCancelamento.Sat_numero.ToString() + ", " + objMov.ObjPedido.ObjCFeCancelamento.Cfe_numero.ToString() + ", '" + sqlTexto(objMov.ObjPedido.ObjCFeCancelamento.Qr_code) + "', '" + FormataBD.DataHora(objMov.ObjPedido.ObjCFeCancelamento.Data_emissao) + "', 0)");
            lstSQL.Add("update sat_cfe set cancelado = 1 where cfe_numero = " + objMov.ObjPedido.ObjCFe.Cfe_numero.ToString());
            clsAcessoDados.TransactionExecute(lstSQL);
        }

        /// <summary>
        /// Only removes the order's queue rows; nothing about the failure is stored here.
        /// </summary>
        public static void gravaErroFilaSAT(movimento objMov) {
            clsAcessoDados.executar("delete from sat_fila where num_seq_ped = " + objMov.ObjPedido.Num_seq_ped.ToString());
        }

        /// <summary>
        /// Copies the order's CPF/CNPJ onto the client object and saves it; ObjCliente must be set.
        /// </summary>
        public static void atualizaCPF(movimento objMov) {
            objMov.ObjCliente.Cpf_cli = objMov.ObjPedido.Cpf_cnpj;
            clsAcessoDados.executar("update cliente set cpf_cli = '" + sqlTexto(objMov.ObjCliente.Cpf_cli) + "' where cod_cli = " + objMov.ObjCliente.Cod_cli.ToString());
        }

        /// <summary>
        /// Rescues an orçamento through sp_orcamento_resgatar, with diasValidade and the machine
        /// number as inputs. ?cmd is in-out, so the returned comanda code is whatever the procedure
        /// leaves there. manterPreco becomes true only when the output is exactly "1", and a
        /// message other than "ok" throws before either output is read.
        /// </summary>
        public static int orcamentoResgatar(int mov, int diasValidade, int numeroMaquina, int cmd, ref bool manterPreco) {
            var procedure = new Procedure("sp_orcamento_resgatar");
            procedure.AddIn("?mov", mov);
            procedure.AddIn("?diasValidade", diasValidade);
            procedure.AddIn("?maquina", numeroMaquina);
            procedure.AddInOut("?cmd", cmd);
            procedure.AddOut("?manterPreco", MySqlDbType.Int32);
            procedure.AddOut("?msg", MySqlDbType.String);
            clsAcessoDados.executaStoredProcedure(procedure.cmd);
            var msg = procedure.Get("?msg").ToString();
            if (msg != "ok")
                throw new Exception(msg);

            manterPreco = procedure.Get("?manterPreco").ToString() == "1";
            return Convert.ToInt32(procedure.Get("?cmd"));
        }

        /// <summary>
        /// Deletes every counter row, after which getContador returns 0.
        /// </summary>
        public static void zerarContador() {
            clsAcessoDados.executar("delete from movimento_contador");
        }

        /// <summary>
        /// The highest counter value, or 0 when the table is empty.
        /// </summary>
        public static int getContador() {
            return Convert.ToInt32(clsAcessoDados.executar("select IFNULL(max(contador), 0) from movimento_contador").Rows[0][0]);
        }

        /// <summary>
        /// Replaces a saved movement's payments with new ones. Non-positive amounts are dropped
        /// first, current totals count change as negative, and the difference becomes the new
        /// change. Example: current payments 120 with change 20 total 100; new payments 60 and 50
        /// make 110, giving change 10, which is inserted as currency 1 with -10. New payments
        /// totalling 90 throw.
        /// </summary>
        public static void mudaFormasPagamento(movimento objMov, List<movimento_moeda> novosPagamentos) {

            novosPagamentos = novosPagamentos.Where(p => p.Valor > 0).ToList();

            var totalAtual = objMov.ObjListMovimentoMoeda.Sum(p => p.isTroco() ? -p.Valor : p.Valor);
            var valorNovo = novosPagamentos.Sum(p => p.Valor);
            var troco = valorNovo - totalAtual;
            if (troco < 0) throw new Exception("Total da conta não foi pago.\r\nAdicione mais formas de pagamento!");

            // getCaixa throws when the opening number has no row; only a session still at status 0
            // may be changed, and this is checked before anything is written.
            var caixa = getCaixa(objMov.Num_abt_cx);
            if (caixa.Stt_cx != 0) throw new Exception("O caixa que recebeu essa venda já foi fechado.\r\nNão é possível alterar as formas de pagamento!");

            try {
                // Deleting the old rows and inserting the new ones run in one transaction. For
                // type 1 the movement's valor1 is also set to the new total, and failures are
                // rethrown with the original exception kept as inner.
                var sqls = new List<string> { "delete from movimento_moeda where cod_mov = " + objMov.Cod_mov.ToString() };
                if (objMov.Cod_tipo_mov == 1) sqls.Add("update movimento set valor1 = " + FormataBD.Decimal(valorNovo) + " where cod_mov = " + objMov.Cod_mov.ToString());

                var moedasNovas = novosPagamentos.Select(mm => new Tuple<int, decimal>(mm.ObjMoeda.Cod_moeda, mm.Valor)).ToList();
                if (troco > 0) {
                    moedasNovas.Add(new Tuple<int, decimal>(1, -troco));
                }
                sqls.AddRange(moedasNovas.Select(mm => "insert into movimento_moeda values (null, " + objMov.Cod_mov.ToString() + ", " + mm.Item1.ToString() + ", " + FormataBD.Decimal(mm.Item2) + " )"));
                clsAcessoDados.TransactionExecute(sqls);
            } catch (Exception ex) {
                throw new Exception("Ocorreu um erro inesperado durante a alteração das formas de pagamento.", ex);
            }
        }

        /// <summary>
        /// Looks up by opening number without filtering on status. The inner join means a session
        /// whose employee is missing from cliente returns null.
        /// </summary>
        public static caixa getCaixaAbertoAbt(int num_abt_cx) {
            DataTable dt = clsAcessoDados.executar("select c.*, cli.* from caixas c inner join cliente cli on c.cod_func = cli.cod_cli where c.num_abt_cx = " + num_abt_cx.ToString());
            if (dt.Rows.Count > 0)
                return caixa.retornaCaixa(dt.Rows[0]);
            return null;
        }

        /// <summary>
        /// Returns the open session (stt_cx = 0) of a register number, or null when that register
        /// has none open.
        /// </summary>
        public static caixa getCaixaAbertoPorNumero(int num) {
            DataTable dt = clsAcessoDados.executar("select c.*, cli.* from caixas c inner join cliente cli on c.cod_func = cli.cod_cli where c.num_cx = " + num.ToString() + " and c.stt_cx = 0");
            if (dt.Rows.Count > 0)
                return caixa.retornaCaixa(dt.Rows[0]);

            return null;
        }

        /// <summary>
        /// Unlike the lookups above it does not return null: with no matching row, Rows[0] throws.
        /// The left join keeps sessions whose employee is missing.
        /// </summary>
        public static caixa getCaixa(int num_abt_cx) {
            return caixa.retornaCaixa(clsAcessoDados.executar("select c.*, cli.* from caixas c left join cliente cli on c.cod_func = cli.cod_cli where num_abt_cx = " + num_abt_cx.ToString()).Rows[0]);
        }

        public static void setAbrir(int num_cx, int func, decimal vlr_ini) {
            // Positional insert; with MySQL's default settings the leading 0 lets the database
            // assign the opening number, and the start time is the server's NOW().
            clsAcessoDados.executar("insert into caixas values(0," + func.ToString() + "," + num_cx.ToString() + ", 0," + util.FormtaBD(vlr_ini) + ", NOW(), NULL, 0, NULL, NULL, 0)");
        }

        /// <summary>
        /// l holds (currency code, counted value) pairs and must not be empty, or the last
        /// statement ends in "values " with nothing after it. All three statements run in one
        /// transaction.
        /// </summary>
        public static void setFecha(int num_abt_cx, decimal troco, List<Tuple<int, decimal>> l) {
            string valores = string.Empty;
            for (int i = 0; i < l.Count; i++) {
                valores += "(NULL, " + num_abt_cx.ToString() + ", " + l[i].Item1.ToString() + ", " + util.FormtaBD(l[i].Item2) + " ),";
            }
            valores = valores.TrimEnd(new char[] { ',' });
            // The update must come first: the contabilizado insert reads vlr_proximo_cx back from
            // caixas and so sees the new troco. Per currency it sums the session's payments of the
            // listed types, and the opening and next floats are added under currency 1. Example:
            // opening 100, next float 50 and currency-1 payments of 300 store 450 for currency 1.
            // "group by 3" groups on the third selected column, cod_moeda.
            clsAcessoDados.TransactionExecute(new string[] {
                "update caixas set stt_cx = 1, dt_fim_cx = now(), vlr_proximo_cx = " + FormataBD.Decimal(troco) + " where num_abt_cx = " + num_abt_cx.ToString(),
                "insert into caixas_contabilizado (select null, " + num_abt_cx.ToString() + ", cod_moeda, sum(valor) from " +
                        "((select mm.cod_moeda, sum(mm.valor) as valor from movimento mov inner join movimento_moeda mm ON mov.cod_mov = mm.cod_mov where mov.num_abt_cx = " + num_abt_cx.ToString() + " and (mov.cod_tipo_mov in (1, 2, 3, 6, 7, 8, 9, 10, 11, 12, 13)) group by 1) union all " +
                        "(select 1, vlr_ini_cx     from caixas where num_abt_cx = " + num_abt_cx.ToString() + ") union all " +
                        "(select 1, vlr_proximo_cx from caixas where num_abt_cx = " + num_abt_cx.ToString() + ") ) as ta group by 3)",
                "insert into caixas_informado values " + valores
            });
        }

        /// <summary>
        /// Same per-currency payment totals that setFecha stores, computed live for an open
        /// session.
        /// </summary>
        public static DataTable getTotaisMoedas(int num_abt_cx) {
            return clsAcessoDados.executar("select mm.cod_moeda, sum(mm.valor) as valor from movimento mov inner join movimento_moeda mm ON mov.cod_mov = mm.cod_mov where mov.num_abt_cx = " + num_abt_cx.ToString() + " and (mov.cod_tipo_mov in (1, 2, 3, 6, 7, 8, 9, 10, 11, 12, 13)) group by 1");
        }

        /// <summary>
        /// Marks the session as checked (status 2) with its note and replaces its informed values
        /// in one transaction; ObjValoresInformados must not be empty.
        /// </summary>
        public static void setConferencia(caixa objCaixa) {
            clsAcessoDados.TransactionExecute(new string[] {
              "update caixas set stt_cx = 2, obs_cx = '" + sqlTexto(objCaixa.Obs_cx) + "' where num_abt_cx = " + objCaixa.Num_abt_cx,
              "delete from caixas_informado where num_abt_cx = " + objCaixa.Num_abt_cx,
              "insert into caixas_informado values " + getInsertCXInfo(objCaixa.Num_abt_cx, objCaixa.ObjValoresInformados)
            });
        }

        /// <summary>
        /// Builds "(NULL, n, currency, value )" tuples for caixas_informado and trims the trailing
        /// comma; num_abt_cx is pasted in as text.
        /// </summary>
        private static string getInsertCXInfo(string num_abt_cx, List<caixaInfo> objValores) {
            string valores = string.Empty;
            foreach (caixaInfo cxinfo in objValores)
                valores += "(NULL, " + num_abt_cx + ", " + cxinfo.ObjMoeda.Cod_moeda.ToString() + ", " + util.FormtaBD(cxinfo.ValorInformado) + " ),";
            return valores.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Merges several sessions into one caixa: the caixas text is echoed as its num_abt_cx,
        /// floats are summed, the earliest start and latest end are taken, and status is fixed at
        /// 1. Columns outside the aggregates are taken from the grouped rows. Rows[0] throws if the
        /// query returns no row.
        /// </summary>
        public static caixa getCaixas(string caixas) {
            caixa resp = caixa.retornaCaixa(clsAcessoDados.executar("select '" + caixas + "' as num_abt_cx, cod_func, cli.*, num_cx, 1 as stt_cx, sum(vlr_ini_cx) as vlr_ini_cx, MIN(dt_ini_cx) as dt_ini_cx, MAX(dt_fim_cx) as dt_fim_cx, sum(vlr_proximo_cx) as vlr_proximo_cx, obs_cx, nuvemIdCaixa, nuvemFechado from caixas c left join cliente cli on c.cod_func = cli.cod_cli where num_abt_cx in " + caixas).Rows[0]);
            resp.ObjValoresInformados = caixaDiferenca(caixas);
            return resp;
        }

        /// <summary>
        /// For every active currency it sums the informed and system values over all listed
        /// sessions, using 0 where a currency has no rows; "informado" and "sistema" are the
        /// columns caixaInfo reads.
        /// </summary>
        public static List<caixaInfo> caixaDiferenca(string caixas) {
            return caixaInfo.retornaCaixaInfos(clsAcessoDados.executar("SELECT m.*, IFNULL(ci.informado, 0) AS informado, IFNULL(cc.contabilizado, 0) AS sistema FROM moeda m LEFT JOIN (SELECT cod_moeda, SUM(valor_contabilizado) AS contabilizado FROM caixas_contabilizado WHERE num_abt_cx IN " + caixas + "GROUP BY cod_moeda) AS cc ON m.cod_moeda = cc.cod_moeda LEFT JOIN (SELECT cod_moeda, SUM(valor_informado) AS informado FROM caixas_informado WHERE num_abt_cx IN " + caixas + "GROUP BY cod_moeda) AS ci ON m.cod_moeda = ci.cod_moeda WHERE m.ativo = 1"));
        }

        /// <summary>
        /// The first query counts movements of types 1, 2 and 10 and sums their non-deleted item
        /// totals, one row per type description in alphabetical order. The loop totals every row,
        /// then subtracts every row after the first that has quantity or value as a negative
        /// "Produtos ..." line. Example: rows (3, 30), (2, 20) and (0, 0) give "Total Produtos" 5
        /// and 50 plus "Produtos" -2 and -20; the zero row is skipped.
        /// </summary>
        public static DataTable relatResultado(string caixas) {
            var dt = clsAcessoDados.executar("select tm.desc_tipo_mov, COUNT(DISTINCT(mov.cod_mov)), ifnull(sum(i.total_final_it), 0) from tipo_movimento tm LEFT JOIN movimento mov ON mov.cod_tipo_mov = tm.cod_tipo_mov AND mov.num_abt_cx IN " + caixas + " LEFT JOIN itens i ON i.num_seq_ped = mov.num_seq_ped AND i.deleta_it = 0 where tm.cod_tipo_mov in (1, 2, 10) group by 1 order by 1");
            var totalQtd = 0.0M;
            var totalValor = 0.0M;
            var qtd = 0.0M;
            var valor = 0.0M;
            var sqlAntecipados = string.Empty;
            for (int i = 0; i < dt.Rows.Count; i++) {
                var tp = dt.Rows[i][0].ToString();
                qtd = Convert.ToDecimal(dt.Rows[i][1]);
                valor = Convert.ToDecimal(dt.Rows[i][2]);
                totalQtd += qtd;
                totalValor += valor;
                if (i > 0) {
                    if (qtd > 0 || valor > 0)
                        sqlAntecipados += $"SELECT 'Produtos {tp}', {FormataBD.Decimal(-qtd)}, {FormataBD.Decimal(-valor)}, 1 UNION ALL ";
                }
            }
            // The total line gets ord 0 and the subtracted lines ord 1, so after summing by label
            // they sort ahead of the payment lines, whose ord is their type code.
            sqlAntecipados = $"SELECT '{"Total Produtos"}' as c2, {FormataBD.Decimal(totalQtd)} as c3, {FormataBD.Decimal(totalValor)} as c4, 0 as ord UNION ALL " + sqlAntecipados;
            // Appends payment sums for the listed movement types and a "Vale Fora Gaveta" line for
            // type-6 movements with no session whose time falls between the earliest and latest
            // closing of the listed sessions. That line appears only when at least one exists.
            // Rows are grouped by label WITH ROLLUP, and the null-label row carries the overall
            // result.
            return clsAcessoDados.executar("SELECT * FROM ( select 'RESULTADO' as c1, c2, sum(c3), sum(c4), SUM(ord) as o from (" + sqlAntecipados + "(select tm.desc_tipo_mov, COUNT(DISTINCT(mov.cod_mov)), sum(mm.valor), mov.cod_tipo_mov from movimento mov inner join tipo_movimento tm ON mov.cod_tipo_mov = tm.cod_tipo_mov inner join movimento_moeda mm ON mov.cod_mov = mm.cod_mov where mov.num_abt_cx in " + caixas + " and (mov.cod_tipo_mov in (2, 10, 3, 12, 13)) group by 1) union all (select tm.desc_tipo_mov, COUNT(DISTINCT(mov.cod_mov)), SUM(mm.valor), mov.cod_tipo_mov from movimento mov inner join tipo_movimento tm ON mov.cod_tipo_mov = tm.cod_tipo_mov inner join movimento_moeda mm ON mov.cod_mov = mm.cod_mov where mov.num_abt_cx in " + caixas + " and mov.cod_tipo_mov in(6, 8, 9) group by 1) union all (SELECT * FROM (select 'Vale Fora Gaveta', COUNT(DISTINCT(mov.cod_mov)) AS cVale, SUM(mov.valor_movimento), mov.cod_tipo_mov from movimento mov where mov.num_abt_cx is null and mov.cod_tipo_mov = 6 and mov.dt_hr_rec BETWEEN (select MIN(dt_fim_cx) from caixas where num_abt_cx in " + caixas + ") AND (select MAX(dt_fim_cx) from caixas where num_abt_cx in " + caixas + ")) AS tVale WHERE cVale > 0)) as t1 group by 2 with rollup) AS tord ORDER BY o, c2 desc");
        }

        /// <summary>
        /// Builds the per-currency summary in two temporary tables. DROP TABLE IF EXISTS comes
        /// first because temporary tables last for the whole connection, and a second call on the
        /// same connection would otherwise fail on CREATE. cx2 is a copy of cx1 because MySQL
        /// cannot open one temporary table twice in a single query.
        /// </summary>
        public static DataTable relatCaixaMoedas(string caixas) {
            var query = "DROP TABLE IF EXISTS cx1, cx2;\r\n" +
            "CREATE TEMPORARY TABLE cx1 AS (select * from (select t1, t2, sum(t3) as t3, sum(t4) as t4, sum(t5) as t5, t0 from ((select moe.cod_moeda as t0, moe.desc_moeda as t1, tm.desc_tipo_mov as t2, SUM(IF(mov.cod_tipo_mov IN (1, 3, 12, 14) AND mm.cod_moeda = 1 AND mm.valor < 0, 0, 1)) as t3, sum(mm.valor) as t4, if(sum(mm.valor) >= 0, 1, 2) as t5 from movimento mov inner join movimento_moeda mm ON mov.cod_mov = mm.cod_mov inner join moeda moe ON mm.cod_moeda = moe.cod_moeda inner join tipo_movimento tm ON tm.cod_tipo_mov = mov.cod_tipo_mov where mov.num_abt_cx in " + caixas + " and (mov.cod_tipo_mov in (1, 2, 3, 6, 7, 8, 9, 10, 11, 12, 13)) group by 1, 3) union all (select 1, 'Dinheiro', 'Troco Inic. CX', count(num_abt_cx), sum(vlr_ini_cx)    , 1 from caixas where num_abt_cx in " + caixas + ") union all (select 1, 'Dinheiro', 'Troco Prox. CX', count(num_abt_cx), sum(vlr_proximo_cx), 2 from caixas where num_abt_cx in " + caixas + ") ) as ta group by 1, 2 ) as tb);\r\n" +
            "CREATE TEMPORARY TABLE cx2 LIKE cx1;\r\n" +
            "INSERT INTO cx2 SELECT * FROM cx1;\r\n" +
            "select * from ((select * from ( select t1, t2, sum(t3) as t3, sum(t4) as t4, sum(t5) as t5, t0 from cx1 group by 1, 2 with rollup) as ta  where t1 is not null or t2 is not null) union all (SELECT * FROM (select 'Total Exceto Dinheiro', null, sum(t3) as t3, sum(t4) as t4, sum(t5) as t5, sum(t0) from cx2 where t0 != 1) AS tempED WHERE t4 > 0)) AS temp order by t0, ifnull(t1, 'zz'), t5, ifnull(t2, 'zz');";
            // In cx1, t3 counts payment rows except negative currency-1 rows of types 1, 3, 12 and
            // 14, t4 sums values and t5 is 1 for non-negative sums and 2 otherwise; the two float
            // rows are added under currency 1. The final select drops the rollup grand total, adds
            // "Total Exceto Dinheiro" over other currencies only when it is positive, and sorts
            // subtotals after their details by replacing nulls with 'zz'.
            return clsAcessoDados.executar(query);
        }

        /// <summary>
        /// Lists detail lines per type: movements with client name, type-3 payment sums per
        /// movement, vouchers outside the drawer, types 7, 8 and 11 with time and description, item
        /// quantities per product and orçamento payments per currency. Grouping by c1 and c5 WITH
        /// ROLLUP adds a subtotal per type. On those rows c5 is null, so c2 is blanked; a c3 of 0
        /// also shows blank, and the grand total is removed by requiring c1.
        /// </summary>
        public static DataTable relatCaixaCompleto(string caixas) {
            return clsAcessoDados.executar("select c1, cast(if(c5 is null, '', c2) as char(100)) as c2, cast(if(c3 = 0, '', c3) as char(10)) as c3, c4 from (select c1, c2, sum(c3) as c3, sum(c4) as c4, c5 from ("
                + "select tm.desc_tipo_mov as c1, c.nome_cli as c2, 0 as c3, mov.valor_movimento as c4, mov.cod_mov as c5 from movimento mov inner join tipo_movimento tm ON mov.cod_tipo_mov = tm.cod_tipo_mov inner join cliente c on c.cod_cli = mov.cod_cli where mov.num_abt_cx in " + caixas + " and (mov.cod_tipo_mov in (2, 6, 10, 12, 13)) union all \r\n" +
                "(select 'Rec. Correntista', c.nome_cli, 0, sum(mm.valor), mov.cod_mov from movimento mov inner join movimento_moeda mm ON mov.cod_mov = mm.cod_mov inner join cliente c on c.cod_cli = mov.cod_cli where mov.num_abt_cx in " + caixas + " and mov.cod_tipo_mov = 3 group by mov.cod_mov) union all \r\n" +
                "select 'Vale fora Gaveta', c.nome_cli, 0, mov.valor_movimento, mov.cod_mov from movimento mov inner join tipo_movimento tm ON mov.cod_tipo_mov = tm.cod_tipo_mov inner join cliente c on c.cod_cli = mov.cod_cli where mov.num_abt_cx is null and mov.cod_tipo_mov = 6 and mov.dt_hr_rec BETWEEN (select MIN(dt_fim_cx) from caixas where num_abt_cx in " + caixas + ") AND (select MAX(dt_fim_cx) from caixas where num_abt_cx in " + caixas + ") union all \r\n" +
                "select tm.desc_tipo_mov, concat(date_format(mov.dt_hr_rec, '%H:%i '), mov.desc_mov), 0, mov.valor_movimento, mov.cod_mov from movimento mov inner join tipo_movimento tm ON mov.cod_tipo_mov = tm.cod_tipo_mov where mov.num_abt_cx in " + caixas + " and (mov.cod_tipo_mov in (7, 8, 11)) union all \r\n" +
                "(select tm.desc_tipo_mov, i.desc_prod, formataDecimal(sum(i.qtd_it)), sum(i.total_alt_it), i.desc_prod from movimento mov inner join tipo_movimento tm ON mov.cod_tipo_mov = tm.cod_tipo_mov inner join itens i on i.num_seq_ped = mov.num_seq_ped where mov.num_abt_cx in " + caixas + " and  i.deleta_it = 0 and (mov.cod_tipo_mov in (4, 5, 9, 15)) group by 1, 2) union all \r\n" +
                "(select 'Orcamento', m.desc_moeda, count(mm.cod_mov_moeda), sum(mm.valor), m.cod_moeda from movimento mov inner join movimento_moeda mm ON mov.cod_mov = mm.cod_mov inner join moeda m on mm.cod_moeda = m.cod_moeda where mov.num_abt_cx in " + caixas + " and mov.cod_tipo_mov = 14 group by 2)"
            + ") as t1 group by 1, 5 with rollup ) as t2 where c1 is not null");
        }

        /// <summary>
        /// Splits the orders of the listed movement types by whether service was paid, counting
        /// orders and summing servico_vlr_ped.
        /// </summary>
        public static DataTable relatCaixaServicoGarcon(string caixas) {
            return clsAcessoDados.executar("SELECT 'Servico do Garçom por Mesas' as t1, if(p.servico_ped = 1, 'Pagou', 'Nao pagou') as t2, count(p.num_seq_ped) as t3, sum(p.servico_vlr_ped) as t4 FROM pedido p inner join movimento m ON m.num_seq_ped = p.num_seq_ped WHERE m.num_abt_cx in " + caixas + " and m.cod_tipo_mov in (1, 2, 9, 10, 13) group by 1, 2");
        }
        /// <summary>
        /// Per employee on the items, it sums item value and service over orders that paid service
        /// and items flagged paga_servico_it. The rollup total has a null cod_func, so its name
        /// comes back null from the left join.
        /// </summary>
        public static DataTable relatCaixaServicoTotalGarcon(string caixas) {
            return clsAcessoDados.executar("\n                SELECT 'Servico por Garçom' AS t1, f.nome_cli AS t2, t3, t4 FROM (\n                    SELECT i.cod_func, SUM(i.total_alt_it) AS t3, SUM(i.valor_servico_it) AS t4\n                    FROM pedido p INNER JOIN movimento m ON m.num_seq_ped = p.num_seq_ped INNER JOIN itens i ON i.num_seq_ped = p.num_seq_ped\n                    WHERE m.num_abt_cx IN " + caixas + " AND m.cod_tipo_mov IN (1 , 2, 9, 10, 13) AND p.servico_ped = 1 AND i.paga_servico_it = 1 AND i.deleta_it = 0 \n                    GROUP BY 1 WITH ROLLUP\n                ) AS t LEFT JOIN cliente f ON f.cod_cli = t.cod_func");
        }

        /// <summary>
        /// Deleted items are picked by deletion time between the earliest opening and latest
        /// closing of the listed sessions, not by session number. They are counted once under the
        /// employee in func_del_it and once under the one in cod_func, each block with its own
        /// rollup total.
        /// </summary>
        public static DataTable relatCaixaDelecao(string caixas) {
            return clsAcessoDados.executar("SELECT * FROM (select t1, t2, CAST(sum(t3) as int) as t3, sum(t4) as t4 FROM (SELECT 'Deletado por' as t1, cli.nome_cli as t2, count(i.id) as t3, sum(i.total_alt_it) as t4 from itens i inner join cliente cli on i.func_del_it = cli.cod_cli where i.deleta_it = 1 and i.dt_hr_del_it between (select MIN(dt_ini_cx) from caixas where num_abt_cx in " + caixas + ") and (select MAX(dt_fim_cx) from caixas where num_abt_cx in " + caixas + ") group by 2) as ta group by 2 with rollup) as tb union all " +
                "SELECT * FROM (select t1, t2, CAST(sum(t3) as int) as t3, sum(t4) as t4 FROM (SELECT 'Marcado  por' as t1, cli.nome_cli as t2, count(i.id) as t3, sum(i.total_alt_it) as t4 from itens i inner join cliente cli on i.cod_func    = cli.cod_cli where i.deleta_it = 1 and i.dt_hr_del_it between (select MIN(dt_ini_cx) from caixas where num_abt_cx in " + caixas + ") and (select MAX(dt_fim_cx) from caixas where num_abt_cx in " + caixas + ") group by 2) as ta group by 2 with rollup) as tb");
        }

        /// <summary>
        /// Channel per order: delivery_ped above 0 or not, then integrador 1 and 0 each get a fixed
        /// label. Any other value, including NULL when no pedido_integrador row exists, falls to
        /// 'Loja'. The count is of distinct orders, and t4 sums their payment rows.
        /// </summary>
        public static DataTable relatCaixaPedidosPorCanal(string caixas) {
            return clsAcessoDados.executar("select if(p.delivery_ped > 0, 'Delivery', 'Balcao') as t1, if(pi.integrador = 1, 'iFood', if(pi.integrador = 0, 'Cardapio Digital', 'Loja')) as t2, count(distinct(m.num_seq_ped)) as t3, sum(mm.valor) as t4 from movimento m left join pedido_integrador pi ON m.num_seq_ped = pi.num_seq_ped inner join pedido p ON m.num_seq_ped = p.num_seq_ped inner join movimento_moeda mm ON m.cod_mov = mm.cod_mov where m.num_abt_cx in " + caixas + " and m.cod_tipo_mov in (1, 2, 10) group by 1, 2 with rollup");
        }

        /// <summary>
        /// Sums non-deleted items with a non-zero gross total per movement type and product, with
        /// rollup subtotals per type and overall.
        /// </summary>
        public static DataTable relatCaixaProdutos(string caixas) {
            return clsAcessoDados.executar("select t.c1, cast(t.c2 as char(100)), formataDecimal(sum(t.c3)), sum(t.c4) from (select concat(' Produtos ', tm.desc_tipo_mov) as c1, i.desc_prod as c2, sum(i.qtd_it) as c3, sum(i.total_final_it) as c4 from itens i inner join movimento mov ON i.num_seq_ped = mov.num_seq_ped inner join tipo_movimento tm ON mov.cod_tipo_mov = tm.cod_tipo_mov where mov.num_abt_cx in " + caixas + " and i.deleta_it = 0 and i.total_bruto_it != 0 and mov.cod_tipo_mov in (1, 2, 10) group by 1, 2 ) as t group by 1, 2 with rollup");
        }

        /// <summary>
        /// Same item totals grouped by the employee on each item and then by product, with rollup
        /// subtotals.
        /// </summary>
        public static DataTable relatCaixaProdutosXFuncionarios(string caixas) {
            return clsAcessoDados.executar("select c.nome_cli, i.desc_prod, formataDecimal(sum(i.qtd_it)), sum(i.total_final_it) as t from itens i inner join cliente c on i.cod_func = c.cod_cli inner join movimento mov ON i.num_seq_ped = mov.num_seq_ped where mov.num_abt_cx in " + caixas + " and i.deleta_it = 0 and mov.cod_tipo_mov in (1 , 2, 10) group by 1, 2 with rollup");
        }

        /// <summary>
        /// The highest cod_mov recorded in movimento_nuvem, or 0 when none has been recorded.
        /// </summary>
        public static int getUltimoMovEnviadoNuvem() {
            var dt = clsAcessoDados.executar("select * from movimento_nuvem order by cod_mov desc limit 1");
            if (dt.Rows.Count == 0) return 0;
            return Convert.ToInt32(dt.Rows[0]["cod_mov"]);
        }

        /// <summary>
        /// Returns the first column of the movimento_nuvem row for this movement, or 0 when it has
        /// none.
        /// </summary>
        public static int movimentoNuvem(int cod_mov) {
            var dt = clsAcessoDados.executar("select * from movimento_nuvem where cod_mov = " + cod_mov.ToString());
            if (dt.Rows.Count == 0) return 0;
            return Convert.ToInt32(dt.Rows[0][0]);
        }

        /// <summary>
        /// Shared prefix ending in "where ", so callers append only the condition. It supplies the
        /// sat and nfce columns that getMovimento(DataRow) requires, and the left joins keep
        /// movements without session, employee, integrator row or order.
        /// </summary>
        private static string selectMovimento = "select m.*, p.*, c.*, f.*, pi.* , (SELECT id FROM sat_cfe WHERE num_seq_ped = m.num_seq_ped LIMIT 1) as sat , (SELECT id FROM nfce WHERE num_seq_ped = m.num_seq_ped LIMIT 1) as nfce from movimento m left join caixas c on m.num_abt_cx = c.num_abt_cx left join cliente f on c.cod_func = f.cod_cli left join pedido_integrador pi on m.num_seq_ped = pi.num_seq_ped left join pedido p on m.num_seq_ped = p.num_seq_ped where ";
    }
}
