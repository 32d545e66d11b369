/*
 * Wraps one order received from a delivery partner, built from a DataTable row whose columns all
 * arrive as strings. Numbers and dates are parsed leniently, so bad text becomes zero or
 * DateTime.MinValue, and flags count as true only for "1". For WELTALOR and IFOOD rows,
 * instanciaObj turns the stored JSON into an iFood.Order and fills the display fields (type, name,
 * phone, address) from it. It also loads the separate events JSON into that order. The two
 * printing methods call instanciaObj again before reading the order, so a parse that left order
 * null is retried. The static ImprimeMerchantName is shared by every instance and decides whether
 * the merchant name goes into the printed header.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BLL
{
    public class pedidoIntegrador
    {
        //CNPJ do Ifood BR
        public static readonly string IFOOD_CNPJ = "14380200000121";

        /// <summary>
        /// The numeric values matter because the constructor maps the integers stored in the
        /// integrador and origem columns with Enum.ToObject. A number outside 0 to 2 becomes an
        /// unnamed Parceiro value rather than an error.
        /// </summary>
        public enum Parceiro
        {
            WELTALOR = 0,
            IFOOD = 1,
            PDV = 2
        }

        /// <summary>
        /// Static, so one setting applies to all orders; only impressaoCabecalho reads it.
        /// </summary>
        private static bool imprimeMerchantName;
        public static bool ImprimeMerchantName
        {
            get { return pedidoIntegrador.imprimeMerchantName; }
            set { pedidoIntegrador.imprimeMerchantName = value; }
        }

        private int id;
        private int num_seq_ped;
        //de qual parceiro proveio o pedido
        private pedidoIntegrador.Parceiro integrador;
        //código interno do parceiro de negócio
        private string referencia;
        //código externo do cliente do parceiro de negócio
        private string referenciaCliente;
        private DateTime data;
        private decimal valor;
        private decimal taxa;
        private bool cancelado;
        private bool entregaLoja;
        private bool pagamentoOnline;
        private string pagamento;
        private string json;
        private string evento;
        private iFood.Order order;
        private movimento objMovimento;
        private decimal taxaEntrega;
        private decimal descontoIntegrador;
        private decimal descontoLoja;
        private decimal subTotal;
        private DateTime agendamento;


        //referência de onde o pedido está na SP
        private Parceiro origem;
        //usada na gestão de para exibir pedidos integrador e pdv ao cancelar
        public bool Exibe
        {
            get
            {
                // Example: integrador IFOOD with origem IFOOD or PDV gives true, while integrador
                // IFOOD with origem WELTALOR gives false.
                return origem == integrador || origem == Parceiro.PDV;
            }
        }

        public int Id { get => id; set => id = value; }
        public int Num_seq_ped { get => num_seq_ped; set => num_seq_ped = value; }
        public Parceiro Integrador { get => integrador; set => integrador = value; }
        public string Referencia { get => referencia; set => referencia = value; }
        public string ReferenciaCliente { get => referenciaCliente; set => referenciaCliente = value; }
        public DateTime Data { get => data; set => data = value; }
        public decimal Valor { get => valor; set => valor = value; }
        public decimal Taxa { get => taxa; set => taxa = value; }
        public bool Cancelado { get => cancelado; set => cancelado = value; }
        public bool EntregaLoja { get => entregaLoja; set => entregaLoja = value; }
        public bool PagamentoOnline { get => pagamentoOnline; set => pagamentoOnline = value; }
        public string Pagamento { get => pagamento; set => pagamento = value; }
        public string Json { get => json; set => json = value; }
        public string Evento { get => evento; set => evento = value; }
        public movimento ObjMovimento { get => objMovimento; set => objMovimento = value; }

        public pedidoIntegrador() { }

        /// <summary>
        /// Each TryParse that fails leaves its field at 0 or DateTime.MinValue without raising an
        /// error. Convert.ToInt32 on integrador or origem does throw FormatException on empty or
        /// non-numeric text.
        /// </summary>
        public pedidoIntegrador(string id, string num_seq_ped, string integrador, string origem, string referencia, string referenciaCliente, string data,
            string valor, string taxa, string cancelado, string entregaLoja, string json, string evento, string taxaEntrega,
            string descontoIntegrador, string descontoLoja, string subTotal, string agendamento)
        {
            int.TryParse(id, out this.id);
            int.TryParse(num_seq_ped, out this.num_seq_ped);
            this.integrador = (Parceiro)Enum.ToObject(typeof(Parceiro), Convert.ToInt32(integrador));
            this.origem = (Parceiro)Enum.ToObject(typeof(Parceiro), Convert.ToInt32(origem));
            this.referencia = referencia;
            this.referenciaCliente = referenciaCliente;
            DateTime.TryParse(data, out this.data);
            decimal.TryParse(valor, out this.valor);
            decimal.TryParse(taxa, out this.taxa);
            // Only the exact string "1" counts as true; any other text, including "True", gives
            // false.
            this.cancelado = cancelado == "1";
            this.entregaLoja = entregaLoja == "1";
            this.json = json;
            // Makes events a JSON array for the later populate call: "x" becomes "[x]", null or
            // empty becomes "[]", and text already starting with "[" is kept as is.
            if (string.IsNullOrEmpty(evento) || evento.Substring(0, 1) != "[")
                evento = "[" + evento + "]";
            this.evento = evento;
            decimal.TryParse(taxaEntrega, out this.taxaEntrega);
            decimal.TryParse(descontoIntegrador, out this.descontoIntegrador);
            decimal.TryParse(descontoLoja, out this.descontoLoja);
            decimal.TryParse(subTotal, out this.subTotal);
            DateTime.TryParse(agendamento, out this.agendamento);
            // Runs last because it reads integrador, json, evento and referencia, all assigned
            // above.
            instanciaObj();
        }

        public static List<pedidoIntegrador> retornaPedidoIntegrador(DataTable table)
        {
            // Returns one entry per row, in row order; entries are null for rows rejected by the
            // row overload, so callers must skip nulls.
            return table.AsEnumerable().Select(r => retornaPedidoIntegrador(r)).ToList();
        }

        private static pedidoIntegrador retornaPedidoIntegrador(DataRow row)
        {
            // A DBNull value converts to an empty string, so a null column is caught by the empty
            // check as well. If the table lacks the integrador column, every row yields null. Any
            // other missing column throws when it is accessed by name below.
            if (!row.Table.Columns.Contains("integrador") || row["integrador"] == null || row["integrador"].ToString() == string.Empty)
                return null;
            return new pedidoIntegrador(row["id"].ToString(), row["num_seq_ped"].ToString(), row["integrador"].ToString(), row["origem"].ToString(), row["referencia"].ToString(), row["referenciaCliente"].ToString(), row["data"].ToString(),
                row["valor"].ToString(), row["taxa"].ToString(), row["cancelado"].ToString(), row["entregaLoja"].ToString(), row["json"].ToString(), row["evento"].ToString(), row["taxaEntrega"].ToString(), row["descontoIntegrador"].ToString(),
                row["descontoLoja"].ToString(), row["subTotal"].ToString(), row["agendamento"].ToString());
        }

        /// <summary>
        /// Parses json into order only once, because the guard below stops a second parse. The
        /// constructor calls it first, and impressaoCabecalho and GetDescontosPagamentosTroco call
        /// it again before reading order.
        /// </summary>
        private void instanciaObj()
        {
            try
            {
                // If the earlier parse failed partway, order may already be set. Later calls then
                // return early without filling the display fields. An order without customer or
                // address (a counter or table order) leaves those fields empty.
                if (order != null)
                    return;

                // WELTALOR and IFOOD rows share the same iFood.Order JSON shape. PDV rows build no
                // order object.
                switch (this.integrador)
                {
                    case Parceiro.WELTALOR:
                    case Parceiro.IFOOD:
                        iFood.Order _order = new iFood.Order();
                        util.JSONpopulate(this.json, _order);
                        // Links the order back to this wrapper, so code holding only the order can
                        // reach it.
                        _order.pedidoIntegrador = this;
                        this.order = _order;

                        this.order.json = this.json;

                        // tipo comes from the order's mode flags; see tipoPedido.
                        this.tipo = tipoPedido(_order);
                        // The null-conditional operators pass null to getStringNoEmoj when
                        // customer or deliveryAddress is absent, instead of throwing.
                        this.nome = util.getStringNoEmoj(_order.customer?.name);
                        this.telefone = util.getStringNoEmoj(_order.customer?.phone);
                        this.endereco = util.getStringNoEmoj(_order.deliveryAddress?.streetName);
                        this.numero = util.getStringNoEmoj(_order.deliveryAddress?.streetNumber);
                        // Complement and reference are joined with a space and trimmed, so if both
                        // are missing the " " left over trims to empty before SubstringWeltalor(0,
                        // 100) is applied.
                        this.complemento = util.getStringNoEmoj(_order.deliveryAddress?.complement + " " + _order.deliveryAddress?.reference).Trim().SubstringWeltalor(0, 100);
                        this.bairro = util.getStringNoEmoj(_order.deliveryAddress?.neighborhood);
                        this.cidade = util.getStringNoEmoj(_order.deliveryAddress?.city);

                        // Events come from the separate evento column, already wrapped in brackets
                        // by the constructor. They are populated into the events object the order
                        // JSON produced.
                        util.JSONpopulate(this.evento, _order.events);
                        break;
                }
            }
            catch (Exception err)
            {
                // Any failure, such as JSON that does not parse, is logged to a file named after
                // referencia together with the raw JSON and events.
                Log.Append("LOG", referencia + ".txt", err, this.json + "\r\n" + this.evento);
            }
        }

        public string tipo { get; set; }
        public string nome { get; set; }
        public string telefone { get; set; }
        public string endereco { get; set; }
        public string numero { get; set; }
        public string complemento { get; set; }
        public string bairro { get; set; }
        public string cidade { get; set; }
        public decimal TaxaEntrega { get => taxaEntrega; set => taxaEntrega = value; }
        public decimal DescontoIntegrador { get => descontoIntegrador; set => descontoIntegrador = value; }
        public decimal DescontoLoja { get => descontoLoja; set => descontoLoja = value; }
        public decimal SubTotal { get => subTotal; set => subTotal = value; }
        public DateTime Agendamento { get => agendamento; set => agendamento = value; }
        public iFood.Order Order { get => order; set => order = value; }
        public Parceiro Origem { get => origem; set => origem = value; }

        private string tipoPedido(iFood.Order o)
        {
            // Flags are tested in a fixed order and the first true one wins. An order marked both
            // isIndoor and isDelivery prints "NA MESA"; none set gives "??".
            if (o.isIndoor)
                return "NA MESA";
            else if (o.isTakeOut)
                return "RETIRAR NO BALCAO";
            else if (o.isDelivery)
                return "DELIVERY";
            else if (o.isTotem)
                return "TOTEM";

            return "??";
        }


        /// <summary>
        /// Returns null for partners other than WELTALOR and IFOOD. For those two, order must have
        /// parsed, or order.schedule throws.
        /// </summary>
        public string impressaoCabecalho()
        {
            // Retries the parse in case construction left order null.
            instanciaObj();
            string r = null;
            switch (this.integrador)
            {
                case Parceiro.WELTALOR:
                case Parceiro.IFOOD:
                    // A scheduled order shows the start of its delivery window with day and month,
                    // for example "AGENDADO 24/12 19:30"; otherwise only the expected time is
                    // shown, as in "PREVISTA: 19:45". ToLocalTime treats an Unspecified DateTime
                    // as UTC.
                    if (order.schedule != null)
                        r = "AGENDADO " + order.schedule.deliveryDateTimeStart.ToLocalTime().ToString("dd/MM HH:mm");
                    else
                        r = "PREVISTA: " + order.deliveryDateTime.ToLocalTime().ToString("HH:mm");
                    // Each optional part goes on its own line after the time line, in the order
                    // extra info, merchant name, pickup code.
                    if (!string.IsNullOrEmpty(order.extraInfo))
                        r += Environment.NewLine + order.extraInfo;
                    if (imprimeMerchantName && order.merchant != null)
                        r += Environment.NewLine + order.merchant.name;
                    if (order.deliveryMethod != null && string.IsNullOrEmpty(order.deliveryMethod.pickupCode) == false)
                        r += Environment.NewLine + "CODIGO RETIRADA:" + order.deliveryMethod.pickupCode;
                    return r;
            }
            return r;
        }

        /// <summary>
        /// Builds (label, amount) pairs for printing, with amounts formatted "0.00" in the current
        /// culture. PDV orders get an empty list, and WELTALOR or IFOOD orders need order and its
        /// payments to be non-null.
        /// </summary>
        public List<(string nome, string valor)> GetDescontosPagamentosTroco()
        {
            instanciaObj();
            List<(string, string)> r = new List<(string, string)>();
            switch (this.integrador)
            {
                case Parceiro.WELTALOR:
                case Parceiro.IFOOD:
                    // The partner discount is stored as a negative number and printed as positive:
                    // -5.5 prints "CUPOM IFOOD" with "5.50".
                    if (descontoIntegrador < 0)
                        r.Add(new ValueTuple<string, string>("CUPOM IFOOD", (-descontoIntegrador).ToString("0.00")));
                    foreach (var p in order.payments)
                    {
                        // A payment with changeFor above zero adds two lines: the amount handed
                        // over and the change. Example: changeFor 50 and value 37.90 give (name,
                        // "50.00") then ("TROCO", "12.10").
                        if (p.changeFor > 0)
                        {
                            r.Add(new ValueTuple<string, string>(p.name, p.changeFor.ToString("0.00")));
                            r.Add(new ValueTuple<string, string>("TROCO", (p.changeFor - p.value).ToString("0.00")));
                        }
                        else if (p.prepaid)
                            r.Add(new ValueTuple<string, string>("PAGO ONLINE", p.value.ToString("0.00")));
                        else
                            r.Add(new ValueTuple<string, string>(p.name, p.value.ToString("0.00")));
                    }
                    break;
            }
            return r;
        }
        public override string ToString()
        {
            // Example output: "IFOOD #1234 Cancelado", or without the suffix when not cancelled.
            return integrador.ToString() + " #" + referenciaCliente + (cancelado ? " Cancelado" : string.Empty);
        }
    }
}
