/*
 * Reads and writes rows of the titulo table. Most work goes through SQL strings run by
 * clsAcessoDados.executar, which returns a DataTable. Read paths join titulo with cliente, moeda,
 * conta_classificacao and cedente, build objects through retornaUm, and group rows into cliente
 * objects that carry their titulos. Report methods return dadosRelat1 lists filtered by a date
 * range and an optional comma list of client codes. Write paths insert titulos, move their status
 * between PENDENTE, BOLETO_GERADO and EM_ANALISE, and record payments and write-offs and their
 * reversals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace AcessoBD
{
    using BLL;

    //===============================================================
    // titulo
    //
    // descrição : Acesso ao BD referente ao banco da EMPRESA.BD
    //===============================================================
    public class tituloDAO : clsNegocios
    {
        //===============================================================
        // Construtor
        //===============================================================
        public tituloDAO() : base("titulo", "cod_t", "") { }

        //===============================================================
        // Seleciona colunas.
        //===============================================================
        public override DataTable Select(string cond, string colunas_add, string limit)
        {
            colunas = " * ";  /* setando colunas que deseja a busca */
            return base.Select(cond, colunas_add, limit);
        }

        //===============================================================
        // Deleta colunas a partir de um código
        //===============================================================
        public override bool Delete(string cod)
        {
            colunas = "cod_cc";  /* setando coluna - primary_key - que deseja buscar para delete */
            return base.Delete(cod);
        }

        /// <summary>
        /// Returns null for null input, and concatenating null in C# adds nothing to the SQL text.
        /// Otherwise MySqlHelper.EscapeString escapes quotes and backslashes so the value can sit
        /// between single quotes.
        /// </summary>
        private static string EscapaTexto(string valor)
        {
            return valor == null ? null : MySql.Data.MySqlClient.MySqlHelper.EscapeString(valor);
        }

        /// <summary>
        /// Turns a comma list into a quoted, escaped SQL IN list. Items may come with or without
        /// surrounding parentheses or quotes. For example, "(3, '7',12)" is trimmed to "3, '7',12"
        /// and split into three items. Each item is trimmed of spaces and single quotes, escaped
        /// and requoted, giving ('3', '7', '12'). An empty string still yields one item, (''), and
        /// a null list throws on Trim.
        /// </summary>
        private static string ListaIn(string lista)
        {
            string[] itens = lista.Trim().TrimStart('(').TrimEnd(')').Split(',');
            return "(" + string.Join(", ", itens.Select(i => "'" + EscapaTexto(i.Trim().Trim('\'')) + "'")) + ")";
        }

        /// <summary>
        /// Builds one titulo from a row that holds the titulo columns by name. The same row is
        /// handed to conta_classificacao.retornaUm, moeda.retornaUm and cedenteDAO.retornaUm to
        /// build the linked objects. Each column goes through ToString, so a DBNull value arrives
        /// as an empty string.
        /// </summary>
        private static titulo retornaUm(DataRow row)
        {
            return new titulo(row["cod_t"].ToString(), row["cod_cli"].ToString(),
                conta_classificacao.retornaUm(row), moeda.retornaUm(row), cedenteDAO.retornaUm(row), row["titulo_vinculado_t"].ToString(),
                row["dt_emissao_t"].ToString(), row["dt_vencimento_t"].ToString(), row["dt_pagamento_t"].ToString(),
                row["dt_credito_t"].ToString(), row["vlr_bruto_t"].ToString(), row["vlr_alteracao_t"].ToString(), row["vlr_alterado_t"].ToString(),
                row["vlr_recebido_t"].ToString(), row["dt_baixa_t"].ToString(), row["motivo_baixa_t"].ToString(), row["descricao_t"].ToString(), row["tipo_documento_t"].ToString(),
                row["documento_t"].ToString(), row["tipo_pagamento_t"].ToString(), row["pagamento_t"].ToString(), row["nosso_numero"].ToString(), row["status"].ToString());
        }

        /// <summary>
        /// Takes the client data from the first row and attaches every row of the table as its
        /// titulos. An empty table gives null.
        /// </summary>
        private static cliente retornaClienteTitulo(DataTable table)
        {
            if (table.Rows.Count > 0)
            {
                cliente cliente = cliente.retornaCliente(table.Rows[0]);
                cliente.ObjTitulos = retornaTitulos(table);
                return cliente;
            }
            else
                return null;
        }

        /// <summary>
        /// The inner join on cliente means a titulo without a matching client returns no row, and
        /// the result is then null. The int code is concatenated directly into the query.
        /// </summary>
        public static cliente retornaClienteTitulo(int titulo)
        {
            return retornaClienteTitulo(clsAcessoDados.executar("select c.*, t.*, m.*, cc.*, ce.* from cliente c inner join titulo t on t.cod_cli = c.cod_cli left join cedente ce on t.cod_c = ce.cod_c left join moeda m on m.cod_moeda = ce.cod_moeda left join conta_classificacao cc on t.cod_cc = cc.cod_cc where t.cod_t = " + titulo));
        }

        /// <summary>
        /// The nosso_numero is escaped and quoted. If several titulos share it, the client comes
        /// from the first row and all matching rows become its titulos.
        /// </summary>
        public static cliente retornaClienteTituloNossoNumero(string nossoNumero)
        {
            return retornaClienteTitulo(clsAcessoDados.executar("select c.*, t.*, m.*, cc.*, ce.* from cliente c inner join titulo t on t.cod_cli = c.cod_cli left join cedente ce on t.cod_c = ce.cod_c left join moeda m on m.cod_moeda = ce.cod_moeda left join conta_classificacao cc on t.cod_cc = cc.cod_cc where t.nosso_numero = '" + EscapaTexto(nossoNumero) + "'"));
        }

        /// <summary>
        /// A non-empty selecionados becomes a prefix clause: "1,2" turns into c.cod_cli in ('1',
        /// '2') and, placed before the date test. Null or empty adds nothing to the query. DATE()
        /// drops the time part, so a titulo emitted at any hour of the fim day is still included.
        /// </summary>
        public static List<dadosRelat1> TodosPorEmissao(DateTime ini, DateTime fim, string selecionados)
        {
            if (!string.IsNullOrEmpty(selecionados))
            {
                selecionados = "c.cod_cli in " + ListaIn(selecionados) + " and ";
            }

            return dadosRelat1.Titulos(clsAcessoDados.executar("select c.nome_cli, t.dt_emissao_t, t.dt_vencimento_t, t.descricao_t, CONCAT(ftel(c.tel_cli), '    ', ftel(c.tel_cli1)), CONCAT(ftel(c.tel_cli2), '    ', ftel(c.tel_cli3)), t.cod_t, t.vlr_alterado_t from cliente c inner join titulo t on c.cod_cli = t.cod_cli where " + selecionados + "DATE(t.dt_emissao_t) between '" + FormataBD.Data(ini) + "' and '" + FormataBD.Data(fim) + "'"));
        }

        public static List<dadosRelat1> TodosPorVencimento(DateTime ini, DateTime fim, string selecionados)
        {
            if (!string.IsNullOrEmpty(selecionados))
            {
                selecionados = "c.cod_cli in " + ListaIn(selecionados) + " and ";
            }

            return dadosRelat1.Titulos(clsAcessoDados.executar("select c.nome_cli, t.dt_emissao_t, t.dt_vencimento_t, t.descricao_t, CONCAT(ftel(c.tel_cli), '    ', ftel(c.tel_cli1)), CONCAT(ftel(c.tel_cli2), '    ', ftel(c.tel_cli3)), t.cod_t, t.vlr_alterado_t from cliente c inner join titulo t on c.cod_cli = t.cod_cli where " + selecionados + "DATE(t.dt_vencimento_t) between '" + FormataBD.Data(ini) + "' and '" + FormataBD.Data(fim) + "'"));
        }

        /// <summary>
        /// The second column is the payment date, and the value is vlr_recebido_t, the amount
        /// received, rather than vlr_alterado_t.
        /// </summary>
        public static List<dadosRelat1> Pagos(DateTime ini, DateTime fim, string selecionados)
        {
            if (!string.IsNullOrEmpty(selecionados))
            {
                selecionados = "c.cod_cli in " + ListaIn(selecionados) + " and ";
            }

            return dadosRelat1.Titulos(clsAcessoDados.executar("select c.nome_cli, t.dt_pagamento_t, t.dt_vencimento_t, t.descricao_t, CONCAT(ftel(c.tel_cli), '    ', ftel(c.tel_cli1)), CONCAT(ftel(c.tel_cli2), '    ', ftel(c.tel_cli3)), t.cod_t, t.vlr_recebido_t from cliente c inner join titulo t on c.cod_cli = t.cod_cli where " + selecionados + "DATE(t.dt_pagamento_t) between '" + FormataBD.Data(ini) + "' and '" + FormataBD.Data(fim) + "'"));
        }

        /// <summary>
        /// Columns are aliased s1 to s6, i1 and f1 for dadosRelat1.List. The output of
        /// FormataBD.IdIn is appended right after the closing quote of the date range, so any text
        /// it returns has to start with its own AND.
        /// </summary>
        public static List<dadosRelat1> PagosClassificacao(DateTime ini, DateTime fim, List<selecionado> selecionados)
        {
            return dadosRelat1.List(clsAcessoDados.executar("SELECT t.dt_pagamento_t as s1, c.nome_cli as s2, m.desc_moeda as s3, t.descricao_t as s4, t.cod_t as i1, t.vlr_alterado_t as f1, cc.desc_cc as s6 FROM cliente c INNER JOIN titulo t ON c.cod_cli = t.cod_cli LEFT JOIN moeda m ON t.cod_moeda = m.cod_moeda LEFT JOIN conta_classificacao cc ON t.cod_cc = cc.cod_cc WHERE DATE(t.dt_pagamento_t) BETWEEN '" + FormataBD.Data(ini) + "' and '" + FormataBD.Data(fim) + "'" + FormataBD.IdIn("c.cod_cc", selecionados)));
        }

        /// <summary>
        /// Same query as PagosClassificacao, with the range and first column taken from the due
        /// date.
        /// </summary>
        public static List<dadosRelat1> TodosPorVencimentoClassificacao(DateTime ini, DateTime fim, List<selecionado> selecionados)
        {
            return dadosRelat1.List(clsAcessoDados.executar("SELECT t.dt_vencimento_t as s1, c.nome_cli as s2, m.desc_moeda as s3, t.descricao_t as s4, t.cod_t as i1, t.vlr_alterado_t as f1, cc.desc_cc as s6 FROM cliente c INNER JOIN titulo t ON c.cod_cli = t.cod_cli LEFT JOIN moeda m ON t.cod_moeda = m.cod_moeda LEFT JOIN conta_classificacao cc ON t.cod_cc = cc.cod_cc WHERE DATE(t.dt_vencimento_t) BETWEEN '" + FormataBD.Data(ini) + "' and '" + FormataBD.Data(fim) + "'" + FormataBD.IdIn("c.cod_cc", selecionados)));
        }
        public static List<dadosRelat1> Creditos(DateTime ini, DateTime fim, string selecionados)
        {
            if (!string.IsNullOrEmpty(selecionados))
            {
                selecionados = "c.cod_cli in " + ListaIn(selecionados) + " and ";
            }

            return dadosRelat1.Titulos(clsAcessoDados.executar("select c.nome_cli, t.dt_credito_t, t.dt_vencimento_t, t.descricao_t, CONCAT(ftel(c.tel_cli), '    ', ftel(c.tel_cli1)), CONCAT(ftel(c.tel_cli2), '    ', ftel(c.tel_cli3)), t.cod_t, t.vlr_alterado_t from cliente c inner join titulo t on c.cod_cli = t.cod_cli where " + selecionados + "DATE(t.dt_credito_t) between '" + FormataBD.Data(ini) + "' and '" + FormataBD.Data(fim) + "'"));
        }

        /// <summary>
        /// Open titulos only: both dt_pagamento_t and dt_baixa_t are null, and the due date falls
        /// within the range.
        /// </summary>
        public static List<dadosRelat1> NaoPagos(DateTime ini, DateTime fim, string selecionados)
        {
            if (!string.IsNullOrEmpty(selecionados))
            {
                selecionados = "c.cod_cli in " + ListaIn(selecionados) + " and ";
            }

            return dadosRelat1.Titulos(clsAcessoDados.executar("select c.nome_cli, t.dt_emissao_t, t.dt_vencimento_t, t.descricao_t, CONCAT(ftel(c.tel_cli), '    ', ftel(c.tel_cli1)), CONCAT(ftel(c.tel_cli2), '    ', ftel(c.tel_cli3)), t.cod_t, t.vlr_alterado_t from cliente c inner join titulo t on c.cod_cli = t.cod_cli where " + selecionados + "t.dt_pagamento_t is null and dt_baixa_t is null and t.dt_vencimento_t between '" + FormataBD.Data(ini) + "' and '" + FormataBD.Data(fim) + "'"));
        }

        /// <summary>
        /// Has no date range. It takes every open titulo due before today's date, as given by the
        /// database clock through NOW().
        /// </summary>
        public static List<dadosRelat1> Vencidos(string selecionados)
        {
            if (!string.IsNullOrEmpty(selecionados))
            {
                selecionados = "c.cod_cli in " + ListaIn(selecionados) + " and ";
            }

            return dadosRelat1.Titulos(clsAcessoDados.executar("select c.nome_cli, t.dt_emissao_t, t.dt_vencimento_t, t.descricao_t, CONCAT(ftel(c.tel_cli), '    ', ftel(c.tel_cli1)), CONCAT(ftel(c.tel_cli2), '    ', ftel(c.tel_cli3)), t.cod_t, t.vlr_alterado_t from cliente c inner join titulo t on c.cod_cli = t.cod_cli where " + selecionados + "t.dt_pagamento_t is null and dt_baixa_t is null and t.dt_vencimento_t < DATE(NOW())"));
        }

        /// <summary>
        /// Converts every row and keeps only titulos whose Cod_t is above zero. An empty table
        /// gives an empty list, never null.
        /// </summary>
        public static List<titulo> retornaTitulos(DataTable table)
        {
            List<titulo> titulos = new List<titulo>();
            foreach (var titulo in table.Rows)
            {
                var t = retornaUm((DataRow)titulo);
                if (t.Cod_t > 0)
                    titulos.Add(t);
            }

            return titulos;
        }

        /// <summary>
        /// With filtrar, it keeps titulos due within [data_ini, data_fim] plus any still open (no
        /// moeda and no baixa) whatever their due date. Both queries sort by due date, newest
        /// first. In these queries the alias c is cedente, not cliente.
        /// </summary>
        public static List<titulo> retornaTitulos(string cod_cli, bool filtrar, DateTime data_ini, DateTime data_fim)
        {
            DataTable table;

            if (filtrar)
                table = clsAcessoDados.executar("select t.*, m.*, cc.*, c.* from titulo t left join moeda m on t.cod_moeda = m.cod_moeda left join conta_classificacao cc on t.cod_cc = cc.cod_cc left join cedente c on c.cod_c = t.cod_c where cod_cli = '" + EscapaTexto(cod_cli) + "' and (dt_vencimento_t between '" + FormataBD.Data(data_ini) + "' and '" + FormataBD.Data(data_fim) + "' or (m.cod_moeda is null and t.dt_baixa_t is null)) order by dt_vencimento_t desc");
            else
                table = clsAcessoDados.executar("select t.*, m.*, cc.*, c.* from titulo t left join moeda m on t.cod_moeda = m.cod_moeda left join conta_classificacao cc on t.cod_cc = cc.cod_cc left join cedente c on c.cod_c = t.cod_c where cod_cli = '" + EscapaTexto(cod_cli) + "' order by dt_vencimento_t desc");

            return retornaTitulos(table);
        }

        /// <summary>
        /// tipo_documento_t is matched by prefix: the enum name followed by % in a LIKE. The
        /// documento is compared exactly, and results are ordered by due date, oldest first.
        /// </summary>
        public static List<titulo> titulosDocumento(titulo.tipoDocumento tipo_documento, string documento)
        {
            return retornaTitulos(clsAcessoDados.executar("select * from titulo where tipo_documento_t like '" + tipo_documento.ToString() + "%' and documento_t = '" + EscapaTexto(documento) + "' ORDER BY dt_vencimento_t"));
        }

        /// <summary>
        /// Selects open titulos due within the range, with no moeda and no baixa. A cod_class above
        /// 0 narrows to one classification, and a situacao of 0 or more narrows to one status. With
        /// cod_class 0 and situacao -1, neither filter is applied. Sorting by client and then due
        /// date is what lets carregaClientesPelosTitulos group the rows.
        /// </summary>
        public static List<cliente> emitirTitulos(DateTime data_ini, DateTime data_fim, int cod_class, int situacao)
        {
            DataTable table = clsAcessoDados.executar("select c.*, t.*, m.*, cc.*, ce.* from cliente c left join titulo t on c.cod_cli = t.cod_cli left join moeda m on t.cod_moeda = m.cod_moeda left join conta_classificacao cc on t.cod_cc = cc.cod_cc left join cedente ce on ce.cod_c = t.cod_c " +
                $"where t.dt_vencimento_t between '{FormataBD.Data(data_ini)}' and '{FormataBD.Data(data_fim)}' and m.cod_moeda is null and t.dt_baixa_t is null"
                + (cod_class > 0 ? (" and t.cod_cc = " + cod_class) : string.Empty)
                + (situacao > -1 ? (" and t.status = " + situacao) : string.Empty)
                + " order by c.cod_cli, t.dt_vencimento_t");

            // carregaClientesPelosTitulos reads Rows[0] unconditionally, so an empty result must
            // return here first.
            if (table.Rows.Count == 0)
                return new List<cliente>();

            return carregaClientesPelosTitulos(table);
        }

        public static List<cliente> clientesAdimplentes()
        {
            // Active customers that have no open title (no currency, no write-off) due before
            // today.
            return cliente.retornaClientes(clsAcessoDados.executar("SELECT * FROM cliente WHERE cod_cli NOT IN(SELECT DISTINCT(cod_cli) FROM titulo WHERE DATE(dt_vencimento_t) < DATE(NOW()) AND cod_moeda IS NULL AND dt_baixa_t IS NULL) AND ativo_cli = 1;"));
        }

        /// <summary>
        /// The where clause tests titulo columns, so clients with no matching titulo row are
        /// dropped. Only clients with at least one unpaid, not written-off titulo due before today
        /// come back, each carrying those titulos.
        /// </summary>
        public static List<cliente> clientesInadimplentes()
        {
            DataTable table = clsAcessoDados.executar("select c.*, t.*, m.*, cc.*, ce.* from cliente c left join titulo t on c.cod_cli = t.cod_cli " +
                "left join moeda m on t.cod_moeda = m.cod_moeda left join conta_classificacao cc on t.cod_cc = cc.cod_cc left join cedente ce on ce.cod_c = t.cod_c " +
                "where t.dt_pagamento_t is null and dt_baixa_t is null and t.dt_vencimento_t < DATE(NOW()) order by c.cod_cli, t.dt_vencimento_t");

            if (table.Rows.Count == 0)
                return new List<cliente>();

            return carregaClientesPelosTitulos(table);
        }

        /// <summary>
        /// Here the overdue test sits in the join condition, so every listed client is returned. A
        /// client with no overdue titulo gets a row with null titulo columns and ends up with no
        /// titulos attached.
        /// </summary>
        public static List<cliente> clientesInadimplentes(string codigos)
        {
            DataTable table = clsAcessoDados.executar("select c.*, t.*, m.*, cc.*, ce.* from cliente c left join titulo t " +
                "on c.cod_cli = t.cod_cli AND t.dt_pagamento_t is null and dt_baixa_t is null and t.dt_vencimento_t < DATE(NOW()) " +
                "left join moeda m on t.cod_moeda = m.cod_moeda left join conta_classificacao cc on t.cod_cc = cc.cod_cc " +
                "left join cedente ce on ce.cod_c = t.cod_c where c.cod_cli IN " + ListaIn(codigos) + " order by c.cod_cli, t.dt_vencimento_t");

            if (table.Rows.Count == 0)
                return new List<cliente>();

            return carregaClientesPelosTitulos(table);
        }

        /// <summary>
        /// Inserts a row with a NULL key so the auto-increment counter of remessa_sequencia
        /// advances, then reads LAST_INSERT_ID(). That value is tracked per connection, which is
        /// why both statements are sent in one executar call.
        /// </summary>
        public static int remessaSequencia()
        {
            return Convert.ToInt32(clsAcessoDados.executar("INSERT INTO remessa_sequencia VALUES (NULL);" +
                "SELECT LAST_INSERT_ID();").Rows[0][0].ToString());
        }

        /// <summary>
        /// Expects at least one row, sorted by cod_cli. When cod_cli changes, the current client is
        /// stored and a new one is built, and the last client is added after the loop. For example,
        /// rows for clients 5, 5, 8 give two clients, the first with two titulos. Rows with an
        /// empty cod_t, such as a client without titulos from a left join, add the client but no
        /// titulo.
        /// </summary>
        private static List<cliente> carregaClientesPelosTitulos(DataTable table)
        {
            List<cliente> clientes = new List<cliente>();
            cliente cli = cliente.retornaCliente(table.Rows[0]);
            foreach (DataRow row in table.Rows)
            {
                if (cli.Cod_cli.ToString() != row["cod_cli"].ToString())
                {
                    clientes.Add(cli);
                    cli = cliente.retornaCliente(row);
                }

                if (row["cod_t"].ToString() != string.Empty)
                {
                    cli.ObjTitulos.Add(retornaUm(row));
                }
            }
            clientes.Add(cli);

            return clientes;
        }

        /// <summary>
        /// Creates n instalments labelled "1/n" to "n/n", all with the same value. The first due
        /// date is used as given. When dia is above 0, each later due date moves one month ahead
        /// onto day dia, clamped to the month's last day: dia 31 gives the 28th or 29th in February
        /// and the 31st again in March. When dia is 0 or less, every instalment keeps the first due
        /// date.
        /// </summary>
        public static void InsereNTitulos(int cliente, string classificacao, DateTime vencimento, decimal valor, int n, int dia, titulo.tipoDocumento tipo_documento, int documento)
        {
            List<titulo> titulos = new List<titulo>();
            for (int i = 0; i < n; i++)
            {
                titulos.Add(new titulo(cliente, classificacao, vencimento, valor, (i + 1) + "/" + n, tipo_documento, documento));

                if (dia > 0)
                {
                    vencimento = vencimento.AddMonths(1);
                    vencimento = new DateTime(vencimento.Year, vencimento.Month, Math.Min(dia, DateTime.DaysInMonth(vencimento.Year, vencimento.Month)));
                }
            }

            InsereTitulos(titulos);
        }

        /// <summary>
        /// Sends the whole payment to the stored procedure sp_paga_titulo, so ObjMoeda and
        /// ObjCedente must be set. ?correntista is the altered value minus the cedente's per-titulo
        /// fee: 100.00 with a fee of 2.50 sends 97.50.
        /// </summary>
        public static void SpPaga(titulo objTitulo, int reserva, string nome)
        {
            Procedure proc = new Procedure("sp_paga_titulo");
            proc.AddIn("?cod_cliente", objTitulo.Cod_cli);
            proc.AddIn("?baixaCorrentista", objTitulo.BaixaCorrentista());
            proc.AddIn("?codigo", objTitulo.Cod_t);
            proc.AddIn("?reserva", reserva);
            proc.AddIn("?moeda", objTitulo.ObjMoeda.Cod_moeda);
            proc.AddIn("?bruto", objTitulo.Vlr_bruto_t);
            proc.AddIn("?alteracao", objTitulo.Vlr_alteracao_t);
            proc.AddIn("?alterado", objTitulo.Vlr_alterado_t);
            proc.AddIn("?recebido", objTitulo.Vlr_recebido_t);
            proc.AddIn("?correntista", objTitulo.Vlr_alterado_t - objTitulo.ObjCedente.Tarifa_titulo_c);
            proc.AddIn("?data_pagamento", objTitulo.Dt_pagamento_t);
            proc.AddIn("?data_credito", objTitulo.Dt_credito_t);
            proc.AddIn("?descricao", objTitulo.Descricao_t);
            proc.AddIn("?nome", nome);
            proc.AddIn("?tipo_pagamento", objTitulo.Tipo_pagamento_t);
            proc.AddIn("?pagamento", objTitulo.Pagamento_t);
            proc.AddIn("?stt", (int)objTitulo.SitTitulo);
            // The procedure reports its outcome in this output parameter, which is read after
            // execution. Any value other than "ok" becomes an exception.
            proc.AddOut("?msg", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            clsAcessoDados.executaStoredProcedure(proc.cmd);

            if (proc.Get("?msg").ToString() != "ok")
            {
                throw new Exception("Erro ao pagar Titulos!");
            }
        }

        /// <summary>
        /// Values are given by column position, so their order must match the table's columns. The
        /// emission date is today, vlr_alterado_t starts equal to vlr_bruto_t, and the alteration
        /// value, received value and status start at 0. The generated code is read back through
        /// last_insert_id() and stored on objTitulo.
        /// </summary>
        public static void InsereTitulo(titulo objTitulo)
        {            
            objTitulo.Cod_t = Convert.ToInt32(clsAcessoDados.executar("INSERT INTO titulo VALUES (" +
                "null, " + objTitulo.Cod_cli + ", null, null, null, null, DATE(NOW()), " +
                "'" + util.FormtaDataBD(objTitulo.Dt_vencimento_t) + "', null, null, " + util.FormtaBD(objTitulo.Vlr_bruto_t) + ", 0, " +
                util.FormtaBD(objTitulo.Vlr_bruto_t) + ", 0, null, null, '" + EscapaTexto(objTitulo.Descricao_t) + "', " +
                "'" + objTitulo.Tipo_documento_t + "', " + objTitulo.Documento_t + ", null, 0, null, 0);" +
                "select last_insert_id();").Rows[0][0].ToString());
        }

        /// <summary>
        /// Builds a single multi-row INSERT with one tuple per titulo. Each tuple uses the same
        /// defaults as InsereTitulo but includes the classification code. Generated codes are not
        /// read back, so the objects keep the Cod_t they had.
        /// </summary>
        public static void InsereTitulos(List<titulo> objTitulos)
        {
            StringBuilder sb = new StringBuilder("INSERT INTO `titulo`(`cod_t`,`cod_cli`,`cod_cc`,`cod_moeda`," +
                "`cod_c`,`titulo_vinculado_t`,`dt_emissao_t`,`dt_vencimento_t`,`dt_pagamento_t`,`dt_credito_t`,`vlr_bruto_t`," +
                "`vlr_alteracao_t`,`vlr_alterado_t`,`vlr_recebido_t`,`dt_baixa_t`,`motivo_baixa_t`,`descricao_t`," +
                "`tipo_documento_t`,`documento_t`,`tipo_pagamento_t`,`pagamento_t`,`nosso_numero`,`status`) VALUES ");

            foreach (titulo objTitulo in objTitulos)
            {
                sb.Append("(null, " + objTitulo.Cod_cli + ", " + FormataBD.Codigo(objTitulo.ObjContaClassificacao) + ", null, null, null, DATE(NOW()), " +
                    "'" + util.FormtaDataBD(objTitulo.Dt_vencimento_t) + "', null, null, " + util.FormtaBD(objTitulo.Vlr_bruto_t) + ", 0, " +
                    util.FormtaBD(objTitulo.Vlr_bruto_t) + ", 0, null, null, '" + EscapaTexto(objTitulo.Descricao_t) + "', " +
                    "'" + objTitulo.Tipo_documento_t + "', " + objTitulo.Documento_t + ", null, 0, null, 0),");
            }
            // Drops the comma after the last tuple.
            sb.Length--;

            clsAcessoDados.executar(sb.ToString());
        }

        /// <summary>
        /// Any edit sets status back to PENDENTE and rewrites the classification, due date, the
        /// three values and the description. Payment and write-off fields are not touched.
        /// </summary>
        public static void Update(titulo Titulo)
        {
            clsAcessoDados.executar("update titulo set status = " + (int)titulo.situacaoTitulo.PENDENTE + 
                ", cod_cc = " + FormataBD.Codigo(Titulo.ObjContaClassificacao) +
                ", dt_vencimento_t = '" + FormataBD.DataHora(Titulo.Dt_vencimento_t) + "', vlr_bruto_t = " + FormataBD.Decimal(Titulo.Vlr_bruto_t) + ", vlr_alteracao_t = " + FormataBD.Decimal(Titulo.Vlr_alteracao_t) + ", vlr_alterado_t = " + FormataBD.Decimal(Titulo.Vlr_alterado_t) + ", descricao_t = '" + EscapaTexto(Titulo.Descricao_t) + "' where cod_t = " + Titulo.Cod_t);
        }

        /// <summary>
        /// Only titulos still PENDENTE move to BOLETO_GERADO and take this cedente; others in the
        /// list keep their status. util.getIDsICodigo supplies the code list for IN.
        /// </summary>
        public static void UpdateStatusPDF(List<titulo> titulos, cedente cedente)
        {
            clsAcessoDados.executar("update titulo set status = " + (int)titulo.situacaoTitulo.BOLETO_GERADO + ", cod_c = " + cedente.Cod_c + " where status = " + (int)titulo.situacaoTitulo.PENDENTE + " and cod_t in " + util.getIDsICodigo(titulos));
        }

        /// <summary>
        /// Titulos in PENDENTE or BOLETO_GERADO move to EM_ANALISE with this cedente; titulos in
        /// any other status are left alone.
        /// </summary>
        public static void UpdateStatusRemessa(List<titulo> titulos, cedente cedente)
        {
            clsAcessoDados.executar("update titulo set status = " + (int)titulo.situacaoTitulo.EM_ANALISE + ", cod_c = " + cedente.Cod_c + " where status in (" + (int)titulo.situacaoTitulo.PENDENTE + ", " + (int)titulo.situacaoTitulo.BOLETO_GERADO + ") and cod_t in " + util.getIDsICodigo(titulos));
        }

        /// <summary>
        /// Sets whatever status is passed in and stores the escaped nosso_numero, without checking
        /// the current status.
        /// </summary>
        public static void UpdateRetorno(titulo titulo, titulo.situacaoTitulo status, string nossoNumero)
        {
            clsAcessoDados.executar("update titulo set status = " + (int)status + ", nosso_numero = '" + EscapaTexto(nossoNumero) + "' where cod_t = " + titulo.Cod_t);
        }

        /// <summary>
        /// Records a cash payment, stamping both the payment and credit dates with the database's
        /// current time. Only vlr_recebido_t and pagamento_t come from the object.
        /// </summary>
        public static void PagaTitulo(titulo objTitulo)
        {
            clsAcessoDados.executar("UPDATE titulo SET dt_pagamento_t = NOW(), dt_credito_t = NOW(), vlr_recebido_t = " + util.FormtaBD(objTitulo.Vlr_recebido_t) + ", tipo_pagamento_t = '" + titulo.tipoPagamento.Dinheiro.ToString() + "', pagamento_t = " + objTitulo.Pagamento_t + " WHERE cod_t = " + objTitulo.Cod_t);
        }

        /// <summary>
        /// Same as PagaTitulo, and also rewrites vlr_bruto_t, vlr_alterado_t and descricao_t from
        /// the object.
        /// </summary>
        public static void PagaTituloParcial(titulo objTitulo)
        {
            clsAcessoDados.executar("UPDATE titulo SET dt_pagamento_t = NOW(), dt_credito_t = NOW(), vlr_recebido_t = " + util.FormtaBD(objTitulo.Vlr_recebido_t) + ", tipo_pagamento_t = '" + titulo.tipoPagamento.Dinheiro + "', pagamento_t = " + objTitulo.Pagamento_t + ", vlr_bruto_t = " + util.FormtaBD(objTitulo.Vlr_bruto_t) + ", vlr_alterado_t = " + util.FormtaBD(objTitulo.Vlr_alterado_t) + ", descricao_t = '" + EscapaTexto(objTitulo.Descricao_t) + "' WHERE cod_t = " + objTitulo.Cod_t);
        }

        public static void Delete(titulo Titulo)
        {
            clsAcessoDados.executar("delete from titulo where cod_t = " + Titulo.Cod_t);
        }

        /// <summary>
        /// The write-off date is today's date on the database clock. CancelarBaixar clears it and
        /// the reason again.
        /// </summary>
        public static void Baixar(titulo Titulo)
        {
            clsAcessoDados.executar("update titulo set dt_baixa_t = DATE(NOW()), motivo_baixa_t = '" + EscapaTexto(Titulo.Motivo_baixa_t) + "' where cod_t = " + Titulo.Cod_t);
        }
        
        /// <summary>
        /// Sets the titulo back to PENDENTE and detaches its cedente, which reverses
        /// UpdateStatusPDF or UpdateStatusRemessa.
        /// </summary>
        public static void CancelarEmissao(titulo Titulo)
        {
            clsAcessoDados.executar("update titulo set status = " + (int)titulo.situacaoTitulo.PENDENTE + ",  cod_c = null where cod_t = " + Titulo.Cod_t);
        }

        public static void CancelarBaixar(titulo Titulo)
        {
            clsAcessoDados.executar("update titulo set dt_baixa_t = null, motivo_baixa_t = null where cod_t = " + Titulo.Cod_t);
        }

        /// <summary>
        /// If a titulo_reserva row links the titulo to a reserve, three statements run in one
        /// transaction. They clear the payment fields, add a negative movement of the received
        /// value to that reserve (150 received writes -150), and delete the link. The insert reads
        /// the link through a subquery, so it must come before the delete. Without a link, only the
        /// payment fields are cleared.
        /// </summary>
        public static void CancelarRecebimento(titulo Titulo, cliente cliente)
        {
            DataTable table = clsAcessoDados.executar("select cod_reserva from titulo_reserva where cod_t = " + Titulo.Cod_t);

            if (table.Rows.Count > 0)
            {
                clsAcessoDados.TransactionExecute(new string[]
                {
                    "update titulo set dt_pagamento_t = null, dt_credito_t = null, vlr_recebido_t = 0, cod_moeda = null where cod_t = " + Titulo.Cod_t,
                    "INSERT INTO movimento_reserva VALUES (null, (select cod_reserva from titulo_reserva where cod_t = " + Titulo.Cod_t + "), null, NOW(), 'Cancelamento do título " + Titulo.Cod_t + " " + EscapaTexto(cliente.Nome_cli) + "', " + FormataBD.Decimal(-Titulo.Vlr_recebido_t) + ", 0)",
                    "delete from titulo_reserva where cod_t = " + Titulo.Cod_t
                });
            }
            else
            {
                clsAcessoDados.executar("update titulo set dt_pagamento_t = null, dt_credito_t = null, vlr_recebido_t = 0, cod_moeda = null where cod_t = " + Titulo.Cod_t);
            }
        }
    }
}
