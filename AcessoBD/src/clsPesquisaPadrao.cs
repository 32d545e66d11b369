/*
 * Read-only report queries, each returning a DataTable straight from clsAcessoDados.executar, with
 * column aliases used as display headers. The four debtor lists share one shape. For each client,
 * the latest movimento of type 2, 3, 6 or 13 supplies the balance, and separate subqueries fetch
 * the dates of the latest type 2 and type 3 movements, which are null when none exist. The lists
 * differ only in the client filters and the sign of balance they keep. The class holds no state,
 * so its methods can be called in any order.
 */
using System;
using System.Linq;
using BLL;
using System.Data;
using MySql.Data.MySqlClient;

namespace AcessoBD
{
    public class clsPesquisaPadrao
    {
        public DataTable EntradaNotas(string data_inicial, string data_final)
        {
            // The inner query yields one row per note item whose emission date falls in the range,
            // both ends included. The outer query groups by supplier and product, averaging old
            // prices and summing quantity and the quantity-times-new-price totals; new prices and
            // margin are not aggregated. Margem is (sale / cost - 1) * 100 cut to two decimals, so
            // a sale price of 15 and a cost of 10 give 50.00. A zero cost makes the division NULL,
            // and IFNULL turns that into 0.
            return clsAcessoDados.executar("SELECT t.Forn, t.Cod, t.Prod, AVG(t.CustoA) as CustoA, AVG(t.VendaA) as VendaA, SUM(t.Qtd) as Qtd, t.CustoN, t.VendaN, t.Margem, SUM(t.Qtd * t.CustoN) as CustoT, SUM(t.Qtd * t.VendaN) as VendaT FROM " +
                                           "(SELECT f.nome_cli as Forn, p.cod_prod as Cod, p.desc_final_prod as Prod, IFNULL(nfi.custo_antigo, 0) as CustoA, IFNULL(nfi.venda_antigo, 0) as VendaA, nfi.qtd_it as Qtd, IFNULL(nfi.custo_novo, 0) as CustoN, IFNULL(nfi.venda_novo, 0) as VendaN, " +
                                           "IFNULL(TRUNCATE(((p.preco_vnd_prod / p.preco_cst_prod) - 1) * 100, 2), 0) as Margem FROM produto p INNER JOIN nota_fiscal_itens nfi ON p.cod_prod = nfi.cod_prod INNER JOIN " +
                                           "nota_fiscal nf ON nf.cod_nf = nfi.cod_nf INNER JOIN cliente f on f.cod_cli = nf.cod_forn WHERE nf.dt_emissao_nf between '" + clsNegocios.EscapaValor(data_inicial) + "' and '" + clsNegocios.EscapaValor(data_final) + "') AS t GROUP BY 1, 2");
        }

        public DataTable ClientesDevedores()
        {
            // Keeps only clients with cliente_cli = 1 and funcionario = 0. A zero balance on the
            // latest qualifying movement drops the client, and sorting by ascending Saldo lists
            // the most negative balances first.
            return clsAcessoDados.executar("select c.cod_cli as Codigo, c.nome_cli as Nome, tel_cli as Telefone, m.valor1 as Saldo, (select Date(dt_hr_rec) from movimento where cod_mov = (SELECT max(cod_mov) FROM movimento where cod_cli = c.cod_cli and cod_tipo_mov = 2)) as Compra, " +
                                           "(select Date(dt_hr_rec) from movimento where cod_mov = (SELECT max(cod_mov) FROM movimento where cod_cli = c.cod_cli and cod_tipo_mov = 3)) as Pagamento from cliente c inner join movimento m ON c.cod_cli = m.cod_cli where c.cliente_cli = 1 and c.funcionario = 0 and m.cod_mov = (SELECT max(cod_mov) FROM movimento " +
                                           "where cod_cli = c.cod_cli and cod_tipo_mov in (2, 3, 6, 13)) and m.valor1 <> 0 ORDER BY Saldo");
        }

        public DataTable FuncionariosDevedores()
        {
            // Same query as ClientesDevedores except that it requires funcionario = 1.
            return clsAcessoDados.executar("select c.cod_cli as Codigo, c.nome_cli as Nome, tel_cli as Telefone, m.valor1 as Saldo, (select Date(dt_hr_rec) from movimento where cod_mov = (SELECT max(cod_mov) FROM movimento where cod_cli = c.cod_cli and cod_tipo_mov = 2)) as Compra, " +
                                            "(select Date(dt_hr_rec) from movimento where cod_mov = (SELECT max(cod_mov) FROM movimento where cod_cli = c.cod_cli and cod_tipo_mov = 3)) as Pagamento from cliente c inner join movimento m ON c.cod_cli = m.cod_cli where c.cliente_cli = 1 and c.funcionario = 1 and m.cod_mov = (SELECT max(cod_mov) FROM movimento " +
                                            "where cod_cli = c.cod_cli and cod_tipo_mov in (2, 3, 6, 13))  and m.valor1 <> 0 ORDER BY Saldo");
        }

        public DataTable TodosNegativos()
        {
            // No client flags are checked, and only balances below zero remain.
            return clsAcessoDados.executar("select c.cod_cli as Codigo, c.nome_cli as Nome, tel_cli as Telefone, m.valor1 as Saldo, (select Date(dt_hr_rec) from movimento where cod_mov = (SELECT max(cod_mov) FROM movimento where cod_cli = c.cod_cli and cod_tipo_mov = 2)) as Compra, " +
                                           "(select Date(dt_hr_rec) from movimento where cod_mov = (SELECT max(cod_mov) FROM movimento where cod_cli = c.cod_cli and cod_tipo_mov = 3)) as Pagamento from cliente c inner join movimento m ON c.cod_cli = m.cod_cli where m.cod_mov = (SELECT max(cod_mov) FROM movimento " +
                                            "where cod_cli = c.cod_cli and cod_tipo_mov in (2, 3, 6, 13)) and m.valor1 < 0 ORDER BY Saldo");
        }


        public DataTable TodosDevedores()
        {
            return clsAcessoDados.executar("select c.cod_cli as Codigo, c.nome_cli as Nome, tel_cli as Telefone, m.valor1 as Saldo, (select Date(dt_hr_rec) from movimento where cod_mov = (SELECT max(cod_mov) FROM movimento where cod_cli = c.cod_cli and cod_tipo_mov = 2)) as Compra, " +
                                           "(select Date(dt_hr_rec) from movimento where cod_mov = (SELECT max(cod_mov) FROM movimento where cod_cli = c.cod_cli and cod_tipo_mov = 3)) as Pagamento from cliente c inner join movimento m ON c.cod_cli = m.cod_cli where m.cod_mov = (SELECT max(cod_mov) FROM movimento " +
                                           "where cod_cli = c.cod_cli and cod_tipo_mov in (2, 3, 6, 13)) and m.valor1 <> 0 ORDER BY Saldo");
        }

        //mostra todas as contas pagas somando as parcelas em questao
        public DataTable ContasPagas(string classificacoes, DateTime ini, DateTime fim)
        {
            // classificacoes is placed raw right after where, so it must be empty or a condition
            // ending in and. The payment-date range includes both ends. Grouping by installment
            // with rollup adds a final row whose Valor totals every installment in the range.
            return clsAcessoDados.executar("select c.cod_conta as cod, c.data_emissao_conta as 'Data Emissao', cc.desc_cc as Classificacao, f.nome_cli as Fornecedor, " +
                                           "SUM(valor_ci) as Valor, ci.data_pagamento_ci as 'Data Pagamento', ci.data_vencimento_ci as 'Data Vencimento', IFNULL(r.desc_reserva, 'Caixa') as Origem, ci.numero_ci as Documento, CONCAT(ci.numero_parcela_ci, '/', c.numero_parcelas_conta) as Parcela, " +
                                           "c.numero_doc_conta as 'Numero Nota', c.desc_conta as Observacao " +
                                           "from conta c inner join conta_classificacao cc on c.cod_cc = cc.cod_cc inner join conta_itens ci on c.cod_conta = ci.cod_conta left join reserva r on ci.cod_reserva = r.cod_reserva left join cliente f on c.cod_forn = f.cod_cli " +
                                           "where " + classificacoes + " ci.data_pagamento_ci between '" + FormataBD.Data(ini) + "' and '" + FormataBD.Data(fim) + "' group by ci.cod_ci with rollup");
        }

        public DataTable UltimosTitulos()
        {
            // The left join together with the is null test keeps clients that have no titulo, with
            // their title columns null. For the other clients, only the title with the latest due
            // date is kept. Rows sort by due date, then by client code.
            return clsAcessoDados.executar("select t.cod_t as 'Ultimo titulo', t.dt_vencimento_t as 'Ultimo vencimento', c.cod_cli as 'Codigo cliente', c.nome_cli as 'Nome cliente' " +
                                            "from cliente c left join titulo t on c.cod_cli = t.cod_cli where c.cliente_cli = 1 and (t.cod_t = (select cod_t from titulo where cod_cli = c.cod_cli ORDER BY dt_vencimento_t DESC LIMIT 1) or t.cod_t is null) order by 2, 3; ");
        }
    }
}
