/*
 * Keeps orders that arrive from external partners in pedido_integrador and turns them into local
 * orders through a stored procedure. It also spreads a partner's discounts over the local items
 * and feeds event lists and reports. CriaPedidoIntegrador gives the record its local order number
 * and movement. DescontoIntegrador then works on that movement's order, so it needs the local
 * order to exist first. Cria stores the incoming order and returns its new id, while Evento and
 * Cancela look the row up by partner and reference.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BLL;
using iFood;

namespace AcessoBD
{
	public static class pedidoIntegradorDAO
	{
        /// <summary>
        /// Returns the codes of active products that are not raw materials. An empty result gives
        /// an empty list.
        /// </summary>
        public static List<long> CodigosProdutos()
        {
            DataTable dt = clsAcessoDados.executar("select cod_prod as 'long' from produto where stt_prod = 1 and materia_prima_prod = 0");

            List<long> list = new List<long>();
            foreach (DataRow dr in dt.Rows)
                list.Add(Convert.ToInt64(dr[0]));
            return list;
        }

        /// <summary>
        /// When several clients share the phone number, the first row returned is used. The method
        /// returns null when there is no match.
        /// </summary>
        public static cliente retornaClienteTelefone(string telefone)
        {
            DataTable dt = clsAcessoDados.executar("select * from cliente where tel_cli = '" + FormataBD.Escapa(telefone) + "'");
            if (dt.Rows.Count > 0)
                return cliente.retornaCliente(dt.Rows[0]);
            else
                return null;
        }

        public static cliente retornaClienteNCarteira(string id)
        {
            DataTable dt = clsAcessoDados.executar("select * from cliente where numero_carteira = '" + FormataBD.Escapa(id) + "'");
            if (dt.Rows.Count > 0)
                return cliente.retornaCliente(dt.Rows[0]);
            else
                return null;
        }

        public static List<pedidoIntegrador> retornaPedidos(int num_seq_ped)
        {
            return pedidoIntegrador.retornaPedidoIntegrador(clsAcessoDados.executar("select * from pedido_integrador where num_seq_ped = " + num_seq_ped.ToString()));
        }

        /// <summary>
        /// The identifier is cut to its first 38 characters before it is sent. The procedure's
        /// outputs are checked in order: a message other than "ok" throws, an order number of 0
        /// throws, and a missing movement throws. Num_seq_ped is already set on pi when the last
        /// check fails.
        /// </summary>
        public static void CriaPedidoIntegrador(string abertura, cliente cli, int cmd, bool cmdFecha, int delivery, string ident, string createTable, string valuesInsert, decimal total, string cpf, string obs, string pagamentos, pedidoIntegrador pi)
        {
            if (ident.Length > 38)
                ident = ident.Substring(0, 38);

            Procedure sp = new Procedure("sp_pedido_integrador");
            sp.AddIn("?pedIntId", pi.Id);
            sp.AddIn("?abt", abertura);
            sp.AddIn("?func", 1);
            // A missing client is passed as null.
            sp.AddIn("?cli", cli == null ? null : cli.Cod_cli.ToString());
            sp.AddIn("?cmd", cmd);
            sp.AddIn("?cmdFecha", cmdFecha ? 1 : 0);
            sp.AddIn("?delivery", delivery);
            sp.AddIn("?ident", ident);
            sp.AddIn("?createTable", createTable);
            sp.AddIn("?valuesInsert", valuesInsert);
            sp.AddIn("?total", total);
            sp.AddIn("?cpf", cpf);
            sp.AddIn("?obs", obs);
            sp.AddIn("?mov_moeda", pagamentos);
            sp.AddOut("?nsp", MySql.Data.MySqlClient.MySqlDbType.Int32);
            sp.AddOut("?msg", MySql.Data.MySqlClient.MySqlDbType.String);
            clsAcessoDados.executaStoredProcedure(sp.cmd);

            string msg = sp.Get("?msg").ToString();
            if (msg != "ok")
                throw new Exception("Erro ao integrar pedido!\r\n" + msg);                        

            pi.Num_seq_ped = Convert.ToInt32(sp.Get("?nsp"));
            if (pi.Num_seq_ped == 0)
                throw new Exception("Erro ao integrar pedido!\r\nNSP igual a zero");

            pi.ObjMovimento = caixaDAO.getMovimentoPedidoIntegrador(pi.Num_seq_ped);
            if (pi.ObjMovimento == null)
                throw new Exception("Erro ao integrar pedido!\r\nobjMovimento igual a null");
        }

        /// <summary>
        /// For each benefit, chooses the target local items and splits the benefit's total value
        /// among them, sharing it by gross value. It works only on items of this partner order
        /// whose gross total is above zero.
        /// </summary>
        public static void DescontoIntegrador(Order o)
        {
            pedido p = o.pedidoIntegrador.ObjMovimento.ObjPedido;
            List<item> itens = p.getItensAll();

            List<item> itensDeletado = itens.Where(i => i.PedIntId == o.pedidoIntegrador.Id && i.Total_bruto_it > decimal.Zero).ToList();
            List<item> itensHasDesconto = new List<item>();

            foreach (Benefit b in o.benefits)
            {
                List<item> itensDesconto = null;
                if (b.target == "DELIVERY_FEE")
                {
                    itensDesconto = itensDeletado.Where(i => i.Desc_prod == "TAXA DE ENTREGA").ToList();
                }
                else if (b.target == "CART")
                {
                    itensDesconto = itensDeletado.Where(i => i.Desc_prod != "TAXA DE ENTREGA").Where(i => i.Desc_prod != "TAXA ADICIONAL").ToList();
                }
                else if (b.target == "ITEM" || b.target == "PROGRESSIVE_DISCOUNT_ITEM")
                {
                    // An item benefit takes the first local item whose quantity and gross total
                    // both match the partner item whose index equals the benefit's targetId.
                    Item item = o.items.Find(i => i.index == b.targetId);
                    itensDesconto = itensDeletado.Where(i => i.getQtd() == item.quantity && i.Total_bruto_it == item.Total).Take(1).ToList();
                }

                // The items are sorted in ascending order so that the largest item, which comes
                // last, absorbs the rounding remainder.
                itensDesconto = itensDesconto.OrderBy(i => i.Total_bruto_it).ToList();
                itensHasDesconto.AddRange(itensDesconto);

                // The share base is always the sum of the non-fee items, whatever the target. With
                // a single target item, only the last-item branch runs, so that item takes the
                // whole value.
                decimal soma = itensDeletado.Where(i => i.Desc_prod != "TAXA DE ENTREGA").Where(i => i.Desc_prod != "TAXA ADICIONAL").Sum(i => i.Total_bruto_it);
                // The discount is the sum of the merchant, external and partner sponsorship
                // amounts.
                decimal valorDesconto = b.sponsorshipValues.MERCHANT + b.sponsorshipValues.EXTERNAL + b.sponsorshipValues.IFOOD;
                decimal valorDescontoTemp = valorDesconto;
                for (int contItem = 0; contItem < itensDesconto.Count; contItem++)
                {
                    item i = itensDesconto[contItem];
                    i.Tipo_alt_it = "D$";

                    // The last item gets whatever is left, so the shares add up exactly to the
                    // discount. For example, a discount of 10 on items of 20 and 30 gives
                    // round(20/50 × 10) = 4.00 to the first item and 6.00 to the last.
                    if (contItem == itensDesconto.Count - 1)
                    {
                        i.Valor_alt_it = -valorDescontoTemp;
                        // Total_alt_it is reduced rather than reset, so several benefits on the
                        // same item add up.
                        i.Total_alt_it -= valorDescontoTemp;
                        i.Total_final_it = i.Total_alt_it;
                    }
                    else
                    {
                        decimal x = Math.Round((i.Total_bruto_it / soma) * valorDesconto, 2);
                        i.Valor_alt_it = -x;
                        i.Total_alt_it -= x;
                        i.Total_final_it = i.Total_alt_it;
                        valorDescontoTemp -= x;
                    }
                }
            }

            // The order's gross and altered totals are recomputed from every item's altered total,
            // but only the discounted items are saved.
            if (itensHasDesconto.Count > 0)
            {
                p.Total_bruto_ped = p.Total_alt_ped = itens.Sum(i => i.Total_alt_it);
                pdvDAO.updateItens(p, itensHasDesconto);
            }
        }

        /// <summary>
        /// Takes the partner's orders dated within the last six hours, plus any order scheduled
        /// after that point, including ones scheduled in the future.
        /// </summary>
        public static List<Order> UltimosEventos(pedidoIntegrador.Parceiro parceiro)
        {
            DateTime agora = DateTime.Now;
            DateTime segundEspec = agora.AddHours(-6);

            List<pedidoIntegrador> lista = pedidoIntegrador.retornaPedidoIntegrador(clsAcessoDados.executar("select * from pedido_integrador where integrador = " + ((int)parceiro).ToString() + " and (data between '" + FormataBD.DataHora(segundEspec) + "' and '" + FormataBD.DataHora(agora) + "' or agendamento > '" + FormataBD.DataHora(segundEspec) + "')"));
            return lista.Select(pi => pi.Order).ToList();
        }

        public static Order GetOrder(pedidoIntegrador.Parceiro parceiro, Event e)
        {
            // The event's correlationId is matched against the stored reference, and the first
            // matching row is used.
            DataTable dt = clsAcessoDados.executar("select * from pedido_integrador where integrador = " + ((int)parceiro).ToString() + " and referencia = '" + FormataBD.Escapa(e.correlationId) + "'");
            if (dt.Rows.Count > 0)
                return pedidoIntegrador.retornaPedidoIntegrador(dt)[0].Order;
            else
                return null;
        }

        public static void Cria(pedidoIntegrador p)
        {
            MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand();
            cmd.CommandText = "INSERT INTO pedido_integrador (integrador, origem, referencia, referenciaCliente, data, valor, taxa, taxaEntrega, entregaLoja, pagamentoOnline, pagamento, descontoIntegrador, descontoLoja, subTotal, json, agendamento) VALUES (?Integrador, ?Origem, ?Referencia, ?ReferenciaCliente, ?Data, ?Valor, ?Taxa, ?TaxaEntrega, ?EntregaLoja, ?PagamentoOnline, ?Pagamento, ?DescontoIntegrador, ?DescontoLoja, ?SubTotal, ?Json, ?Agendamento)";
            cmd.Parameters.AddWithValue("?Integrador", p.Integrador);
            cmd.Parameters.AddWithValue("?Origem", p.Origem);
            cmd.Parameters.AddWithValue("?Referencia", p.Referencia);
            cmd.Parameters.AddWithValue("?ReferenciaCliente", p.ReferenciaCliente);
            cmd.Parameters.AddWithValue("?Data", p.Data);
            cmd.Parameters.AddWithValue("?Valor", p.Valor);
            cmd.Parameters.AddWithValue("?Taxa", p.Taxa);
            cmd.Parameters.AddWithValue("?TaxaEntrega", p.TaxaEntrega);
            cmd.Parameters.AddWithValue("?EntregaLoja", p.EntregaLoja);
            cmd.Parameters.AddWithValue("?PagamentoOnline", p.PagamentoOnline);
            cmd.Parameters.AddWithValue("?Pagamento", p.Pagamento);
            cmd.Parameters.AddWithValue("?DescontoIntegrador", p.DescontoIntegrador);
            cmd.Parameters.AddWithValue("?DescontoLoja", p.DescontoLoja);
            cmd.Parameters.AddWithValue("?SubTotal", p.SubTotal);
            cmd.Parameters.AddWithValue("?Json", p.Json);
            cmd.Parameters.AddWithValue("?Agendamento", p.Agendamento);
            clsAcessoDados.executaStoredProcedure(cmd);
            // LastInsertedId is read after execution and narrowed to int for pi.Id.
            p.Id = (int)cmd.LastInsertedId;
        }

        public static void Evento(Order o)
        {
            pedidoIntegrador pi = o.pedidoIntegrador;

            // Only events with a non-empty id are serialized and stored, and each call replaces
            // the whole previous list.
            clsAcessoDados.executar("update pedido_integrador set evento = '" + FormataBD.Escapa(util.JSONserialize(o.events.Where(e => !String.IsNullOrEmpty(e.id)), false)) + "' where integrador = " + ((int)pi.Integrador).ToString() + " and referencia = '" + FormataBD.Escapa(pi.Referencia) + "'");
        }

        public static List<int> PedidosDespachados()
        {
            DateTime umdiaatras = DateTime.Now.AddHours(-6);
            // Returns the distinct local order numbers of partner orders from the last six hours
            // whose local order has a delivery person set.
            DataTable dt = clsAcessoDados.executar("SELECT pi.num_seq_ped FROM pedido_integrador pi INNER JOIN pedido p on pi.num_seq_ped = p.num_seq_ped WHERE p.entregador IS NOT NULL AND pi.data > '" + FormataBD.DataHora(umdiaatras) + "'");
            return util.getColumnDistinct<int>(dt.Columns[0]);
        }

        public static void Cancela(pedidoIntegrador p)
        {
            // Marks both the stored row and the in-memory object as cancelled.
            clsAcessoDados.executar("update pedido_integrador set cancelado = 1 where integrador = " + ((int)p.Integrador).ToString() + " and referencia = '" + FormataBD.Escapa(p.Referencia) + "'");
            p.Cancelado = true;
        }

        public static List<dadosRelat1> ExtratoPallas(pedidoIntegrador.Parceiro parceiro, DateTime inicio, DateTime fim)
        {
            // Leaves out cancelled orders (those with cancelado set to 1, while NULL still counts)
            // and keeps only the rows whose integrador equals origem.
            return dadosRelat1.List(clsAcessoDados.executar("SELECT referenciaCliente as s1, IFNULL(num_seq_ped, 0) as i1, data as s2, valor as f1, descontoLoja as f2 FROM pedido_integrador WHERE integrador = " + ((int)parceiro).ToString() + " AND data BETWEEN '" + FormataBD.DataHora(inicio) + "' AND '" + FormataBD.DataHora(fim) + "' and (cancelado = 0 OR cancelado IS NULL) and integrador = origem"));
        }

        public static List<dadosRelat1> ExtratoComissaoIntegrador(pedidoIntegrador.Parceiro parceiro, DateTime inicio, DateTime fim)
        {
            // Includes cancelled orders. The left join gives a total of 0 to orders with no local
            // order, and the date is formatted as day/month hour:minute.
            return dadosRelat1.List(clsAcessoDados.executar("SELECT referenciaCliente as s1, IFNULL(pi.num_seq_ped, 0) as i1, IFNULL(cancelado, 0) as i2, DATE_FORMAT(data,'%d/%m %H:%i') as s2, IFNULL(entregaLoja, 0) as i3, IFNULL(pagamentoOnline, 0) as i4, IFNULL(pagamento, '') as s3, IFNULL(p.total_alt_ped, 0) f1, taxaEntrega as f2, descontoLoja as f3, descontoIntegrador as f4, taxa as f5, valor as f6 FROM pedido_integrador pi left join pedido p on pi.num_seq_ped = p.num_seq_ped WHERE pi.integrador = " + ((int)parceiro).ToString() + " AND pi.data BETWEEN '" + FormataBD.DataHora(inicio) + "' AND '" + FormataBD.DataHora(fim) + "'"));
        }
    }
}
