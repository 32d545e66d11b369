/*
 * Builds the figures for the financial balance, the dashboard panels and the fiscal reports by
 * running SQL over movements, bills, accounts, stock, orders and fiscal documents for a date
 * range. Most methods splice the range into the query text through FormataBD and return the result
 * table, or pass it to BLL.dadosRelat1.Balanco to get a list. The balance methods that yield
 * several numbers read rows into out parameters instead. The ICMS, CFOP and Moeda methods share
 * the column names str1, int1, int2, str2 and flt1: day, lowest and highest document number, a
 * grouping label and a total. Every method is static and keeps no state, and each call runs its
 * own queries through clsAcessoDados.
 */
using System.Linq;

namespace AcessoBD
{
	public static class pesquisaDAO
	{
		/// <summary>
		/// Sums receipts per currency description from three parts: currency rows of movements of
		/// types 1, 2, 3, 10 and 12; those of types 6 and 9 that carry a num_abt_cx; and bills paid
		/// in the range. The movement parts filter by date and time, the bill part by date only.
		/// </summary>
		public static System.Collections.Generic.List<BLL.dadosRelat1> balancoEntradas(System.DateTime inicio, System.DateTime fim)
		{
			// UNION ALL keeps equal rows from different parts, and the outer group merges them per
			// currency. Example: currency A totals 100 in the movement parts and 40 in the bill
			// part, and the result is one row A, 140.
			return BLL.dadosRelat1.Balanco(clsAcessoDados.executar("select d, sum(v) from " + "((select mo.desc_moeda as d, sum(mm.valor) as v from movimento m inner join movimento_moeda mm on " + "m.cod_mov = mm.cod_mov inner join moeda mo on mm.cod_moeda = mo.cod_moeda " + "where m.cod_tipo_mov in (1, 2, 3, 10, 12) and m.dt_hr_rec between '" + FormataBD.DataHora(inicio) + "' and '" + FormataBD.DataHora(fim) + "' group by 1) union all " + "(select mo.desc_moeda, SUM(mm.valor) from movimento m inner join movimento_moeda mm on m.cod_mov = " + "mm.cod_mov inner join moeda mo on mm.cod_moeda = mo.cod_moeda where m.cod_tipo_mov in (6, 9) and m.dt_hr_rec between '" + FormataBD.DataHora(inicio) + "' and '" + FormataBD.DataHora(fim) + "' and m.num_abt_cx is not null GROUP BY 1) union all" + " (select m.desc_moeda, sum(t.vlr_recebido_t) from titulo t inner join moeda m on t.cod_moeda = m.cod_moeda where DATE(t.dt_pagamento_t) between '" + FormataBD.Data(inicio) + "' and '" + FormataBD.Data(fim) + "' group by 1)) as temp group by 1"));
		}
		/// <summary>
		/// Totals the bills paid in the range per account classification; the LEFT JOIN keeps bills
		/// with no classification, which fall into one group with a NULL label.
		/// </summary>
		public static System.Collections.Generic.List<BLL.dadosRelat1> balancoEntradasADMAP(System.DateTime inicio, System.DateTime fim)
		{
			return BLL.dadosRelat1.Balanco(clsAcessoDados.executar("SELECT cc.desc_cc, SUM(t.vlr_recebido_t) FROM titulo t" + " LEFT JOIN conta_classificacao cc ON t.cod_cc = cc.cod_cc" + " WHERE DATE(t.dt_pagamento_t) BETWEEN '" + FormataBD.DataHora(inicio) + "' and '" + FormataBD.DataHora(fim) + "' GROUP BY 1"));
		}
		/// <summary>
		/// Outflows: paid account instalments per classification, negated so they read as negative
		/// amounts, plus one 'Vale Fora Gaveta' row summing type 6 movements with no num_abt_cx.
		/// These are the type 6 rows that balancoEntradas leaves out. That row is not negated; its
		/// sign comes from the stored valor_movimento.
		/// </summary>
		public static System.Collections.Generic.List<BLL.dadosRelat1> balancoSaidas(System.DateTime inicio, System.DateTime fim)
		{
			return BLL.dadosRelat1.Balanco(clsAcessoDados.executar("(select cc.desc_cc, -SUM(ci.valor_ci) from conta c inner join conta_itens ci on c.cod_conta = ci.cod_conta inner join conta_classificacao cc " + "on c.cod_cc = cc.cod_cc where DATE(ci.data_pagamento_ci) between '" + FormataBD.Data(inicio) + "' and '" + FormataBD.Data(fim) + "' GROUP BY 1) union all " + "(select 'Vale Fora Gaveta', SUM(mov.valor_movimento) from movimento mov where mov.num_abt_cx is null and mov.cod_tipo_mov = 6 and mov.dt_hr_rec between '" + FormataBD.DataHora(inicio) + "' and '" + FormataBD.DataHora(fim) + "' GROUP BY 1)"));
		}
		/// <summary>
		/// Open receivables: bills due in the range with neither a payment date nor a write-off
		/// date, summed by vlr_alterado_t per classification; the inner join drops bills with no
		/// classification.
		/// </summary>
		public static System.Collections.Generic.List<BLL.dadosRelat1> balancoContasAReceber(System.DateTime inicio, System.DateTime fim)
		{
			return BLL.dadosRelat1.Balanco(clsAcessoDados.executar("select cc.desc_cc, sum(t.vlr_alterado_t) from titulo t inner join conta_classificacao cc " + "on t.cod_cc = cc.cod_cc where DATE(t.dt_vencimento_t) between '" + FormataBD.Data(inicio) + "' and '" + FormataBD.Data(fim) + "' and t.dt_pagamento_t is null and t.dt_baixa_t is null group by 1"));
		}
		/// <summary>
		/// Open payables: account instalments due in the range with no payment date, per
		/// classification. Once an instalment gets a payment date it leaves this list and shows up
		/// negated in balancoSaidas.
		/// </summary>
		public static System.Collections.Generic.List<BLL.dadosRelat1> balancoContasAPagar(System.DateTime inicio, System.DateTime fim)
		{
			return BLL.dadosRelat1.Balanco(clsAcessoDados.executar("select cc.desc_cc, sum(ci.valor_ci) from conta c inner join conta_itens ci " + "on c.cod_conta = ci.cod_conta inner join conta_classificacao cc on c.cod_cc = cc.cod_cc " + "where DATE(ci.data_vencimento_ci) between '" + FormataBD.Data(inicio) + "' and '" + FormataBD.Data(fim) + "' and ci.data_pagamento_ci is null group by 1"));
		}
		/// <summary>
		/// Values the current stock at cost and at sale price, counting only products with positive
		/// stock so negative quantities do not lower the totals, then gives the markup on cost in
		/// percent. Example: cost 200 and sale 300 give margem (300 - 200) / 200 * 100 = 50.
		/// </summary>
		public static void balancoEstoque(out decimal custo, out decimal venda, out decimal margem)
		{
			// An aggregate with no GROUP BY returns exactly one row, so Rows[0] exists even with
			// no stock; the sums are then NULL.
			System.Data.DataTable dataTable = clsAcessoDados.executar("select sum(p.preco_cst_prod * e.estoque_prod), sum(p.preco_vnd_prod * e.estoque_prod) from produto p inner join estoque e on p.cod_prod = e.cod_prod where e.estoque_prod > 0");
			// A NULL sum turns into an empty string, TryParse fails and the out value is 0; the
			// same holds for venda.
			decimal.TryParse(dataTable.Rows[0][0].ToString(), out custo);
			decimal.TryParse(dataTable.Rows[0][1].ToString(), out venda);
			// Zero cost, which includes the empty-stock case, would divide by zero, so margem is 0
			// then.
			if (custo > decimal.Zero)
			{
				margem = (venda - custo) / custo * 100m;
				return;
			}
			margem = default(decimal);
		}
		/// <summary>
		/// Tab figures: the Marcado and Quitado totals within the range, then the sums of positive
		/// and of negative balances as of the end of the range. The two queries run one after the
		/// other into separate out values.
		/// </summary>
		public static void balancoCorrentista(System.DateTime inicio, System.DateTime fim, out decimal marcado, out decimal quitado, out decimal saldoNegativo, out decimal saldoPositivo)
		{
			// Every out parameter must be assigned on all paths, and the later TryParse calls only
			// run for labels the queries return.
			marcado = (quitado = (saldoNegativo = (saldoPositivo = decimal.Zero)));
			// Type 6 currency rows count as Marcado and type 3 as Quitado; type 3 keeps the sign
			// of mm.valor, type 6 takes its absolute value. Types 2 and 13 add their absolute
			// valor_movimento as Marcado and Quitado. The LEFT JOIN keeps type 3 or 6 movements
			// with no currency row, with a NULL valor that SUM skips.
			System.Data.DataTable dataTable = clsAcessoDados.executar("SELECT op, SUM(valor) FROM (SELECT IF(m.cod_tipo_mov = 6, 'Marcado', 'Quitado') as op, IF(m.cod_tipo_mov = 3, mm.valor, ABS(mm.valor)) as valor FROM movimento m LEFT JOIN movimento_moeda mm on m.cod_mov = mm.cod_mov WHERE m.cod_tipo_mov IN (3, 6) AND DATE(m.dt_hr_rec) BETWEEN '" + FormataBD.Data(inicio) + "' AND '" + FormataBD.Data(fim) + "' UNION ALL SELECT IF(m.cod_tipo_mov = 2, 'Marcado', 'Quitado') as op, ABS(m.valor_movimento) as valor FROM movimento m WHERE m.cod_tipo_mov IN (2, 13) AND DATE(m.dt_hr_rec) BETWEEN '" + FormataBD.Data(inicio) + "' AND '" + FormataBD.Data(fim) + "') AS temp GROUP BY 1");
			// Rows are read by label, so a range with only one of them leaves the other at zero.
			foreach (System.Data.DataRow row in dataTable.Rows)
			{
				// Any label other than Marcado is read as quitado; the query only yields these
				// two.
				if (row[0].ToString() == "Marcado")
					decimal.TryParse(row[1].ToString(), out marcado);
				else
					decimal.TryParse(row[1].ToString(), out quitado);
			}
			// The balance comes from each customer's latest tab movement, the highest cod_mov with
			// a date up to the end of the range (valor1 is the balance after it).
			MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand("SELECT IF(m.valor1 > 0, 'saldoPositivo', 'saldoNegativo'), SUM(m.valor1) FROM movimento m INNER JOIN( SELECT MAX(cod_mov) as mov FROM movimento WHERE cod_tipo_mov IN(2, 3, 6, 13) AND DATE(dt_hr_rec) <= ?Fim GROUP BY cod_cli) t ON m.cod_mov = t.mov GROUP BY 1");
			// Only the end date is bound, so the balances cover all history up to fim and inicio
			// plays no part; fim.Date matches the DATE(dt_hr_rec) comparison.
			cmd.Parameters.AddWithValue("?Fim", fim.Date);
			dataTable = clsAcessoDados.executar(cmd);
			foreach (System.Data.DataRow row in dataTable.Rows)
			{
				// A valor1 of exactly 0 falls under saldoNegativo through the IF and adds nothing.
				if (row[0].ToString() == "saldoNegativo")
					decimal.TryParse(row[1].ToString(), out saldoNegativo);
				else
					decimal.TryParse(row[1].ToString(), out saldoPositivo);
			}
		}
		/// <summary>
		/// Sales summary: people served, average ticket per person, average item count per person,
		/// and the average span between the first and last item of an order as text. The people
		/// count from the first query is the divisor for the second, so the queries must run in
		/// this order.
		/// </summary>
		public static void balancoInformacoes(System.DateTime inicio, System.DateTime fim, out decimal numeroPedido, out decimal ticketMedio, out decimal itensMedio, out string tempoMedio)
		{
			numeroPedido = (ticketMedio = (itensMedio = decimal.Zero));
			tempoMedio = string.Empty;
			// An order with a NULL numero_pessoas_ped counts as one person; a stored 0 adds
			// nothing here, while painelTicketMedio turns 0 into 1.
			System.Data.DataTable dataTable = clsAcessoDados.executar("select sum(IFNULL(p.numero_pessoas_ped, 1)) numPed, sum(p.total_alt_ped) totalPed from movimento m inner join pedido p on m.num_seq_ped = p.num_seq_ped where " + BLL.movimento.Venda + " and " + BLL.movimento.DateBetween(inicio, fim));
			if (dataTable.Rows.Count > 0)
			{
				decimal.TryParse(dataTable.Rows[0][0].ToString(), out numeroPedido);
				decimal.TryParse(dataTable.Rows[0][1].ToString(), out ticketMedio);
				// Example: 10 people and a total of 250 give ticketMedio 25. With no sales, both
				// values stay 0 and no division happens.
				if (numeroPedido > decimal.Zero)
				{
					ticketMedio /= numeroPedido;
				}
			}
			// Counts the item rows of the same sale orders; with no GROUP BY this yields one row,
			// 0 when nothing matches. Example: 30 items over 10 people give itensMedio 3.
			dataTable = clsAcessoDados.executar("select count(i.id) from movimento m inner join pedido p on m.num_seq_ped = p.num_seq_ped inner join itens i " + "on p.num_seq_ped = i.num_seq_ped where " + BLL.movimento.Venda + " and " + BLL.movimento.DateBetween(inicio, fim));
			if (dataTable.Rows.Count > 0)
			{
				decimal.TryParse(dataTable.Rows[0][0].ToString(), out itensMedio);
				if (numeroPedido > decimal.Zero)
				{
					itensMedio /= numeroPedido;
				}
			}
			// For each order, the minutes between its first and last non-deleted item in the
			// range, averaged over orders; IFNULL gives 0 when there are no orders.
			dataTable = clsAcessoDados.executar("select IFNULL(AVG(minutos), 0) from (select TIMESTAMPDIFF(MINUTE, min(i.dt_hr_it), max(i.dt_hr_it)) as minutos from " + "itens i where " + BLL.item.DateHoraBetween(inicio, fim) + " and i.deleta_it = 0 group by i.num_seq_ped) as temp");
			if (dataTable.Rows.Count > 0)
			{
				// The cast drops fractions. Example: 65.7 minutes becomes 65, shown as 65 / 60 =
				// 01 and 65 % 60 = 05, "01h 05min".
				int num = (int)System.Convert.ToDecimal(dataTable.Rows[0][0]);
				tempoMedio = (num / 60).ToString("00") + "h " + (num % 60).ToString("00") + "min";
			}
		}
		/// <summary>
		/// Average ticket per weekday. The inner query sums non-deleted item totals per sale order
		/// and takes its first item time as the order date, with a 0 or NULL person count taken as
		/// 1. The outer query groups by FormataBD.DiaSemana of that date and divides total sales by
		/// total people. Example: Monday orders of 100 for 2 people and 60 for 1 give 160 / 3 =
		/// 53.33.
		/// </summary>
		public static System.Data.DataTable painelTicketMedio(System.DateTime inicio, System.DateTime fim)
		{
			return clsAcessoDados.executarNoLock("SELECT " + FormataBD.DiaSemana("t.data") + ", ROUND(SUM(t.total) / SUM(t.noc), 2) as Valor FROM (SELECT MIN(itens.dt_hr_it) as data, SUM(itens.total_final_it) as total, IF(pedido.numero_pessoas_ped IS NULL OR pedido.numero_pessoas_ped = 0, 1, pedido.numero_pessoas_ped) as noc FROM itens INNER JOIN pedido ON itens.num_seq_ped = pedido.num_seq_ped INNER JOIN movimento m ON m.num_seq_ped = pedido.num_seq_ped WHERE " + BLL.movimento.Venda + " AND itens.deleta_it = 0 AND DATE(itens.dt_hr_it) BETWEEN '" + FormataBD.Data(inicio) + "' AND '" + FormataBD.Data(fim) + "' GROUP BY itens.num_seq_ped) AS t GROUP BY 1");
		}
		/// <summary>
		/// Top eight products by summed quantity, leaving out rows with vinculado_add_it set; ties
		/// at eighth place are cut by LIMIT in the order the database returns them.
		/// </summary>
		public static System.Data.DataTable painelProdutos8MaisVendidos(System.DateTime inicio, System.DateTime fim)
		{
			return clsAcessoDados.executarNoLock("select i.desc_prod as Produto, sum(i.qtd_it) as Quantidade from movimento m inner join itens i on m.num_seq_ped = i.num_seq_ped where " + BLL.movimento.VendaDevolucaoItens + " and " + BLL.movimento.DateBetween(inicio, fim) + " and i.vinculado_add_it = 0  group by 1 order by 2 desc limit 8");
		}
		/// <summary>
		/// Sales per employee, labelled by first name and usuario_cli. Deleted items add 0 but
		/// still keep the employee's row, so an employee whose items were all deleted shows 0.
		/// </summary>
		public static System.Data.DataTable painelVendasPorFunc(System.DateTime inicio, System.DateTime fim)
		{
			return clsAcessoDados.executarNoLock("select CONCAT(SUBSTRING_INDEX(c.nome_cli, ' ', 1), ' - ', c.usuario_cli) as Funcionario, sum(if(i.deleta_it = 0, total_final_it, 0)) as Venda from movimento m inner join itens i on m.num_seq_ped = i.num_seq_ped inner join cliente c on c.cod_cli = i.cod_func where " + BLL.movimento.VendaDevolucao + " and " + BLL.movimento.DateBetween(inicio, fim) + " group by 1 order by 2 desc");
		}
		/// <summary>
		/// Daily money in and out. Currency rows of movement types 1, 2, 3, 6, 9 and 10 and paid
		/// bills are tagged E, paid account instalments S; conditional sums split them into one row
		/// per calendar date, shown as dd/mm.
		/// </summary>
		public static System.Data.DataTable painelEntradaSaida(System.DateTime inicio, System.DateTime fim)
		{
			return clsAcessoDados.executarNoLock("select DATE_FORMAT(t.dt, '%d/%m') as 'Data', sum(if(t.op = 'E', t.vl, 0)) as Entrada, sum(if(t.op = 'S', t.vl, 0)) as Saida from" + "(select 'E' as op, m.dt_hr_rec as dt, mm.valor as vl from movimento m inner join movimento_moeda mm" + " on m.cod_mov = mm.cod_mov where m.cod_tipo_mov in (1, 2, 3, 6, 9, 10) and DATE(m.dt_hr_rec) between '" + FormataBD.Data(inicio) + "' and '" + FormataBD.Data(fim) + "' union all select 'E', t.dt_pagamento_t, t.vlr_recebido_t from titulo t where DATE(t.dt_pagamento_t) between '" + FormataBD.Data(inicio) + "' and '" + FormataBD.Data(fim) + "' union all select 'S', ci.data_pagamento_ci, ci.valor_ci from conta c inner join conta_itens ci on " + "c.cod_conta = ci.cod_conta where DATE(ci.data_pagamento_ci) between '" + FormataBD.Data(inicio) + "' and '" + FormataBD.Data(fim) + "') as t group by DATE(t.dt)");
		}
		/// <summary>
		/// ICMS breakdown of NFC-e per day: notes with status Autorizada or Offline, non-deleted
		/// items with positive quantity, grouped by emission date and the CST label. The rate goes
		/// on a second line of str2 only when it is non-zero.
		/// </summary>
		public static System.Data.DataTable NFCe_ICMS(System.DateTime inicio, System.DateTime fim)
		{
			// The movimento join adds no column; it keeps only notes whose order has a movement.
			return clsAcessoDados.executar("select DATE(s.dhEmi) as str1, min(s.numero) as 'int1', max(s.numero) as 'int2', " + "concat('CST: ', i.icms_cst, if(i.icms_alq = 0, '', concat('\r\nALQ: ', i.icms_alq))) as str2, " + "sum(i.total_final_it) as flt1 from nfce s inner join pedido p ON s.num_seq_ped = " + "p.num_seq_ped inner join movimento m on p.num_seq_ped = m.num_seq_ped inner join itens i ON p.num_seq_ped" + " = i.num_seq_ped where i.deleta_it = 0 and i.qtd_it > 0 and s.status in ('Autorizada', 'Offline') and " + "DATE(s.dhEmi) between '" + FormataBD.Data(inicio) + "' and '" + FormataBD.Data(fim) + "' group by 1, 4");
		}
		/// <summary>
		/// Same breakdown for SAT CF-e, leaving out rows with cancelamento or cancelado set. The
		/// filter falls back to the movement date when data_emissao is NULL, while str1 still takes
		/// DATE(data_emissao), so those rows group under a NULL day.
		/// </summary>
		public static System.Data.DataTable SAT_ICMS(System.DateTime inicio, System.DateTime fim)
		{
			return clsAcessoDados.executar("select DATE(s.data_emissao) as str1, min(s.cfe_numero) as 'int1', max(s.cfe_numero) as 'int2', " + "concat('CST: ', i.icms_cst, if(i.icms_alq = 0, '', concat('\r\nALQ: ', i.icms_alq))) as str2, " + "sum(i.total_final_it) as flt1 from sat_cfe s inner join pedido p ON s.num_seq_ped = " + "p.num_seq_ped inner join movimento m on p.num_seq_ped = m.num_seq_ped inner join itens i ON p.num_seq_ped" + " = i.num_seq_ped where i.deleta_it = 0 and i.qtd_it > 0 and s.cancelamento = 0 and s.cancelado = 0 and " + "DATE(IFNULL(s.data_emissao, m.dt_hr_rec)) between '" + FormataBD.Data(inicio) + "' and '" + FormataBD.Data(fim) + "' group by 1, 4");
		}
		/// <summary>
		/// NF-e item value is total minus discount plus freight plus other, negated when
		/// finalidade_nfe is 4. Example: 100 - 10 + 5 + 0 = 95, or -95 for purpose 4.
		/// </summary>
		public static System.Data.DataTable NFe_ICMS(System.DateTime inicio, System.DateTime fim)
		{
			return clsAcessoDados.executar("SELECT DATE(n.dt_emissao_nfe) as str1, MIN(n.numero_nfe) as 'int1', MAX(n.numero_nfe) as 'int2', " + "CONCAT('CST: ', i.icms_cst, IF(i.icms_alq = 0, '', CONCAT('\r\nALQ: ', i.icms_alq))) as str2, " + "SUM((i.valor_total_nfei - i.desconto_nfei + i.frete_nfei + i.outro_nfei) * if(n.finalidade_nfe = 4, -1, 1)) as flt1 " + "FROM nota_fiscal_eletronica n INNER JOIN nota_fiscal_eletronica_itens i on n.cod_nfe = i.cod_nfe " + "WHERE n.situacao_nfe = 'Autorizada' AND DATE(n.dt_emissao_nfe) BETWEEN '" + FormataBD.Data(inicio) + "' and '" + FormataBD.Data(fim) + "' GROUP BY 1, 4");
		}
		/// <summary>
		/// Same filters as NFCe_ICMS, grouped by the item's cfop_estadual.
		/// </summary>
		public static System.Data.DataTable NFCe_CFOP(System.DateTime inicio, System.DateTime fim)
		{
			return clsAcessoDados.executar("select DATE(s.dhEmi) as str1, min(s.numero) as 'int1', max(s.numero) as 'int2', " + "i.cfop_estadual as str2, sum(i.total_final_it) as flt1 from nfce s inner join pedido p ON s.num_seq_ped = " + "p.num_seq_ped inner join movimento m on p.num_seq_ped = m.num_seq_ped inner join itens i ON p.num_seq_ped" + " = i.num_seq_ped where i.deleta_it = 0 and i.qtd_it > 0 and s.status in ('Autorizada', 'Offline') and " + "DATE(s.dhEmi) between '" + FormataBD.Data(inicio) + "' and '" + FormataBD.Data(fim) + "' group by 1, 4");
		}
		/// <summary>
		/// Unlike SAT_ICMS, there is no movimento join and the date filter uses data_emissao alone,
		/// so CF-e with no emission date are left out.
		/// </summary>
		public static System.Data.DataTable SAT_CFOP(System.DateTime inicio, System.DateTime fim)
		{
			return clsAcessoDados.executar("select DATE(s.data_emissao) as str1, min(s.cfe_numero) as 'int1', max(s.cfe_numero) as 'int2', " + "i.cfop_estadual as str2, sum(i.total_final_it) as flt1 from sat_cfe s inner join pedido p ON s.num_seq_ped = " + "p.num_seq_ped inner join itens i ON p.num_seq_ped" + " = i.num_seq_ped where i.deleta_it = 0 and i.qtd_it > 0 and s.cancelamento = 0 and s.cancelado = 0 and " + "DATE(s.data_emissao) between '" + FormataBD.Data(inicio) + "' and '" + FormataBD.Data(fim) + "' group by 1, 4");
		}
		/// <summary>
		/// The CFOP is cfop_estadual when identificador_operacao_nfe is 1 or cfop_federal is empty,
		/// otherwise cfop_federal; values and signs follow NFe_ICMS.
		/// </summary>
		public static System.Data.DataTable NFe_CFOP(System.DateTime inicio, System.DateTime fim)
		{
			return clsAcessoDados.executar("SELECT DATE(n.dt_emissao_nfe) as str1, MIN(n.numero_nfe) as 'int1', MAX(n.numero_nfe) as 'int2', " + "IF(n.identificador_operacao_nfe = 1 OR i.cfop_federal = '', i.cfop_estadual, i.cfop_federal) as str2, " + "SUM((i.valor_total_nfei - i.desconto_nfei + i.frete_nfei + i.outro_nfei) * if(n.finalidade_nfe = 4, -1, 1)) as flt1 " + "FROM nota_fiscal_eletronica n INNER JOIN nota_fiscal_eletronica_itens i on n.cod_nfe = i.cod_nfe " + "WHERE n.situacao_nfe = 'Autorizada' AND DATE(n.dt_emissao_nfe) BETWEEN '" + FormataBD.Data(inicio) + "' and '" + FormataBD.Data(fim) + "' GROUP BY 1, 4");
		}
		/// <summary>
		/// Payment summary per day of the authorised NF-e, from the payments each one keeps
		/// (tPag;vPag;xPag, as nfe.PagamentosPipe), one row per fiscal payment code. Purpose 4
		/// documents count negative.
		/// </summary>
		public static System.Data.DataTable NFe_Moeda(System.DateTime inicio, System.DateTime fim)
		{
			// Only the raw pagamentos text is fetched; it is split, grouped and summed in C#
			// below.
			MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand("SELECT DATE(n.dt_emissao_nfe) AS dia, n.numero_nfe, n.finalidade_nfe, n.pagamentos " +
				"FROM nota_fiscal_eletronica n WHERE n.situacao_nfe = 'Autorizada' AND DATE(n.dt_emissao_nfe) BETWEEN ?Inicio AND ?Fim");
			// Bound as dates, so BETWEEN on DATE(dt_emissao_nfe) covers whole days from inicio to
			// fim.
			cmd.Parameters.AddWithValue("?Inicio", inicio.Date);
			cmd.Parameters.AddWithValue("?Fim", fim.Date);
			// Each note expands into one element per getDataArray entry: s[0] is the payment code,
			// s[1] the value read through nfePagamento. A note with no entries adds nothing.
			// Example: note 10 with X 50 and Y 30 and note 11 with X 20 on the same day give X
			// 10–11 70 and Y 10–10 30.
			var dias = from System.Data.DataRow n in clsAcessoDados.executar(cmd).Rows
					   from s in BLL.util.getDataArray(n["pagamentos"].ToString())
					   group new { numero = System.Convert.ToInt32(n["numero_nfe"]), valor = new BLL.nfePagamento(s[0], s[1], string.Empty).VPag * (n["finalidade_nfe"].ToString() == "4" ? -1 : 1) }
					   by new { dia = System.Convert.ToDateTime(n["dia"]), tPag = s[0] };
			// Same column names and order as the SQL-built reports of this class.
			System.Data.DataTable tab = new System.Data.DataTable();
			tab.Columns.Add("str1", typeof(System.DateTime));
			tab.Columns.Add("int1", typeof(int));
			tab.Columns.Add("int2", typeof(int));
			tab.Columns.Add("str2", typeof(string));
			tab.Columns.Add("flt1", typeof(decimal));
			// The grouping runs as this loop enumerates dias; when nothing matches, the table
			// comes back empty with its columns set.
			foreach (var g in dias)
				tab.Rows.Add(g.Key.dia, g.Min(p => p.numero), g.Max(p => p.numero), g.Key.tPag, g.Sum(p => p.valor));
			return tab;
		}
		/// <summary>
		/// NFC-e payments per day from three unioned parts. Type 2 and 10 movements give
		/// 'Correntista' (full valor_movimento) and 'Crediario' (valor_movimento minus valor1).
		/// Currency rows of types 1, 2 and 10 appear under each currency description. A negative
		/// 'TROCA' line per note sums items with negative quantity. The outer query groups by day
		/// and label.
		/// </summary>
		public static System.Data.DataTable NFCe_Moeda(System.DateTime inicio, System.DateTime fim)
		{
			// Example for Crediario: valor_movimento 300 and valor1 100 add 200.
			return clsAcessoDados.executar("SELECT DATE(dt) AS str1, MIN(num) AS 'int1', MAX(num) AS 'int2', des str2, SUM(vlr) AS flt1 FROM " + "(SELECT s.dhEmi AS dt, s.numero AS num, IF(m.cod_tipo_mov = 2, 'Correntista', 'Crediario') AS des, IF(m.cod_tipo_mov = 2, m.valor_movimento, m.valor_movimento - m.valor1) AS vlr FROM nfce s" + " INNER JOIN pedido p ON s.num_seq_ped = p.num_seq_ped INNER JOIN movimento m ON p.num_seq_ped = m.num_seq_ped " + "WHERE m.cod_tipo_mov IN (2 , 10) AND s.status " + "IN ('Autorizada' , 'Offline') AND DATE(s.dhEmi) BETWEEN '" + FormataBD.Data(inicio) + "' and '" + FormataBD.Data(fim) + "' UNION ALL " + "SELECT s.dhEmi, s.numero, mo.desc_moeda, mm.valor FROM nfce s INNER JOIN pedido p ON s.num_seq_ped = p.num_seq_ped " + "INNER JOIN movimento m ON p.num_seq_ped = m.num_seq_ped INNER JOIN movimento_moeda mm ON m.cod_mov = mm.cod_mov " + "INNER JOIN moeda mo ON mm.cod_moeda = mo.cod_moeda WHERE m.cod_tipo_mov IN (1 , 2, 10) AND s.status " + "IN ('Autorizada' , 'Offline') AND DATE(s.dhEmi) BETWEEN '" + FormataBD.Data(inicio) + "' and '" + FormataBD.Data(fim) + "' UNION ALL select DATE(s.dhEmi), s.numero, 'TROCA', " + "sum(i.total_final_it) * -1 from nfce s inner join pedido p ON s.num_seq_ped = p.num_seq_ped inner " + "join movimento m on p.num_seq_ped = m.num_seq_ped inner join itens i ON p.num_seq_ped = i.num_seq_ped where " + "i.deleta_it = 0 and i.qtd_it < 0 and s.status in ('Autorizada', 'Offline') and DATE(s.dhEmi) between '" + FormataBD.Data(inicio) + "' and '" + FormataBD.Data(fim) + "' GROUP BY 1, 2) AS temp GROUP BY 1, 4");
		}
		/// <summary>
		/// Same three parts for SAT CF-e without cancelled ones; only the TROCA part falls back to
		/// the movement date when data_emissao is NULL.
		/// </summary>
		public static System.Data.DataTable SAT_Moeda(System.DateTime inicio, System.DateTime fim)
		{
			return clsAcessoDados.executar("SELECT DATE(dt) AS str1, MIN(num) AS 'int1', MAX(num) AS 'int2', des str2, SUM(vlr) AS flt1 FROM " + "(SELECT s.data_emissao AS dt, s.cfe_numero AS num, IF(m.cod_tipo_mov = 2, 'Correntista', 'Crediario') AS des, IF(m.cod_tipo_mov = 2, m.valor_movimento, m.valor_movimento - m.valor1) AS vlr FROM sat_cfe s" + " INNER JOIN pedido p ON s.num_seq_ped = p.num_seq_ped INNER JOIN movimento m ON p.num_seq_ped = m.num_seq_ped " + "WHERE m.cod_tipo_mov IN (2 , 10) AND s.cancelamento = 0 AND s.cancelado = 0 AND DATE(s.data_emissao) BETWEEN '" + FormataBD.Data(inicio) + "' and '" + FormataBD.Data(fim) + "' UNION ALL " + "SELECT s.data_emissao, s.cfe_numero, mo.desc_moeda, mm.valor FROM sat_cfe s INNER JOIN pedido p ON s.num_seq_ped = p.num_seq_ped " + "INNER JOIN movimento m ON p.num_seq_ped = m.num_seq_ped INNER JOIN movimento_moeda mm ON m.cod_mov = mm.cod_mov " + "INNER JOIN moeda mo ON mm.cod_moeda = mo.cod_moeda WHERE m.cod_tipo_mov IN (1 , 2, 10) AND s.cancelamento = 0 AND s.cancelado = 0 AND DATE(s.data_emissao) BETWEEN '" + FormataBD.Data(inicio) + "' and '" + FormataBD.Data(fim) + "' UNION ALL select DATE(s.data_emissao), s.cfe_numero, 'TROCA', " + "sum(i.total_final_it) * -1 from sat_cfe s inner join pedido p ON s.num_seq_ped = p.num_seq_ped inner " + "join movimento m on p.num_seq_ped = m.num_seq_ped inner join itens i ON p.num_seq_ped = i.num_seq_ped where " + "i.deleta_it = 0 and i.qtd_it < 0 and s.cancelamento = 0 and s.cancelado = 0 and DATE(IFNULL(s.data_emissao, m.dt_hr_rec)) between '" + FormataBD.Data(inicio) + "' and '" + FormataBD.Data(fim) + "' GROUP BY 1, 2) AS temp GROUP BY 1, 4");
		}
		/// <summary>
		/// One row per authorised NF-e with the client's CPF and name and nat_ope_nfe, the total
		/// negated when finalidade_nfe is 4; the inner join drops notes with no matching client.
		/// </summary>
		public static System.Data.DataTable NFe_Data(System.DateTime inicio, System.DateTime fim)
		{
			return clsAcessoDados.executar("SELECT n.numero_nfe as 'int1', n.serie_nfe as 'int2', DATE(n.dt_emissao_nfe) as str1, c.cpf_cli as str4, c.nome_cli as str2, n.nat_ope_nfe as str3, n.valor_total_nfe * if(n.finalidade_nfe = 4, -1, 1) as flt1 FROM nota_fiscal_eletronica n INNER JOIN cliente c on n.cod_cli = c.cod_cli WHERE n.situacao_nfe = 'Autorizada' AND DATE(n.dt_emissao_nfe) BETWEEN '" + FormataBD.Data(inicio) + "' and '" + FormataBD.Data(fim) + "'");
		}
		/// <summary>
		/// Every sat_cfe row whose data_emissao lies between the two instants, time included and
		/// with no cancellation filter, turned into objects by retornaSAT_CFes.
		/// </summary>
		public static System.Collections.Generic.List<BLL.sat_cfe> SAT_List(System.DateTime inicio, System.DateTime fim)
		{
			return BLL.sat_cfe.retornaSAT_CFes(clsAcessoDados.executar("SELECT * FROM sat_cfe WHERE data_emissao BETWEEN '" + FormataBD.DataHora(inicio) + "' and '" + FormataBD.DataHora(fim) + "'"));
		}
	}
}
