/*
 * Reads and writes point-of-sale tickets (comanda), orders, sold items, products, customers and
 * delivery staff by building SQL text, running it through clsAcessoDados and passing the resulting
 * DataTable rows to the BLL factory methods. Item sales go through stored procedures wrapped by
 * Procedure, and their output parameters (item id, timestamp, order number) are copied back onto
 * the caller's item and order objects. vendeItemsRenviTia sells many tickets inside one
 * MySqlTransaction on connStoreProc, while vendeItem sells without a transaction. Quoted strings
 * mostly pass through escapa, while numbers are concatenated as they are.
 */
using System;
using System.Data;
using System.Linq;
using BLL;
using System.Collections.Generic;
using System.Text;
using MySql.Data.MySqlClient;
using System.Data.SqlClient;

namespace AcessoBD
{
    /// <summary>
    /// Every member is static and keeps no state between calls, so each method stands alone and
    /// works through clsAcessoDados.
    /// </summary>
    public class pdvDAO
    {
        #region Recuperar Comanda

        /// <summary>
        /// Converts the number to text so that both overloads share the parse, optional insert and
        /// query in the string version.
        /// </summary>
        public static comanda retornaComanda(int cmd, bool insertIfNotExist)
        {
            return retornaComanda(cmd.ToString(), insertIfNotExist);
        }

        public static comanda retornaComanda(string cmd, bool insertIfNotExist)
        {
            // Parsing first means the ticket number is written into the SQL from a long, so "
            // 0042" becomes 42; text that is not a number throws FormatException before any query
            // runs.
            long codigo = long.Parse(cmd);

            // With insertIfNotExist the INSERT ... WHERE NOT EXISTS runs in the same batch ahead
            // of the SELECT and creates the ticket with stt_cmd 0 only when cod_cmd is absent, so
            // repeated calls insert nothing more. The SELECT yields one row per non-deleted item,
            // with that item's employee aliased as vendedor_cod/vendedor_nome. A ticket with no
            // order or no items still gives one row, because the IS NULL branch accepts the
            // unmatched join.
            return retornaComanda(
                       clsAcessoDados.executar(
                           (insertIfNotExist ? "INSERT INTO comanda (cod_cmd, stt_cmd) SELECT * " +
                      "FROM (SELECT " + codigo + ", 0) AS tmp WHERE NOT EXISTS " +
                      "(SELECT cod_cmd FROM comanda WHERE cod_cmd = " + codigo + ") LIMIT 1;"
                                            : string.Empty) +
                           "SELECT cmd.*, c.*, p.*, i.*, " +
                               "f.cod_cli as 'vendedor_cod', f.nome_cli as 'vendedor_nome' " +
                           "FROM comanda cmd " +
                           "LEFT JOIN pedido  p ON p.num_seq_ped = cmd.num_seq_ped " +
                           "LEFT JOIN cliente c ON c.cod_cli = cmd.cod_cli " +
                           "LEFT JOIN itens   i ON i.num_seq_ped = p.num_seq_ped " +
                           "LEFT JOIN cliente f ON f.cod_cli = i.cod_func " +
                           "WHERE cmd.cod_cmd = " + codigo + " AND (i.deleta_it = 0 OR i.deleta_it IS NULL);"
                           )
                   );
        }

        /// <summary>
        /// Runs the same join as the ticket lookup but keys it on the order sequence number, and
        /// never inserts a ticket.
        /// </summary>
        public static comanda retornaComandaNSP(string num_seq_ped)
        {
            long nsp = long.Parse(num_seq_ped);

            return retornaComanda(
                       clsAcessoDados.executar(
                           "SELECT cmd.*, c.*, p.*, i.*, " +
                               "f.cod_cli as 'vendedor_cod', f.nome_cli as 'vendedor_nome' " +
                           "FROM comanda cmd " +
                           "LEFT JOIN pedido  p ON p.num_seq_ped = cmd.num_seq_ped " +
                           "LEFT JOIN cliente c ON c.cod_cli = cmd.cod_cli " +
                           "LEFT JOIN itens   i ON i.num_seq_ped = p.num_seq_ped " +
                           "LEFT JOIN cliente f ON f.cod_cli = i.cod_func " +
                           "WHERE cmd.num_seq_ped = " + nsp + " AND (i.deleta_it = 0 OR i.deleta_it IS NULL);"
                           )
                   );
        }

        /// <summary>
        /// Shared finisher for both public lookups: comanda.retornaComanda builds the object from
        /// the rows, then a second query attaches the integrator orders.
        /// </summary>
        private static comanda retornaComanda(DataTable table)
        {
            comanda comanda = comanda.retornaComanda(table);

            // The integrator lookup is skipped when no ticket or order object was produced, or
            // when the order number is 0 or negative, for example on a ticket that has just been
            // opened.
            if (comanda != null && comanda.ObjPedido != null && comanda.ObjPedido.Num_seq_ped > 0)
            {
                comanda.ObjPedido.PedidosIntegrador = pedidoIntegradorDAO.retornaPedidos(
                    comanda.ObjPedido.Num_seq_ped
                );
            }

            return comanda;
        }

        /// <summary>
        /// Finds an active employee by login; the login is escaped and quoted, and only the first
        /// matching row is used, or null when nothing matches.
        /// </summary>
        public static cliente retornaVendedor(string usuario)
        {
            DataTable tabela = clsAcessoDados.executar(
                "select * from cliente where usuario_cli = '" + escapa(usuario) +
                "' and funcionario = 1 and ativo_cli = 1"
            );

            return tabela.Rows.Count > 0 ? cliente.retornaCliente(tabela.Rows[0]) : null;
        }

        /// <summary>
        /// Applies the same active-employee filter (funcionario = 1, ativo_cli = 1) as the login
        /// lookup, but matches the numeric customer code.
        /// </summary>
        public static cliente retornaVendedorRenviTia(int codigo)
        {
            DataTable tabela = clsAcessoDados.executar(
                "select * from cliente where cod_cli = " + codigo + " and funcionario = 1 and ativo_cli = 1"
            );

            return tabela.Rows.Count > 0 ? cliente.retornaCliente(tabela.Rows[0]) : null;
        }

        /// <summary>
        /// Adds three computed columns to the customer row: max is the newest movement id among
        /// types 2, 3, 6 and 13; saldo is valor1 of that movement, found through the alias max in
        /// the same select list; pagamento is dt_hr_rec of the newest type 3 movement. Without
        /// matching movements these columns come back null.
        /// </summary>
        public static cliente retornaCliente(int codigo)
        {
            DataTable tabela = clsAcessoDados.executar(
                "select c.*, " +
                    "(select cod_mov from movimento m1 where m1.cod_cli = " + codigo + " and " +
                        "m1.cod_tipo_mov in (2, 3, 6, 13) order by cod_mov desc limit 1) as max," +
                    "(select m2.valor1 from movimento m2 where m2.cod_mov = max) as saldo, " +
                    "(select m3.dt_hr_rec from movimento m3 where m3.cod_mov = " +
                        "(select max(m4.cod_mov) " +
                        "from movimento m4 " +
                        "where m4.cod_cli = " + codigo + " and m4.cod_tipo_mov = 3)" +
                    ") as pagamento " +
                "from cliente c where c.cod_cli = " + codigo
            );

            return tabela.Rows.Count > 0 ? cliente.retornaCliente(tabela.Rows[0]) : null;
        }

        #endregion

        #region Recuperar Produto

        /// <summary>
        /// EXISTS yields a single cell holding 0 or 1, read through its text; only active (stt_prod
        /// = 1) products with grade_raiz_prod = 0 count.
        /// </summary>
        public static bool produtoExiste(long cod_prod)
        {
            return clsAcessoDados.executar(
                "SELECT EXISTS(SELECT 1 FROM produto WHERE cod_prod = " + cod_prod +
                    " and stt_prod = 1 and grade_raiz_prod = 0)"
                ).Rows[0][0].ToString() == "1";
        }

        /// <summary>
        /// Loads the products named by codes in one query, matching cod_aux or the numeric
        /// cod_prod. With duplica, a product appears once for each time its code occurs in the
        /// input.
        /// </summary>
        public static List<produto> retornaProdutos(List<String> codigos, bool duplica)
        {
            StringBuilder codigosInt = new StringBuilder();
            StringBuilder codigosString = new StringBuilder();
            long tempInt;

            // Every code goes into the quoted cod_aux list, and only codes that parse as long also
            // go into the cod_prod list. For example, ["12", "ABC"] gives cod_aux in ('12','ABC')
            // OR cod_prod in (12).
            foreach (String cod in codigos)
            {
                if (long.TryParse(cod, out tempInt))
                {
                    codigosInt.Append(tempInt);
                    codigosInt.Append(",");
                }

                codigosString.Append("'");
                codigosString.Append(escapa(cod));
                codigosString.Append("',");
            }

            // This list can be empty when no code is numeric; the trim is then skipped, and the
            // cod_prod clause is left out of the query.
            if (codigosInt.Length > 0)
            {
                codigosInt.Length--; //remove ultima virgula
            }
            // This trim has no guard, so codigos must hold at least one entry: on an empty list,
            // setting Length to -1 throws ArgumentOutOfRangeException.
            codigosString.Length--;

            List<produto> produtos = new List<produto>();

            foreach (
                DataRow row in clsAcessoDados.executar("SELECT * FROM produto WHERE cod_aux in (" + codigosString.ToString() + ")" +
                (codigosInt.Length == 0 ? string.Empty : " OR cod_prod in (" + codigosInt.ToString() + ")")).Rows
            )
            {
                produtos.Add(produto.retornaProduto(row));
            }

            // Expansion only runs when more codes were asked for than distinct products were
            // found. For example, codes ["7","7","9"] return two products, 3 > 2 holds, and the
            // result becomes product 7, a clone of product 7, then product 9.
            if (duplica && produtos != null && codigos.Count > produtos.Count)
            {
                List<produto> produtosFinal = new List<produto>();

                foreach (produto p in produtos)
                {
                    // Slct_emb_prod serves here as an "already placed" flag. It is reset for each
                    // product and set after the first match, so later matches add Clone() copies
                    // instead of the same reference. The first instance is returned with the flag
                    // left true.
                    p.Slct_emb_prod = false;

                    foreach (String cod in codigos)
                    {
                        // A code matches when it parses to the product's cod_prod or equals its
                        // cod_aux, ignoring case.
                        if ((long.TryParse(cod, out tempInt) && p.Cod_prod == tempInt) || p.Cod_aux.ToUpper() == cod.ToUpper())
                        {
                            if (p.Slct_emb_prod)
                            {
                                produtosFinal.Add((produto)p.Clone());
                            }
                            else
                            {
                                produtosFinal.Add(p);
                                p.Slct_emb_prod = true;
                            }
                        }
                    }
                }

                // The result is ordered by the query's product order, then by input order within
                // each product, and not by the full input order.
                return produtosFinal;
            }

            return produtos;
        }

        #endregion

        #region Recuperar Emb. Compra

        /// <summary>
        /// The same number is compared against both the packaging id and its EAN; the product
        /// columns come from the inner join, and only the first row is used.
        /// </summary>
        public static embalagem_compra retornaEmbalagemCompra(long codigo)
        {
            DataTable tabela = clsAcessoDados.executar(
                "select e.*, p.* from embalagem_compra e inner join produto p " +
                    "on e.cod_prod = p.cod_prod " +
                "where cod_emb_comp = " + codigo + " or ean_emb_comp = " + codigo
            );

            return tabela.Rows.Count > 0 ? embalagem_compra.retornaUm(tabela.Rows[0]) : null;
        }

        #endregion

        #region Recuperar Estoque Produto

        /// <summary>
        /// There is no row check, so the product must have an estoque row, or Rows[0] throws.
        /// </summary>
        public static decimal produtoEstoque(long codigo)
        {
            return Convert.ToDecimal(clsAcessoDados.executar(
                "SELECT * FROM estoque WHERE cod_prod = " + codigo
                ).Rows[0]["estoque_prod"]);
        }

        #endregion

        #region Procurar Produto

        /// <summary>
        /// The same escaped text is matched against cod_prod and cod_aux; only the first row is
        /// used when several match.
        /// </summary>
        public static produto retornaProduto(string codigo)
        {
            DataTable tabela = clsAcessoDados.executar(
                "SELECT * FROM produto WHERE cod_prod = '" + escapa(codigo) +
                "' OR cod_aux = '" + escapa(codigo) + "'");

            return tabela.Rows.Count > 0 ? produto.retornaProduto(tabela.Rows[0]) : null;
        }

        /// <summary>
        /// When cmd is empty a default select is used. A custom cmd must alias produto as p and
        /// estoque as e, because the WHERE added below refers to both aliases.
        /// </summary>
        public static DataTable retornaProdutosFiltro(String cmd, String desc)
        {
            if (String.IsNullOrEmpty(cmd))
            {
                cmd = "select " +
                        "p.cod_prod as Codigo, " +
                        "p.cod_aux as Auxiliar, " +
                        "p.desc_final_prod as Descricao, " +
                        "format(p.preco_vnd_prod,2) as Preco, " +
                        "format(p.preco_vnd2_prod,2) as Preco2, " +
                        "format(p.preco_vnd3_prod,2) as Preco3, " +
                        "format(p.preco_vnd4_prod,2) as Preco4, " +
                        "formataDecimal(e.estoque_prod) as Estoque, " +
                        "nuvemId " +
                    "from produto p " +
                    "inner join estoque e on p.cod_prod = e.cod_prod";
            }

            String descBD = escapa(desc);

            // The ORDER BY puts rows whose code or auxiliary code equals the text exactly (key 0)
            // before description matches (key 1), then sorts by description.
            cmd += " where (p.cod_prod = '" + descBD + "%' or p.cod_aux like '" + descBD +
                    "%' or p.desc_final_prod like '%" + descBD + "%') and p.stt_prod = 1 and p.adicional = 0" +
                    " and p.materia_prima_prod = 0" +
                    " order by IF(p.cod_prod = '" + descBD + "' OR p.cod_aux = '" + descBD + "', 0, 1), p.desc_final_prod";

            // Search texts shorter than four characters are capped at 100 rows: "ab" is limited
            // and "abcd" is not. desc must not be null, because Length is read here.
            if (desc.Length < 4) { cmd += " limit 0, 100"; }

            return clsAcessoDados.executar(cmd);
        }

        /// <summary>
        /// Filtra produtos que são adiocionais
        /// </summary>
        public static DataTable retornaAdicionaisFiltro(String cmd, String desc)
        {
            // Uses the same default column list as retornaProdutosFiltro, but matches the
            // description only, keeps adicional = 1 products and applies no row limit.
            if (String.IsNullOrEmpty(cmd))
            {
                cmd = "select " +
                        "p.cod_prod as Codigo, " +
                        "p.cod_aux as Auxiliar, " +
                        "p.desc_final_prod as Descricao, " +
                        "format(p.preco_vnd_prod,2) as Preco, " +
                        "format(p.preco_vnd2_prod,2) as Preco2, " +
                        "format(p.preco_vnd3_prod,2) as Preco3, " +
                        "format(p.preco_vnd4_prod,2) as Preco4, " +
                        "formataDecimal(e.estoque_prod) as Estoque, " +
                        "nuvemId " +
                    "from produto p " +
                    "inner join estoque e on p.cod_prod = e.cod_prod";
            }

            cmd += " where p.desc_final_prod like '%" + escapa(desc) +
                "%' and p.stt_prod = 1 and p.adicional = 1 and p.materia_prima_prod = 0 order by p.desc_final_prod";

            return clsAcessoDados.executar(cmd);
        }

        #endregion

        #region Comandas Vendas

        /// <summary>
        /// Returns the single scalar of the database function comanda_negativa, converted to int.
        /// </summary>
        public static int comandaNegativa()
        {
            return Convert.ToInt32(clsAcessoDados.executar("SELECT comanda_negativa()").Rows[0][0]);
        }

        #endregion

        #region Listagem Comandas

        /// <summary>
        /// The inner joins mean only tickets that have an order with at least one item are listed,
        /// one row per cod_cmd. Comanda shows the number when positive, otherwise '#' plus the
        /// integrator reference, otherwise ''. A zero status or counter shows blank. max_dt_hr and
        /// cmd_num keep the raw values.
        /// </summary>
        public static DataTable comandasAbertas()
        {
            return clsAcessoDados.executar(
                "select CAST(IF(c.cod_cmd > 0, c.cod_cmd, IF(pi.id IS NULL, '', CONCAT('#', pi.referenciaCliente))) AS CHAR) as Comanda, " +
                "cli.nome_cli as 'Cliente', " +
                "c.identificador_cmd as Mesa, DATE_FORMAT(max(i.dt_hr_it), '%d/%m %H:%i') as 'Data Hora\nUltimo Item', p.total_bruto_ped as Total, " +
                "CAST(IF(c.stt_cmd = 0, '', c.stt_cmd) AS CHAR) as Aberta, CAST(IF(p.contador_ped = 0, '', p.contador_ped) AS CHAR) as 'No', " +
                "e.nome_cli as Entregador, " +
                "p.conferencia_mesa_ped, TIMESTAMPDIFF(MINUTE, p.entregador_saida, now()) as 'Saiu a\n(minutos)', " +
                "max(i.dt_hr_it) as max_dt_hr, c.cod_cmd as cmd_num, c.bloqueada " +
                "from comanda c " +
                "inner join pedido p on c.num_seq_ped = p.num_seq_ped " +
                "inner join itens i on p.num_seq_ped = i.num_seq_ped " +
                "left join cliente cli on cli.cod_cli = c.cod_cli " +
                "left join cliente e on e.cod_cli = p.entregador " +
                "left join pedido_integrador pi on c.num_seq_ped = pi.num_seq_ped " +
                "where c.num_seq_ped is not null " +
                "group by c.cod_cmd " +
                "order by c.cod_cmd");
        }

        /// <summary>
        /// The left joins keep tickets without orders. With comandaDelivery = 100, ticket 50 is
        /// listed even when empty, but ticket 150 only when it holds an order. A value of 0 or less
        /// removes the filter.
        /// </summary>
        public static DataTable comandasAbertasTouch(int comandaDelivery)
        {
            return clsAcessoDados.executar(
                   "select MAX(i.dt_hr_it) as ultimo, c.*, p.*, cli.nome_cli as clienteNome, " +
                   "e.nome_cli as entregadorNome, pi.referenciaCliente, TIMESTAMPDIFF(MINUTE, p.entregador_saida, now()) " +
                   "as saiuMinutos " +
                   "from comanda c " +
                   "left join pedido p on c.num_seq_ped = p.num_seq_ped " +
                   "left join itens i on p.num_seq_ped = i.num_seq_ped " +
                   "left join cliente e on e.cod_cli = p.entregador " +
                   "left join cliente cli on cli.cod_cli = c.cod_cli " +
                   "left join pedido_integrador pi on c.num_seq_ped = pi.num_seq_ped " +
                   (comandaDelivery > 0 ? " where c.cod_cmd <= " + comandaDelivery + " OR (c.cod_cmd > " + comandaDelivery + " AND c.num_seq_ped is not null)" : string.Empty) +
                   " group by c.cod_cmd");
        }

        #endregion

        #region Abrir e validar Comandas

        /// <summary>
        /// Cria uma comanda em branco com o parâmetro infomrado
        /// </summary>

        public static void comandaAbrir(int anterior, int nova, int numero_maquina)
        {
            // Abre uma nova comanda com os dados recebidos
            Procedure spComanda = new Procedure("sp_abre_comanda");
            // The three inputs and the ?msg output are registered before the call; ?msg is read
            // through Get after executaStoredProcedure returns.
            spComanda.AddIn("?anterior", anterior);
            spComanda.AddIn("?nova", nova);
            spComanda.AddIn("?numero_maquina", numero_maquina);
            spComanda.AddOut("?msg", MySqlDbType.String);

            clsAcessoDados.executaStoredProcedure(spComanda.cmd);

            String result = spComanda.Get("?msg").ToString();

            // Only the text "ok" counts as success. A numeric reply becomes "CMD AB " plus that
            // number, and any other text gives a generic error.
            if (result != "ok")
            {
                int temp;
                if (int.TryParse(result, out temp))
                {
                    throw new Exception("CMD AB " + result);
                }
                else
                {
                    throw new Exception("ERRO ABRIR CMD!");
                }
            }
        }

        #endregion

        #region Atualizar Comanda

        /// <summary>
        /// Updates comanda and pedido together, joined on num_seq_ped, so the table label, people
        /// count and conferencia_mesa_ped = 1 are keyed by the order number, not the ticket number.
        /// </summary>
        public static void comandaConferenciaMesa(comanda objComanda)
        {
            clsAcessoDados.executar(
                "update comanda, pedido set comanda.identificador_cmd = '" + escapa(objComanda.Identificador_cmd) + "', " +
                "comanda.numero_pessoas_cmd = " + objComanda.Numero_pessoas_cmd + ", " +
                "pedido.conferencia_mesa_ped = 1 " +
                "where comanda.num_seq_ped = pedido.num_seq_ped " +
                "and comanda.num_seq_ped = " + objComanda.ObjPedido.Num_seq_ped
            );
        }

        /// <summary>
        /// Endereco is written into delivery_ped without quotes.
        /// </summary>
        public static void atualizaEndereco(pedido objPedido)
        {
            clsAcessoDados.executar(
                "update pedido " +
                "set delivery_ped = " + objPedido.Endereco + " " +
                "where num_seq_ped = " + objPedido.Num_seq_ped
            );
        }

        /// <summary>
        /// FormataBD.Codigo turns the attached customer into the SQL text for cod_cli.
        /// </summary>
        public static void comandaCliente(comanda objComanda)
        {
            clsAcessoDados.executar(
                "update comanda set " +
                "cod_cli = " + FormataBD.Codigo(objComanda.ObjCliente) + " " +
                "where cod_cmd = " + objComanda.Cod_cmd
            );
        }

        /// <summary>
        /// Sets the table label, people count and customer in one statement keyed by the ticket
        /// number.
        /// </summary>
        public static void comandaIdentifica(comanda objComanda)
        {
            clsAcessoDados.executar(
                "update comanda set " +
                "identificador_cmd = '" + escapa(objComanda.Identificador_cmd) + "', " +
                "numero_pessoas_cmd = " + objComanda.Numero_pessoas_cmd + ", " +
                "cod_cli = " + FormataBD.Codigo(objComanda.ObjCliente) + " " +
                "where cod_cmd = " + objComanda.Cod_cmd
            );
        }

        /// <summary>
        /// FormataBD.Boolean writes the flag in the form the bloqueada column takes.
        /// </summary>
        public static void comandaBloqueia(comanda objComanda)
        {
            clsAcessoDados.executar(
                "update comanda set bloqueada = " + FormataBD.Boolean(objComanda.Bloqueada) + " where cod_cmd = " + objComanda.Cod_cmd
            );
        }

        public static void comandaAtualizaMesa(comanda objComanda)
        {
            clsAcessoDados.executar(
                "update comanda set " +
                "identificador_cmd = '" + escapa(objComanda.Identificador_cmd) + "' " +
                "where cod_cmd = " + objComanda.Cod_cmd
            );
        }

        /// <summary>
        /// The note is escaped and quoted; a null note becomes '' through escapa and string
        /// concatenation.
        /// </summary>
        public static void comandaObservacao(pedido objPedido)
        {
            clsAcessoDados.executar(
                "update pedido set " +
                "observacao = '" + escapa(objPedido.Observacao) + "' " +
                "where num_seq_ped = " + objPedido.Num_seq_ped
            );
        }

        #endregion

        #region Vender Itens

        /// <summary>
        /// Sells every item of every ticket inside one transaction on connStoreProc. The commit
        /// happens only after all items and add-ons succeed, and any exception rolls back and is
        /// rethrown wrapped. Each item is sold before its add-ons, because the add-ons need the
        /// item's database id.
        /// </summary>
        public static void vendeItemsRenviTia(List<comanda> comandas)
        {
            MySqlTransaction mySqlTransaction = clsAcessoDados.connStoreProc.BeginTransaction();

            try
            {
                foreach (comanda comanda in comandas)
                {
                    foreach (iItemControler itemC in comanda.ObjPedido.ObjItensC)
                    {
                        List<item> itens = itemC.getItens();

                        foreach (item item in itens)
                        {
                            // For every item after the first, itens[0] has already been sold, so
                            // its Id is the database id that ExecutaVendeItem wrote.
                            if (item is itemComposicao)
                            {
                                item.Vinculado_it = itens[0].Id;
                            }

                            pdvDAO.ExecutaVendeItem(
                                pdvDAO.ProcedureVendeItem(comanda.ObjPedido, item, mySqlTransaction),
                                comanda.ObjPedido, item
                            );

                            foreach (item itemAdicional in item.getAdicionais())
                            {
                                // item.Id was set by the ExecutaVendeItem call just above, which
                                // ties each add-on to its parent row.
                                itemAdicional.Vinculado_add_it = item.Id;
                                pdvDAO.ExecutaVendeItem(
                                    pdvDAO.ProcedureVendeItem(comanda.ObjPedido, itemAdicional, mySqlTransaction),
                                    comanda.ObjPedido, itemAdicional
                                );
                            }
                        }
                    }
                }

                mySqlTransaction.Commit();
            }

            catch (Exception ex)
            {
                // A rollback failure of the caught type is wrapped with both messages; otherwise
                // control falls through to the general wrapper below.
                try
                {
                    mySqlTransaction.Rollback();
                }
                catch (SqlException err)
                {
                    if (mySqlTransaction != null)
                        throw new Exception(
                            String.Format("Erro tipo {0} durante o roll back da venda!", err.GetType()),
                            new Exception(err.Message, ex)
                            );
                }

                // The message includes the exception type, and the original exception is kept as
                // the inner exception.
                throw new Exception(String.Format("Erro tipo {0} durante a venda!", ex.GetType()), ex);
            }
        }


        /// <summary>
        /// Builds the item-sale procedure call. The procedure name depends on whether a transaction
        /// is given: sp_vende_item with one, sp_vende_item_tarnsaction without. ?pedido is in/out,
        /// so the current order number goes in and the stored one comes back.
        /// </summary>
        public static Procedure ProcedureVendeItem(pedido objPedido, item objItem, MySqlTransaction mySqlTransaction)
        {
            Procedure spVendeItem = new Procedure(mySqlTransaction != null ? "sp_vende_item" : "sp_vende_item_tarnsaction");

            spVendeItem.AddInOut("?pedido", objPedido.Num_seq_ped);
            spVendeItem.AddIn("?atendimento", objPedido.Atendimento);
            // pedIntId is always null on this path, and the IPI fields are fixed at an empty CST
            // and a 0 rate.
            spVendeItem.AddIn("?pedIntId", null);
            spVendeItem.AddIn("?delivery", objPedido.Endereco);
            spVendeItem.AddIn("?vinculado", objItem.Vinculado_it);
            spVendeItem.AddIn("?vinculado_add", objItem.Vinculado_add_it);
            spVendeItem.AddIn("?tabela", objItem.Tabela_it);
            spVendeItem.AddIn("?comanda", objPedido.Cmd_ped);
            spVendeItem.AddIn("?produto", objItem.Cod_prod);
            spVendeItem.AddIn("?func", objItem.Vendedor_cod);
            spVendeItem.AddIn("?quantidade", objItem.Qtd_it);
            spVendeItem.AddIn("?total", objItem.Total_bruto_it);
            spVendeItem.AddIn("?desc_prod", objItem.Desc_prod);
            spVendeItem.AddIn("?valor_compra", objItem.Valor_compra_it);
            spVendeItem.AddIn("?valor_venda", objItem.Valor_venda_it);
            spVendeItem.AddIn("?paga_servico", objItem.Paga_servico_it);
            spVendeItem.AddIn("?impressora", objItem.Impressora_it);
            spVendeItem.AddIn("?ecf_alq", objItem.Ecf_icms_it);
            spVendeItem.AddIn("?unidade", objItem.Unidade_it);
            spVendeItem.AddIn("?lugar", objItem.Lugar_mesa);
            // Each fiscal value is read through objItem.ObjFisco and its NCM, ICMS, PIS and COFINS
            // objects.
            spVendeItem.AddIn("?ncm", objItem.ObjFisco.ObjNCM.Codigo);
            spVendeItem.AddIn("?ncmAlqE", objItem.ObjFisco.ObjNCM.Estadual);
            spVendeItem.AddIn("?ncmAlqF", objItem.ObjFisco.ObjNCM.Nacional);
            spVendeItem.AddIn("?icmsOrigem", objItem.ObjFisco.ObjICMS.Origem);
            spVendeItem.AddIn("?icmsCst", objItem.ObjFisco.ObjICMS.CST);
            spVendeItem.AddIn("?icmsAlq", objItem.ObjFisco.ObjICMS.PICMS);
            spVendeItem.AddIn("?icmsMva", objItem.ObjFisco.ObjICMS.PMVA);
            spVendeItem.AddIn("?icmsRedBc", objItem.ObjFisco.ObjICMS.PRedBC);
            spVendeItem.AddIn("?cest", objItem.ObjFisco.ObjICMS.Cest);
            spVendeItem.AddIn("?ipiCst", string.Empty);
            spVendeItem.AddIn("?ipiAlq", 0d);
            spVendeItem.AddIn("?pisCst", objItem.ObjFisco.ObjPIS.CST);
            spVendeItem.AddIn("?pisAlq", objItem.ObjFisco.ObjPIS.PPIS);
            spVendeItem.AddIn("?cofinsCst", objItem.ObjFisco.ObjCOFINS.CST);
            spVendeItem.AddIn("?cofinsAlq", objItem.ObjFisco.ObjCOFINS.PCOFINS);
            spVendeItem.AddIn("?cfopE", objItem.ObjFisco.Cfop_estadual);
            spVendeItem.AddIn("?cfopF", objItem.ObjFisco.Cfop_federal);
            spVendeItem.AddIn("?codAnp", objItem.ObjFisco.Codigo_anp);
            spVendeItem.AddIn("?codBenef", objItem.ObjFisco.Codigo_beneficio);
            spVendeItem.AddIn("?indEscala", objItem.ObjFisco.Ind_escala);
            spVendeItem.AddIn("?cnpjFab", objItem.ObjFisco.Cnpj_fab);
            spVendeItem.AddOut("?msg", MySqlDbType.String);
            spVendeItem.AddOut("?idItem", MySqlDbType.Int32);
            spVendeItem.AddOut("?data_item", MySqlDbType.DateTime);

            // On the vendeItem path this is null, so the command runs outside any transaction.
            spVendeItem.cmd.Transaction = mySqlTransaction;

            return spVendeItem;
        }


        /// <summary>
        /// Runs the procedure and requires ?msg to be "ok" before copying the new item id,
        /// timestamp and ticket onto the item.
        /// </summary>
        public static void ExecutaVendeItem(Procedure spVendeItem, pedido objPedido, item objItem)
        {
            clsAcessoDados.executaStoredProcedure(spVendeItem.cmd);

            if (spVendeItem.Get("?msg").ToString() != "ok")
            {
                throw new Exception("Erro ao vender o Item!");
            }

            objItem.Id = Convert.ToInt32(spVendeItem.Get("?idItem"));
            objItem.Dt_hr_it = Convert.ToDateTime(spVendeItem.Get("?data_item"));
            objItem.Comanda_original = objPedido.Cmd_ped;
            // The chained assignment gives both the order and the item the returned order number.
            // The first sale on a new order numbers it, and later ProcedureVendeItem calls on the
            // same pedido pass that number back in.
            objPedido.Num_seq_ped = objItem.Num_seq_ped = Convert.ToInt32(spVendeItem.Get("?pedido"));
        }

        /// <summary>
        /// Sells one item controller without a transaction. A composite is split into its items,
        /// and any other controller is cast to item. Unlike vendeItemsRenviTia, this method does
        /// not iterate add-ons.
        /// </summary>
        public static void vendeItem(pedido objPedido, iItemControler objItemC)
        {
            if (objItemC is itemComposto)
            {
                List<item> itens = ((itemComposto)objItemC).getItens();

                for (int i = 0; i < itens.Count; i++)
                {
                    // For items A, B and C, A is sold first and gets, say, id 10; B and C are then
                    // linked with Vinculado_it = 10. For A itself the link is set before its own
                    // sale.
                    itens[i].Vinculado_it = itens[0].Id; // adiciona o id do item principal no item complemento

                    vendeItem(objPedido, itens[i]);
                }
            }
            else
            {
                item objItem = (item)objItemC;

                ExecutaVendeItem(
                        ProcedureVendeItem(objPedido, objItem, null), objPedido, objItem
                );
            }
        }

        #endregion Vender Itens

        #region Update Itens
        /// <summary>
        /// Wraps the single item in a list so that one code path builds the statements.
        /// </summary>
        public static void updateItens(pedido pedido, item item)
        {
            updateItens(pedido, new List<item> { item });
        }

        public static void updateItens(pedido pedido, List<item> itens)
        {
            try
            {
                // Builds one UPDATE per item from the in-memory quantities and totals, keyed by
                // item id. Decimals go through FormataBD.Decimal, and Tipo_alt_it is quoted as it
                // is.
                List<string> lstString = itens.Select(i =>
                    "UPDATE itens SET " +
                    "qtd_it = " + FormataBD.Decimal(i.Qtd_it) + ", " +
                    "tipo_alt_it = '" + i.Tipo_alt_it + "', " +
                    "valor_alt_it = " + FormataBD.Decimal(i.Valor_alt_it) + ", " +
                    "valor_venda_it = " + FormataBD.Decimal(i.Valor_venda_it) + ", " +
                    "total_bruto_it = " + FormataBD.Decimal(i.Total_bruto_it) + ", " +
                    "total_alt_it = " + FormataBD.Decimal(i.Total_alt_it) + ", " +
                    "total_final_it = " + FormataBD.Decimal(i.Total_final_it) + " " +
                    "WHERE id = " + i.Id + ";"
                    ).ToList();

                // The order totals statement is added last, so an empty item list still updates
                // pedido.
                lstString.Add("UPDATE pedido SET " +
                    "total_bruto_ped = " + FormataBD.Decimal(pedido.Total_bruto_ped) + ", " +
                    "total_alt_ped = " + FormataBD.Decimal(pedido.Total_alt_ped) +
                    " WHERE num_seq_ped = " + pedido.Num_seq_ped + ";");

                // Every statement is handed to TransactionExecute in a single call; any failure is
                // rethrown as "Erro ao alterar os itens." with the cause kept as the inner
                // exception.
                clsAcessoDados.TransactionExecute(lstString);
            }

            catch (Exception ex)
            {
                throw new Exception("Erro ao alterar os itens.", ex);
            }
        }
        #endregion

        #region Entregadores

        /// <summary>
        /// Applies the same filter as retornaVendedorRenviTia, but builds the customer with
        /// retornaClienteSimples.
        /// </summary>
        public static cliente retornaEntregador(int codigo)
        {
            DataTable tabela = clsAcessoDados.executar(
                "select * from cliente where cod_cli = " + codigo +
                " and funcionario = 1 and ativo_cli = 1"
            );

            return tabela.Rows.Count > 0 ? cliente.retornaClienteSimples(tabela.Rows[0]) : null;
        }

        /// <summary>
        /// Lists only active employees that also have a row in entregadores.
        /// </summary>
        public static List<cliente> retornaEntregadores()
        {
            return cliente.retornaClientes(clsAcessoDados.executar(
                "select * from cliente c " +
                "inner join entregadores e on c.cod_cli = e.cod_cli " +
                "where funcionario = 1 and ativo_cli = 1"
                ));
        }

        /// <summary>
        /// Depends on the column order of entregadores: 0 goes into the first column, the customer
        /// code into the second. Nothing here checks for an existing row.
        /// </summary>
        public static void addEntregador(cliente objCliente)
        {
            clsAcessoDados.executar(
                "insert into entregadores values (0, " + objCliente.Cod_cli + ")"
            );
        }

        public static void removeEntregador(cliente objCliente)
        {
            clsAcessoDados.executar(
                "delete from entregadores where cod_cli = " + objCliente.Cod_cli
            );
        }

        /// <summary>
        /// Counts the tickets that still hold an order assigned to this delivery person.
        /// </summary>
        public static int pedidosPendentesEntregador(cliente objCliente)
        {
            return clsAcessoDados.executar(
                "select c.cod_cmd as Comanda " +
                "from comanda c " +
                "inner join pedido p on c.num_seq_ped = p.num_seq_ped " +
                "where p.entregador = " + objCliente.Cod_cli + " and c.num_seq_ped is not null"
                ).Rows.Count;
        }

        /// <summary>
        /// util.getIDsICodigo builds the IN list from the orders.
        /// </summary>
        public static void entregadorPaga(List<pedido> pedidos)
        {
            clsAcessoDados.executar(
                "update pedido set entregador_pago = 1 where num_seq_ped in " + util.getIDsICodigo(pedidos)
            );
        }

        public static List<cliente> clientesEntregas(List<int> nsps)
        {
            return cliente.retornaClientesEntrega(
                clsAcessoDados.executar(
                    "select c.*, p.delivery_ped " +
                    "from pedido p " +
                    "inner join comanda co on p.num_seq_ped = co.num_seq_ped " +
                    "inner join cliente c on c.cod_cli = co.cod_cli " +
                    "where p.num_seq_ped in " + util.getIDs(nsps)
                    ));
        }

        /// <summary>
        /// Orders within the last six hours count; at 20:00 the threshold is 14:00.
        /// </summary>
        public static DataTable pedidosSemEntregador(int comandaInicial)
        {
            DateTime thresholdPedidoIntegrador = DateTime.Now.AddHours(-6);

            // The first part lists tickets above comandaInicial that hold an order, or negative
            // tickets with a delivery; AND binds before OR. The UNION ALL adds integrator orders
            // with entregaLoja = 1 whose movement was received after the threshold. Bairro is an
            // empty placeholder column.
            return clsAcessoDados.executar(
                "select '' as Bairro, p.contador_ped as 'No', " +
                    "if(c.cod_cmd < 0, CONCAT('#', pi.referenciaCliente), c.cod_cmd) as CMD, " +
                    "c.num_seq_ped as NSP, p.total_bruto_ped as Total, e.nome_cli as Entregador, " +
                        "TIMESTAMPDIFF(MINUTE, p.entregador_saida, now()) as 'Saiu', " +
                        "IFNULL(c.cod_cli, 0) as cod_cli, p.delivery_ped " +
                    "from comanda c " +
                    "inner join pedido p on c.num_seq_ped = p.num_seq_ped " +
                    "left join cliente e on e.cod_cli = p.entregador " +
                    "left join pedido_integrador pi on pi.num_seq_ped = p.num_seq_ped " +
                    "where c.cod_cmd > " + comandaInicial + " and c.num_seq_ped is not null " +
                    "or (c.cod_cmd < 0 and p.delivery_ped > 0) " +
                "UNION ALL " +
                "select '', p.contador_ped, CONCAT('#', pi.referenciaCliente), m.num_seq_ped, p.total_bruto_ped, e.nome_cli, " +
                    "TIMESTAMPDIFF(MINUTE, p.entregador_saida, now()), IFNULL(m.cod_cli, 0), p.delivery_ped " +
                    "from movimento m " +
                    "inner join pedido_integrador pi on pi.num_seq_ped = m.num_seq_ped " +
                    "inner join pedido p on pi.num_seq_ped = p.num_seq_ped " +
                    "left join cliente e on e.cod_cli = p.entregador " +
                    "where p.delivery_ped > 0 and m.dt_hr_rec > '" + FormataBD.DataHora(thresholdPedidoIntegrador) + "' " +
                    "and pi.entregaLoja = 1"
                );
        }

        /// <summary>
        /// entregador_saida = now() is the start time that the 'Saiu' minute columns measure from.
        /// </summary>
        public static void setPedidoEntregador(cliente objCliente, List<int> nsps)
        {
            clsAcessoDados.executar(
                "update pedido set entregador = " + objCliente.Cod_cli +
                ", entregador_saida = now() where num_seq_ped in " + util.getIDs(nsps)
            );
        }

        #endregion

        #region Update nome tabela preco em desc_prod

        /// <summary>
        /// Only listed items still on the old table number are changed. For example, desc_prod
        /// "Balcao Pizza" with old "Balcao" and new "Mesa" becomes "Mesa Pizza". The trailing space
        /// in both names keeps the replacement tied to a whole leading word.
        /// </summary>
        public static void mudaNomeTableaPrecoProduto(List<item> listItemsMudouPreco, int tabelaAnteriorNumero, string tabelaAnterior,
                                                                                       int tabelaNovaNumero, string tabelaNova)
        {
            clsAcessoDados.executar(
                "update itens set " +
                    string.Format("tabela_it = {0}, ", tabelaNovaNumero) +
                    "desc_prod = REPLACE(desc_prod, \"" + escapa(tabelaAnterior) + " \", \"" + escapa(tabelaNova) + " \") " +
                string.Format("where id in {0} and tabela_it = {1}",
                util.getIDsICodigo(listItemsMudouPreco), tabelaAnteriorNumero)
            );
        }

        #endregion

        /// <summary>
        /// A null value stays null here, and C# concatenation then inserts it as empty text.
        /// </summary>
        private static string escapa(string valor)
        {
            return valor == null ? null : MySqlHelper.EscapeString(valor);
        }
    }
}
