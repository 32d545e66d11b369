/*
 * Reads and writes payable accounts (conta) and their installments (conta_itens) by building MySQL
 * text and running it through clsAcessoDados. A conta row is the header with supplier,
 * classification and cost center. Each installment row points back to it through cod_conta, so
 * most queries join conta_itens to conta and return one row per installment. save writes a header
 * and then its items, insertItem and deletaItem change single installments, and baixaItem settles
 * one installment through the sp_baixa_conta procedure, which baixaItens repeats for each selected
 * installment. The report methods share one join and differ only in their filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BLL;

namespace AcessoBD
{
    public class contaDAO : clsNegocios
    {
        /// <summary>
        /// The key and description column names are left empty; Select and Delete here build their
        /// own SQL instead.
        /// </summary>
        public contaDAO() : base("conta", "", "")
        {
        }

        /// <summary>
        /// Escapes text with MySqlHelper.EscapeString so it can sit inside single quotes in the
        /// built SQL; null passes through as null, which concatenates as an empty string.
        /// </summary>
        private static string Escapa(string valor)
        {
            return valor == null ? null : MySql.Data.MySqlClient.MySqlHelper.EscapeString(valor);
        }

        public override DataTable Select(string cond, string colunas_add, string limit)
        {
            // Set again on every call because colunas is state on the base object. The aliases
            // become the result's column names, and Parcela shows for example 2/5 for parcel 2 of
            // 5.
            colunas = " ci.cod_ci as Codigo, f.nome_cli as Fornecedor, CONCAT(ci.numero_parcela_ci, '/', c.numero_parcelas_conta) as Parcela, ci.data_vencimento_ci as Vencimento, ci.valor_ci as Valor, ci.data_pagamento_ci as Pagamento, c.data_emissao_conta as Emissao, cc.desc_cc as Classificacao, numero_ci as Documento ";
            // The prefix starts with the alias c and the joins, so it continues the FROM clause on
            // conta. The caller's cond is spliced in before ORDER BY and may hold only a WHERE
            // clause. The inner join gives one row per installment and drops accounts that have
            // none; rows are sorted by due date, then parcel number.
            cond = " c left join conta_classificacao cc on c.cod_cc = cc.cod_cc inner join conta_itens ci on ci.cod_conta = c.cod_conta left join cliente f on c.cod_forn = f.cod_cli " + cond + " order by ci.data_vencimento_ci, ci.numero_parcela_ci";
            return base.Select(cond, colunas_add, limit);
        }
        public override bool Delete(string cod)
        {
            // Both deletes run as one transaction, with installments first because they reference
            // the account by cod_conta. Only unpaid installments are removed, so paid ones stay in
            // conta_itens.
            clsAcessoDados.TransactionExecute(new string[]{
                "delete from conta_itens where cod_conta = '" + Escapa(cod) + "' and data_pagamento_ci is null",
                "delete from conta where cod_conta = '" + Escapa(cod) + "'"
            });

            // Returns true unconditionally; the result does not reflect how many rows were
            // deleted.
            return true;
        }
        public static List<conta_classificacao> retornaClassificacoes()
        {
            return conta_classificacao.retornaContaClassificacoes(clsAcessoDados.executar("select * from conta_classificacao"));
        }

        public static List<CentroCusto> retornaCentrosCustos()
        {
            return CentroCusto.retornaCentrosCustos(clsAcessoDados.executar("select * from centro_custo"));
        }

        /// <summary>
        /// codigo is an int, so it concatenates as a plain number. Returns the first matching row,
        /// or null when none matches.
        /// </summary>
        public static conta_classificacao retornaClassificacao(int codigo)
        {
            DataTable dt = clsAcessoDados.executar("select * from conta_classificacao where cod_cc = " + codigo);
            if (dt.Rows.Count > 0)
            {
                return conta_classificacao.retornaUm(dt.Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// Same pattern as retornaClassificacao, keyed on centro_custo.id.
        /// </summary>
        public static CentroCusto retornaCentroCusto(int codigo)
        {
            DataTable dt = clsAcessoDados.executar("select * from centro_custo where id = " + codigo);
            if (dt.Rows.Count > 0)
            {
                return CentroCusto.retornaCentroCusto(dt.Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// Takes an installment code, not an account code: the subquery finds that installment's
        /// cod_conta. Only the header with its classification, supplier and cost center is loaded,
        /// and Rows[0] throws IndexOutOfRangeException when nothing matches.
        /// </summary>
        public static conta retornaConta(int cod_ci)
        {
            return conta.retornaConta(clsAcessoDados.executar("select c.*, cl.*, f.*, ce.* from conta c left join centro_custo ce on c.id_centro_custo = ce.id left join conta_classificacao cl on c.cod_cc = cl.cod_cc left join cliente f on c.cod_forn = f.cod_cli where c.cod_conta = (select cod_conta from conta_itens where cod_ci = " + cod_ci + ")").Rows[0]);
        }
        /// <summary>
        /// Items come back ordered by due date, each with its reserva columns when cod_reserva
        /// matches and null reserva columns otherwise.
        /// </summary>
        public static List<conta_itens> retornaContaItens(int codigo_conta)
        {
            return conta_itens.retornaContaItens(clsAcessoDados.executar("select ci.*, r.* from conta_itens ci left join reserva r on ci.cod_reserva = r.cod_reserva where ci.cod_conta = " + codigo_conta + " order by ci.data_vencimento_ci"));
        }

        /// <summary>
        /// A Cod_conta of 0 marks an unsaved account, which is inserted with all its items. Any
        /// other value updates the header and only the unpaid items.
        /// </summary>
        public static void save(conta objConta)
        {
            DataTable dt;
            if (objConta.Cod_conta == 0)
            {
                // Values are positional, so their order must match the conta table's column order.
                // The null lets the database assign the key, the current date and a null follow
                // the emission date, and the same command returns last_insert_id().
                dt = clsAcessoDados.executar("insert into conta values(null, " +
                    FormataBD.Codigo(objConta.ObjClassificacao) + ", " +
                    FormataBD.Codigo(objConta.ObjFornecedor) + ", " +
                    FormataBD.Codigo(objConta.ObjCentroCusto) + ", " +
                    FormataBD.Decimal(objConta.getTotal()) + ", '" +
                    Escapa(objConta.Numero_doc_conta) + "', " +
                    objConta.Numero_parcelas_conta + ", '" +
                    FormataBD.Data(objConta.Data_emissao_conta) + "', DATE(NOW()), null, '" +
                    Escapa(objConta.Desc_conta) + "');select last_insert_id();");

                // Stores the new key on the object so the item inserts below, and later calls,
                // refer to this account.
                objConta.Cod_conta = System.Convert.ToInt32(dt.Rows[0][0]);
                
                foreach (conta_itens ci in objConta.ObjItens)
                {
                    // Each installment is inserted with a null key, the account code, its parcel
                    // number and a null, then document, value, due date and a trailing null, again
                    // in table column order.
                    clsAcessoDados.executar("insert into conta_itens values(null, " +
                            objConta.Cod_conta + ", " +
                            ci.Numero_parcela_ci + ", null, '" +
                            Escapa(ci.Numero_ci) + "', " +
                            FormataBD.Decimal(ci.Valor_ci) + ", '" +
                            FormataBD.Data(ci.Data_vencimento_ci) + "', null)");
                }
            }
            else
            {
                // Stamps data_alteracao_conta with today's date; the parcel count and the creation
                // date keep their stored values.
                clsAcessoDados.executar("update conta set data_alteracao_conta = DATE(NOW()), cod_cc = " + FormataBD.Codigo(objConta.ObjClassificacao) + ", cod_forn = " + FormataBD.Codigo(objConta.ObjFornecedor) + ", id_centro_custo =  " + FormataBD.Codigo(objConta.ObjCentroCusto) +
                        ", valor_total_conta = " + FormataBD.Decimal(objConta.getTotal()) + ", numero_doc_conta = '" + Escapa(objConta.Numero_doc_conta) + "', data_emissao_conta = '" + FormataBD.Data(objConta.Data_emissao_conta) +
                        "', desc_conta = '" + Escapa(objConta.Desc_conta) + "' where cod_conta = " + objConta.Cod_conta);


                foreach (conta_itens ci in objConta.ObjItens) // update com verificacao
                {
                    // Paid installments are skipped, so their stored value and due date stay as
                    // they are. Rows are matched by account and parcel number, so an item not yet
                    // in the table matches nothing and is not created here.
                    if (ci.getNaoPaga())
                    {
                        clsAcessoDados.executar("update conta_itens set numero_ci = '" + Escapa(ci.Numero_ci) + "', valor_ci = " +
                            FormataBD.Decimal(ci.Valor_ci) + ", data_vencimento_ci = '" +
                            FormataBD.Data(ci.Data_vencimento_ci) + "' where cod_conta = " + objConta.Cod_conta +
                            " and numero_parcela_ci = " + ci.Numero_parcela_ci);
                    }
                }
            }
        }

        /// <summary>
        /// Appends one installment after the last one in ObjItens, which must not be empty. The
        /// last item object is advanced in place and then inserted, so afterwards that list entry
        /// describes the new row and keeps its value and document number.
        /// </summary>
        public static void insertItem(conta objConta)
        {
            conta_itens objItem = objConta.ObjItens[objConta.ObjItens.Count - 1];
            objItem.Numero_parcela_ci++;
            if (objConta.ObjItens.Count > 1)
            {
                conta_itens ci2 = objConta.ObjItens[objConta.ObjItens.Count - 2];
                // The new due date repeats the gap between the last two. With due dates 30 days
                // apart, dif is 30 and the new one lands 30 days after the last; the cast drops
                // any fractional day.
                int dif = (int)(objItem.Data_vencimento_ci - ci2.Data_vencimento_ci).TotalDays;
                objItem.Data_vencimento_ci = objItem.Data_vencimento_ci.AddDays(dif);
            }
            else
            {
                // With a single item there is no gap to copy, so one calendar month is added.
                // AddMonths clamps to the last day of the month, so a 31st becomes the 28th, 29th
                // or 30th as needed.
                objItem.Data_vencimento_ci = objItem.Data_vencimento_ci.AddMonths(1);
            }

            clsAcessoDados.executar("insert into conta_itens values(null, " +
                            objConta.Cod_conta + ", " +
                            objItem.Numero_parcela_ci + ", null, '" +
                            Escapa(objItem.Numero_ci) + "', " +
                            FormataBD.Decimal(objItem.Valor_ci) + ", '" +
                            FormataBD.Data(objItem.Data_vencimento_ci) + "', null)");




        }

        public static void deletaItem(int cod_conta, string num_parcela)
        {
            // Removes the installment by account and parcel number whether or not it has been
            // paid.
            clsAcessoDados.executar("delete from conta_itens where cod_conta = " + cod_conta + " and numero_parcela_ci = '" + Escapa(num_parcela) + "'");
        }

        public static void baixaItem(bool cancelamento, conta objConta, conta_itens objItem, int num_abt_cx)
        {
            // Settles one installment through sp_baixa_conta, or reverses the settlement when
            // cancelamento is true. It passes which installment is meant and the data the
            // procedure uses for a cash entry.
            Procedure proc = new Procedure("sp_baixa_conta");

            proc.AddIn("?cancelamento", cancelamento);

            // conta a pagar
            proc.AddInCod("?codigo_conta", objConta);
            proc.AddIn("?numero_parcela", objItem.Numero_parcela_ci);
            proc.AddInCod("?Origem", objItem.ObjReserva);

            // dados para o caixa
            proc.AddIn("?abt_cx", num_abt_cx);
            proc.AddInCod("?forn", objConta.ObjFornecedor);
            proc.AddIn("?valor", objItem.Valor_ci);
            // On cancellation the description starts with CANCELAMENTO. With no supplier, ?.
            // yields null and only the prefix remains.
            proc.AddIn("?desc_forn", (cancelamento ? "CANCELAMENTO " : string.Empty) + objConta.ObjFornecedor?.Nome_cli);
            proc.AddIn("?documento", objItem.Numero_ci);
            proc.AddIn("?data_pagamento", objItem.Data_pagamento_ci);
            // The procedure reports its outcome in ?msg, which is read after execution.
            proc.AddOut("?msg", MySql.Data.MySqlClient.MySqlDbType.String);

            clsAcessoDados.executaStoredProcedure(proc.cmd, null);

            // Any value other than the exact text ok raises a generic exception, and the
            // procedure's own message is not passed on.
            if (proc.Get("?msg").ToString() != "ok")
            {
                throw new Exception("Erro ao Baixar a conta!");
            }
        }

        /// <summary>
        /// Settles each selected installment in turn, taking Codigo as a cod_ci. There is no shared
        /// transaction: if one fails, the exception stops the loop and earlier installments stay
        /// settled.
        /// </summary>
        public static void baixaItens(List<selecionado> selecionados)
        {
            for (int i = 0; i < selecionados.Count; i++)
            {
                // Filtering on one cod_ci returns a single row holding both the account header and
                // the installment, so the same table feeds both builders below.
                DataTable dt = clsAcessoDados.executar("select c.*, cl.*, f.*, ce.*, ci.*, r.* from conta c left join centro_custo ce on c.id_centro_custo = ce.id left join conta_classificacao cl on c.cod_cc = cl.cod_cc left join cliente f on c.cod_forn = f.cod_cli inner join conta_itens ci ON c.cod_conta = ci.cod_conta " +
                    " left join reserva r on ci.cod_reserva = r.cod_reserva where ci.cod_ci = " + selecionados[i].Codigo);
                conta objConta = conta.retornaConta(dt.Rows[0]);
                objConta.ObjItens = conta_itens.retornaContaItens(dt); // so tem 1
                // The loaded reserva is always replaced by one built from code 1 and an empty
                // description before it reaches ?Origem.
                objConta.ObjItens[0].ObjReserva = new reserva("1", string.Empty); // para caso seja um imposto
                // The payment date is the current local time; cash opening number 0 is passed and
                // cancelamento is false.
                objConta.ObjItens[0].Data_pagamento_ci = DateTime.Now;

                baixaItem(false, objConta, objConta.ObjItens[0], 0);
            }
        }

        public static DataTable Origens()
        {
            return clsAcessoDados.executar("select * from reserva");
        }

        public static DataTable CaixasAbertos()
        {
            // Returns only the rows whose stt_cx is 0.
            return clsAcessoDados.executar("select * from caixas where stt_cx = 0");
        }



        /// <summary>
        /// Lists every installment due between ini and fim, inclusive at both ends as BETWEEN is,
        /// paid or not. ORDER BY 1, 3, 4 sorts by cost center name, then supplier name, then due
        /// date. Contas, TodasPorEmissao, Pagas, NaoPagas and Vencidas use this same column list
        /// and order.
        /// </summary>
        public static List<dadosRelat1> TodasPorVencimento(DateTime ini, DateTime fim)
        {
            return dadosRelat1.Contas(clsAcessoDados.executar("SELECT ce.nome, co.desc_cc, f.nome_cli, ci.data_vencimento_ci, ci.numero_ci, ci.numero_parcela_ci, c.numero_parcelas_conta, ci.valor_ci FROM conta c LEFT JOIN cliente f ON c.cod_forn = f.cod_cli LEFT JOIN centro_custo ce ON c.id_centro_custo = ce.id LEFT JOIN conta_classificacao co ON c.cod_cc = co.cod_cc INNER JOIN conta_itens ci ON ci.cod_conta = c.cod_conta WHERE ci.data_vencimento_ci BETWEEN '" + FormataBD.Data(ini) + "' and '" + FormataBD.Data(fim) + "' ORDER BY 1, 3, 4"));
        }

        public static List<dadosRelat1> TodasPorEmissao(DateTime ini, DateTime fim)
        {
            // Filters on the account's emission date, so every installment of an account issued in
            // range is listed, whatever its due date.
            return dadosRelat1.Contas(clsAcessoDados.executar("SELECT ce.nome, co.desc_cc, f.nome_cli, ci.data_vencimento_ci, ci.numero_ci, ci.numero_parcela_ci, c.numero_parcelas_conta, ci.valor_ci FROM conta c LEFT JOIN cliente f ON c.cod_forn = f.cod_cli LEFT JOIN centro_custo ce ON c.id_centro_custo = ce.id LEFT JOIN conta_classificacao co ON c.cod_cc = co.cod_cc INNER JOIN conta_itens ci ON ci.cod_conta = c.cod_conta WHERE c.data_emissao_conta BETWEEN '" + FormataBD.Data(ini) + "' and '" + FormataBD.Data(fim) + "' ORDER BY 1, 3, 4"));
        }

        public static List<dadosRelat1> Pagas(DateTime ini, DateTime fim)
        {
            // Keeps only installments whose payment date lies in range; unpaid ones have null
            // there and drop out.
            return dadosRelat1.Contas(clsAcessoDados.executar("SELECT ce.nome, co.desc_cc, f.nome_cli, ci.data_vencimento_ci, ci.numero_ci, ci.numero_parcela_ci, c.numero_parcelas_conta, ci.valor_ci FROM conta c LEFT JOIN cliente f ON c.cod_forn = f.cod_cli LEFT JOIN centro_custo ce ON c.id_centro_custo = ce.id LEFT JOIN conta_classificacao co ON c.cod_cc = co.cod_cc INNER JOIN conta_itens ci ON ci.cod_conta = c.cod_conta WHERE ci.data_pagamento_ci BETWEEN '" + FormataBD.Data(ini) + "' and '" + FormataBD.Data(fim) + "' ORDER BY 1, 3, 4"));
        }

        public static List<dadosRelat1> PagasDataCentroCusto(DateTime ini, DateTime fim, List<selecionado> selecionados)
        {
            // Columns are aliased s1 to s7, i1, i2 and f1 for dadosRelat1.List. The text
            // FormataBD.IdIn builds for the selected cost centers is appended right after the date
            // range, and no ORDER BY is applied.
            return dadosRelat1.List(clsAcessoDados.executar("SELECT ci.data_pagamento_ci as s1, f.nome_cli as s2, r.desc_reserva as s3, c.desc_conta as s4, ci.numero_ci as s5, ci.numero_parcela_ci as i1, c.numero_parcelas_conta as i2, ci.valor_ci as f1, ce.nome as s6, co.desc_cc as s7 FROM conta c LEFT JOIN cliente f ON c.cod_forn = f.cod_cli INNER JOIN conta_itens ci ON ci.cod_conta = c.cod_conta LEFT JOIN reserva r on ci.cod_reserva = r.cod_reserva LEFT JOIN centro_custo ce ON c.id_centro_custo = ce.id LEFT JOIN conta_classificacao co ON c.cod_cc = co.cod_cc WHERE ci.data_pagamento_ci BETWEEN '" + FormataBD.Data(ini) + "' and '" + FormataBD.Data(fim) + "'" +
                FormataBD.IdIn("c.id_centro_custo", selecionados)));
        }

        public static List<dadosRelat1> PagasDataClassificacao(DateTime ini, DateTime fim, List<selecionado> selecionados)
        {
            // Same query as PagasDataCentroCusto, with the selection applied to the classification
            // code c.cod_cc instead.
            return dadosRelat1.List(clsAcessoDados.executar("SELECT ci.data_pagamento_ci as s1, f.nome_cli as s2, r.desc_reserva as s3, c.desc_conta as s4, ci.numero_ci as s5, ci.numero_parcela_ci as i1, c.numero_parcelas_conta as i2, ci.valor_ci as f1, ce.nome as s6, co.desc_cc as s7 FROM conta c LEFT JOIN cliente f ON c.cod_forn = f.cod_cli INNER JOIN conta_itens ci ON ci.cod_conta = c.cod_conta LEFT JOIN reserva r on ci.cod_reserva = r.cod_reserva LEFT JOIN centro_custo ce ON c.id_centro_custo = ce.id LEFT JOIN conta_classificacao co ON c.cod_cc = co.cod_cc WHERE ci.data_pagamento_ci BETWEEN '" + FormataBD.Data(ini) + "' and '" + FormataBD.Data(fim) + "'" +
                FormataBD.IdIn("c.cod_cc", selecionados)));
        }

        public static List<dadosRelat1> NaoPagas(DateTime ini, DateTime fim)
        {
            // Lists installments due in the range that are still unpaid.
            return dadosRelat1.Contas(clsAcessoDados.executar("SELECT ce.nome, co.desc_cc, f.nome_cli, ci.data_vencimento_ci, ci.numero_ci, ci.numero_parcela_ci, c.numero_parcelas_conta, ci.valor_ci FROM conta c LEFT JOIN cliente f ON c.cod_forn = f.cod_cli LEFT JOIN centro_custo ce ON c.id_centro_custo = ce.id LEFT JOIN conta_classificacao co ON c.cod_cc = co.cod_cc INNER JOIN conta_itens ci ON ci.cod_conta = c.cod_conta WHERE ci.data_vencimento_ci BETWEEN '" + FormataBD.Data(ini) + "' and '" + FormataBD.Data(fim) + "' AND ci.data_pagamento_ci IS NULL ORDER BY 1, 3, 4"));
        }

        public static List<dadosRelat1> Vencidas()
        {
            // Lists installments due strictly before today and still unpaid; one due today is not
            // yet included.
            return dadosRelat1.Contas(clsAcessoDados.executar("SELECT ce.nome, co.desc_cc, f.nome_cli, ci.data_vencimento_ci, ci.numero_ci, ci.numero_parcela_ci, c.numero_parcelas_conta, ci.valor_ci FROM conta c LEFT JOIN cliente f ON c.cod_forn = f.cod_cli LEFT JOIN centro_custo ce ON c.id_centro_custo = ce.id LEFT JOIN conta_classificacao co ON c.cod_cc = co.cod_cc INNER JOIN conta_itens ci ON ci.cod_conta = c.cod_conta WHERE ci.data_vencimento_ci < DATE(NOW()) AND ci.data_pagamento_ci IS NULL ORDER BY 1, 3, 4"));
        }

    }
}
