/*
 * Models a delivery-platform order: totals, payments, items, address and a list of status events.
 * It derives display state from the latest relevant event: which actions apply, the subtitle,
 * lateness, ordering and icon. AjustaDadosWeltalor prepares the order for local use. It names the
 * customer, adds fee lines, folds additions into prices, links external codes to local product
 * codes, and builds the product and payment display lists. getInsert reads the prices, subItems
 * and local codes that step leaves behind, so the two must run in that order.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BLL;

namespace iFood
{   
    /// <summary>
    /// additionalFees above 0 makes AjustaDadosWeltalor add an extra fee line.
    /// </summary>
    public class Total
    {
        public decimal subTotal { get; set; }
        public decimal deliveryFee { get; set; }
        public decimal benefits { get; set; }
        public decimal orderAmount { get; set; }
        public decimal additionalFees { get; set; }
    }

    public class Order
    {
        public bool Iniciando { get; set; }
        public bool Despachando { get; set; }
        public bool Confirmando { get; set; }
        public bool AgendadoIniciouPreparo { get; set; }
        /// <summary>
        /// Joins all digits of the table text: "Mesa 1-2" gives 12. Text without digits fails the
        /// parse and gives 0.
        /// </summary>
        public int Comanda
        {
            get
            {
                if (inLocoTable == null) return 0;

                int comanda;
                int.TryParse(new String(this.inLocoTable.Where(Char.IsDigit).ToArray()), out comanda);

                return comanda;
            }
        }

        /// <summary>
        /// These lists start empty so Count and the LINQ queries work before data arrives. items
        /// stays null until it is assigned.
        /// </summary>
        public Order() 
        {
            events = new List<Event>();
            payments = new List<Payment>();
            benefits = new List<Benefit>();
            deliveryAddress = new DeliveryAddress();
        }

        public int referencePDV { get; set; }
        public int lojaId { get; set; }
        public string id { get; set; }
        public string reference { get; set; }
        public string shortReference { get; set; }
        public DateTime createdAt { get; set; }
        public Total total { get; set; }
        public Schedule schedule { get; set; }
        public DeliveryMethod deliveryMethod { get; set; }
        public Merchant merchant { get; set; }
        public List<Payment> payments { get; set; }
        public Customer customer { get; set; }
        public List<Item> items { get; set; }
        public decimal subTotal { get; set; }
        public decimal totalPrice { get; set; }
        public decimal deliveryFee { get; set; }
        public DeliveryAddress deliveryAddress { get; set; }
        public DateTime deliveryDateTime { get; set; }
        public DateTime preparationStartDateTime { get; set; }
        public List<Benefit> benefits { get; set; }
        public string extraInfo { get; set; }
        public bool isTakingHome { get; set; }
        public string inLocoTable { get; set; }
        public string inLocoLocation { get; set; }
        public string json { get; set; }
        public List<Event> events { get; set; }
        /// <summary>
        /// Only codes in Event.EventsRelevantes count. OrderBy is stable, so on a createdAt tie the
        /// later entry in the list wins. The result is null when no event matches.
        /// </summary>
        public Event ultimoEvent { get { return this.events.Where(e => Event.EventsRelevantes.Contains(e.code)).OrderBy(e => e.createdAt).LastOrDefault(); } }
        public Event lastEventDelivery { get { return this.events.Where(e => Event.EventsDelivery.Contains(e.code)).OrderBy(e => e.createdAt).LastOrDefault(); } }
        /// <summary>
        /// FindLast goes by list position, not by createdAt.
        /// </summary>
        public Event lastEventWorker { get { return this.events.FindLast(e => e.metadata!= null && !string.IsNullOrEmpty(e.metadata.workerName)); } }
        public pedidoIntegrador pedidoIntegrador { get; set; }
        public string UIName { get; set; }
        /// <summary>
        /// UIName is padded to 10, so "ANA" becomes "ANA        #1234". UIName must already be set.
        /// </summary>
        public string UIReferecnia { get { return string.Format("{0} #{1}", UIName.PadRight(10), shortReference); } }
        public bool UIConfirmar { get { return this.ultimoEvent != null && this.ultimoEvent.code == "INTEGRATED"; } }
        public bool UICancelar { get { return this.ultimoEvent != null && this.ultimoEvent.code == "INTEGRATED"; } }
        public bool UIPronto { get { return this.ultimoEvent != null && this.ultimoEvent.code == "CONFIRMED"; } }
        public bool UIDespachar { get { return this.isDelivery &&
                                               (this.ultimoEvent != null && (this.ultimoEvent.code == "CONFIRMED" || this.ultimoEvent.code == "READY_TO_DELIVER")); } }
        public bool UIImprimir { get { return this.pedidoIntegrador != null && this.pedidoIntegrador.Num_seq_ped > 0; } }
        /// <summary>
        /// Unscheduled and awaiting confirmation gives true. Scheduled and awaiting gives true only
        /// once the local preparation start time is reached. Anything else gives false.
        /// </summary>
        public bool UITrim { get {return this.schedule == null && UIConfirmar ? true : this.schedule != null && UIConfirmar ? DateTime.Now >= this.preparationStartDateTime.ToLocalTime() : false;} }
        /// <summary>
        /// With events present and no error, pedidoIntegrador must be non-null.
        /// </summary>
        public bool UIExibir { get {return this.erroIntegra != null || (this.events.Count > 0 && this.pedidoIntegrador.Exibe); } }
        public bool isIndoor { get { return this.deliveryMethod != null && this.deliveryMethod.mode == "INDOOR"; } }
        public bool isTakeOut { get { return this.deliveryMethod != null && this.deliveryMethod.mode == "TAKEOUT"; } }
        public bool isDelivery { get { return this.deliveryMethod != null && this.deliveryMethod.mode == "DELIVERY"; } }
        public bool isTotem { get { return this.deliveryMethod != null && this.deliveryMethod.mode == "TOTEM"; } }
        public bool isDeliveryOrTakeout { get { return this.isDelivery || this.isTakeOut; } }
        public bool pagoOnline { get; set; }

        public decimal descontoIFOOD { get; set; }
        public decimal descontoLOJA { get; set; }

        public List<iUIItem> UIProdutos { get; set; }
        public List<iUIItem> UIPagamentos { get; set; }

        public bool ProdutoNaoVinculado { get; set; }

        /// <summary>
        /// Scheduled, awaiting confirmation, and preparation time not yet reached.
        /// </summary>
        public bool Agendado { get { return this.schedule != null && UIConfirmar && !UITrim; } }

        public Exception erroIntegra { get; set; }

        public bool NaoCancela()
        {
            if (Confirmando) return true;

            // Any CONFIRMED in the history counts, even if later events follow it.
            return events.Any(e => e.code == "CONFIRMED");
        }

        public bool UIFilter(string filter)
        {
            // Fields are upper-cased but the filter is not, so callers pass an upper-case filter.
            return this.shortReference.ToUpper().Contains(filter) ||
                   this.customer.name.ToUpper().Contains(filter) ||
                   this.deliveryAddress.neighborhood.ToUpper().Contains(filter) ||
                   this.deliveryAddress.streetName.ToUpper().Contains(filter);
        }

        public string UISubtitulo()
        {
            if (this.ultimoEvent == null) return string.Empty;
            switch (this.ultimoEvent.code)
            {
                case "INTEGRATED": return Confirmando ? "Confirmando..." : "Confirme o pedido";
                // Indoor orders show their location. The others show the due time, or the late
                // message once Atraso() is true.
                case "CONFIRMED": return isIndoor ? inLocoLocation : !Atraso() ? "Entregar até " + deliveryDateTime.ToLocalTime().ToString("HH:mm") : "Atrasado, envie agora";
                case "DISPATCHED": return "Pedido enviado";
                case "READY_TO_DELIVER": return "Pedido pronto";
                case "DELIVERED": return "Pedido entregue";
                case "CONCLUDED": return "Pedido concluído";
                case "CANCELLED": return "Pedido cancelado";
                case "DELIVERY_RETURNING_TO_ORIGIN": return "Rota de Devolução";
                default: return this.ultimoEvent.code;
            }
        }

        public int MinutosParaConfirmar()
        { 
            // For scheduled orders this is minutes since the preparation start, which is negative
            // before it. Otherwise it is minutes since the last relevant event, which must exist.
            return schedule != null ? (int)DateTime.Now.Subtract(preparationStartDateTime.ToLocalTime()).TotalMinutes : ((int)DateTime.Now.Subtract(this.ultimoEvent.createdAt.ToLocalTime()).TotalMinutes);
        }

        public int Minutos()
        {
            return (int)DateTime.Now.Subtract(this.ultimoEvent.createdAt.ToLocalTime()).TotalMinutes; ;
        }

        public int Segundos()
        {
            return (int)DateTime.Now.Subtract(this.ultimoEvent.createdAt.ToLocalTime()).TotalSeconds; ;
        }

        public bool Atraso()
        {
            // Late only while the last relevant event is CONFIRMED and the local time is past
            // deliveryDateTime.
            return this.ultimoEvent != null && this.ultimoEvent.code == "CONFIRMED" ? DateTime.Now > this.deliveryDateTime.ToLocalTime() : false;
        }

        public string ImageName() 
        {
            // Gives for example "CONFIRMED.png", or "atraso.png" when late, and empty when there
            // is no event.
            return this.ultimoEvent != null ? (Atraso() ? "atraso" : this.ultimoEvent.code) + ".png" : string.Empty;
        }

        public int Ordem()
        {
            // Sort rank follows the order's progress. No event or an unlisted code gives 0.
            if (this.ultimoEvent != null)
                switch (this.ultimoEvent.code)
                {
                    case "INTEGRATED": return 1;
                    case "CONFIRMED": return 2;
                    case "READY_TO_DELIVER": return 3;
                    case "DISPATCHED": return 4;
                    case "DELIVERED": return 5;
                    case "CONCLUDED": return 6;
                    case "CANCELLED": return 7;
                }
            return 0;
        }

        public void AjustaDadosWeltalor(int codigoEntrega, bool mesaIgualComanda, List<long> codigosProdutos)
        {
            // An empty name becomes "TOTEM" for totem orders and "MESA 5" or "COMANDA 5" for
            // indoor ones. Otherwise the display name is the first word plus the last word's
            // initial: "Maria da Silva" becomes "Maria S.". An empty name outside those modes
            // yields an empty UIName.
            if (string.IsNullOrEmpty(customer.name) && isTotem)
                UIName = customer.name = "TOTEM";
            else if (string.IsNullOrEmpty(customer.name) && isIndoor)
                UIName = customer.name = (mesaIgualComanda ? "MESA " : "COMANDA ") + inLocoTable;
            else
            {
                var p = customer.name.Trim().Split(' ');
                UIName = p[0];
                if (p.Length > 1)
                    UIName += " " + p[p.Length - 1].PadRight(1).Substring(0, 1) + ".";
            }

            util.NullToEmpty(deliveryAddress);
            util.NullToEmpty(customer);

            // Both fee lines are inserted at index 0, so when both exist the additional fee ends
            // up ahead of the delivery fee. The delivery line uses codigoEntrega, so it links only
            // if that code is in the list.
            if (deliveryFee > 0)
                items.Insert(0, new Item()
                {
                    externalCode = codigoEntrega.ToString(),
                    name         = "TAXA DE ENTREGA",
                    price        = deliveryFee,
                    quantity     = 1,
                }); ;

            if (total != null && total.additionalFees > 0) 
                items.Insert(0, new Item
                {
                    name = "TAXA ADICIONAL",
                    price = total.additionalFees,
                    quantity = 1
                });

            UIProdutos = new List<iUIItem>();
            UIPagamentos = new List<iUIItem>();

            foreach (var p in items)
            {
                // This changes the items in place, so running the method a second time would add
                // addition and discount again.
                p.price += p.addition + p.discount;

                if (p.subItems == null)
                    p.subItems = new List<SubItem>();

                SubItem observacao = null;
                if (!string.IsNullOrEmpty(p.observations))
                    p.subItems.Add(observacao = new SubItem() { name = "Obs: " + p.observations, quantity = 1 }); ;

                UIProdutos.Add(p);

                // Holds the parsed external code only if it appears in codigosProdutos, and 0
                // otherwise. A 0 marks the order as unlinked unless the line is the additional-fee
                // line.
                p.codigoWeltalor = CodigoPallas(p.externalCode, codigosProdutos);

                if (p.codigoWeltalor == 0 && p.name != iFood.TAXA_ADICIONAL)
                    ProdutoNaoVinculado = true;

                foreach (var i in p.subItems)
                {
                    i.price += i.addition + i.discount;
                    // Scaled by the parent's quantity: 2 pizzas with one extra each give the extra
                    // a quantity of 2.
                    i.quantity *= p.quantity;
                    UIProdutos.Add(i);

                    i.codigoWeltalor = CodigoPallas(i.externalCode, codigosProdutos);

                    if (i.codigoWeltalor == 0 && i != observacao)
                        ProdutoNaoVinculado = true;
                }
            }

            // The separator and TOTAL lines come first, ahead of discounts and payments.
            UIPagamentos.Add(new ItemInfo { name = string.Empty, total = "--------------" });
            UIPagamentos.Add(new ItemInfo { name = "TOTAL", total = "R$ " + this.totalPrice.ToString("0.00") });

            descontoIFOOD = 0;
            descontoLOJA = 0;
            
            // Sponsorship values are subtracted, so discounts come out negative. The platform and
            // external sponsors add together: IFOOD 5 and MERCHANT 3 give -5.00 and -3.00.
            foreach (var p in benefits)
            {
                descontoIFOOD -= p.sponsorshipValues.IFOOD;
                descontoIFOOD -= p.sponsorshipValues.EXTERNAL;
                descontoLOJA -= p.sponsorshipValues.MERCHANT;
            }

            if (descontoLOJA < 0)
                UIPagamentos.Add(new ItemInfo { name = "DESCONTO LOJA", total = "R$ " + descontoLOJA.ToString("0.00") });

            if (descontoIFOOD < 0)
                UIPagamentos.Add(new ItemInfo { name = "DESCONTO IFOOD", total = "R$ " + descontoIFOOD.ToString("0.00") });
            
            foreach (var p in payments)
            {
                // Cash with change shows the tendered amount and the change: 50.00 tendered for
                // 38.50 gives TROCO 11.50. pagoOnline is set only on the other branch.
                if (p.changeFor > 0)
                {
                    UIPagamentos.Add(new ItemInfo { name = p.name, total = "R$ " + p.changeFor.ToString("0.00") });
                    UIPagamentos.Add(new ItemInfo { name = "TROCO", total = "R$ " + (p.changeFor - p.value).ToString("0.00") });
                }
                else
                {
                    UIPagamentos.Add(new ItemInfo { name = p.name + (p.prepaid ? " (PAGO ONLINE)" : ""), total = "R$ " + p.value.ToString("0.00") });

                    if (p.prepaid)
                        this.pagoOnline = true;
                }
            }
        }

        private long CodigoPallas(string externalCode, List<long> list)
        {
            long codigo;
            // Text that does not parse gives 0, which is returned unless 0 itself is in the list.
            long.TryParse(externalCode, out codigo);

            return list.Contains(codigo) ? codigo : 0;
        }

        private static string EscapaSql(string texto)
        {
            // Doubles single quotes so the name can sit inside a quoted SQL literal.
            return texto == null ? null : texto.Replace("'", "''");
        }

        /// <summary>
        /// Builds one multi-row insert with positional columns in table order; items need subItems
        /// set, as AjustaDadosWeltalor does.
        /// </summary>
        public string getInsert()
        {
            // Every row has nine positional values. Item and sub-item rows differ only in the last
            // value, 0 for items and 1 for sub-items.
            StringBuilder mBuilder = new StringBuilder();
            mBuilder.Append("INSERT INTO venda_pedido VALUES ");

            foreach (var p in items)
            {
                //item
                mBuilder.Append('(');
                mBuilder.Append(p.codigoWeltalor);
                mBuilder.Append(',');
                mBuilder.Append(0);
                mBuilder.Append(',');
                mBuilder.Append(FormataBD.Decimal(p.quantity));
                mBuilder.Append(',');
                mBuilder.Append(FormataBD.Decimal(p.price));
                mBuilder.Append(',');
                mBuilder.Append(0);
                mBuilder.Append(',');
                mBuilder.Append(1);
                mBuilder.Append(",'");
                // Emoji are stripped before quotes are escaped.
                mBuilder.Append(EscapaSql(util.getStringNoEmoj(p.name)));
                mBuilder.Append("',");
                mBuilder.Append(0);
                mBuilder.Append(',');
                mBuilder.Append(0);
                mBuilder.Append("),");

                foreach (var i in p.subItems)
                {
                    //subItem
                    mBuilder.Append('(');
                    mBuilder.Append(i.codigoWeltalor);
                    mBuilder.Append(',');
                    mBuilder.Append(0);
                    mBuilder.Append(',');
                    mBuilder.Append(FormataBD.Decimal(i.quantity));
                    mBuilder.Append(',');
                    mBuilder.Append(FormataBD.Decimal(i.price));
                    mBuilder.Append(',');
                    mBuilder.Append(0);
                    mBuilder.Append(',');
                    mBuilder.Append(1);
                    mBuilder.Append(",'");
                    mBuilder.Append(EscapaSql(util.getStringNoEmoj(i.name)));
                    mBuilder.Append("',");
                    mBuilder.Append(0);
                    mBuilder.Append(',');
                    mBuilder.Append(1);
                    mBuilder.Append("),");
                }
            }

            // Drops the trailing comma. With no items it removes the final space instead, leaving
            // a statement with no rows.
            mBuilder.Length--;
            
            return mBuilder.ToString();
        }
    }
}
