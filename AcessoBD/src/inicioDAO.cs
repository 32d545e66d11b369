/*
 * Lists the receivable titles (tipo '0') and payable installments (tipo '1') that fall due within
 * a date range. Both are put into one column layout, and installment values are negated so that
 * payables show as negative.
 */
using System;
using System.Data;

namespace AcessoBD
{
	public class inicioDAO
	{
        public static DataTable getEventos(DateTime start, DateTime end)
        {
            // pago is the title's write-off date, or else its payment date. An installment's
            // description reads "n/total" followed by the supplier name, or the account
            // description when there is no supplier.
            return clsAcessoDados.executarNoLock("SELECT * FROM ("
            + "SELECT '0' as tipo, c.cod_cli as id, t.cod_t as subid, t.dt_vencimento_t as data, t.vlr_alterado_t as valor, CAST(CONCAT(t.descricao_t, ' ', c.nome_cli) AS CHAR) as 'desc', IFNULL(t.dt_baixa_t, t.dt_pagamento_t) as pago "
            + "FROM titulo t "
            + "INNER JOIN cliente c ON c.cod_cli = t.cod_cli "
            + "WHERE t.dt_vencimento_t BETWEEN '" + FormataBD.Data(start) + "' AND '" + FormataBD.Data(end) + "' "
            + "UNION ALL "
            + "SELECT '1', ci.cod_ci, ci.numero_parcela_ci, ci.data_vencimento_ci, -ci.valor_ci, CAST(CONCAT(ci.numero_parcela_ci, '/', c.numero_parcelas_conta, ' ', IFNULL(f.nome_cli, c.desc_conta)) AS CHAR), ci.data_pagamento_ci "
            + "FROM conta_itens ci INNER JOIN conta c ON c.cod_conta = ci.cod_conta LEFT JOIN cliente f ON c.cod_forn = f.cod_cli "
            + "WHERE ci.data_vencimento_ci BETWEEN '" + FormataBD.Data(start) + "' AND '" + FormataBD.Data(end) + "'"
            + ") AS temp ORDER BY tipo, data");
        }
    }
}
