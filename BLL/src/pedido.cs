/*
 * Models one order: header values parsed from strings or a DataRow, a flat list of item rows
 * (objItens) and a grouped list of item controllers (objItensC) that assigning ObjItens rebuilds
 * through convertItens. Each item's IndexPedido is its position in objItensC, so every add,
 * remove, split or merge renumbers through corrigeIndexItens. Totals follow a fixed chain: the
 * gross (Total_bruto_ped) plus the order adjustment gives Total_alt_ped, and the service charge is
 * added on top from the items and the static percentage. The order also answers queries about its
 * NFCe documents and splits itself into one order per table seat.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BLL
{
    public class pedido : iCodigo
    {
        /// <summary>
        /// Shared by every order. getServicoTotalItens multiplies each item's final total by it
        /// directly, so 0.10 turns a 50.00 item into 5.00 of service.
        /// </summary>
        private static decimal servicoPorcentagem;

        private int num_seq_ped;
        private decimal total_bruto_ped;
        private string tipo_alt_ped;
        private decimal valor_alt_ped;
        private decimal total_alt_ped;
        private DateTime dt_ped;
        private int endereco;
        private int cmd_ped;
        private string identificador_ped;
        private int numero_pessoas_ped;
        private int contador_ped;
        private int conferencia_mesa_ped;
        private bool servico_ped;
        private string cpf_cnpj;
        private int ecf_coo;
        private string observacao;
        private int entregador;
        private bool entregador_pago;
        private DateTime entregador_saida;
        private bool cancelado;
        private sat_cfe objCFe;
        private sat_cfe objCFeCancelamento;
        private List<nfe> listNFCe;
        /// <summary>
        /// Grouped view: one controller per root item, composite or plain. The flat rows in
        /// objItens keep IndexPedido pointing into this list.
        /// </summary>
        private List<iItemControler> objItensC;
        private List<item> objItens;
        /// <summary>
        /// Set only by setAddItem and setAddAdicional; getUltimoItem dereferences it, so one of
        /// them must have run first.
        /// </summary>
        private iItemControler ultimoItem; 
        private bool viagem;
        private int atendimento;

        public static decimal ServicoPorcentagem { get => servicoPorcentagem; set => servicoPorcentagem = value; }

        public bool Impresso_cdp { get; set; }

        public List<pedidoIntegrador> PedidosIntegrador { get; set; }
        /// <summary>
        /// The first integrator entry, or null when the order has none.
        /// </summary>
        public pedidoIntegrador PedidoIntegrador => PedidoExterno ? PedidosIntegrador[0] : null;
        public bool PedidoExterno => PedidosIntegrador != null && PedidosIntegrador.Count > 0;
        public bool PedidoExterno_DeliveryOrTakeout => PedidoExterno ? PedidosIntegrador.Any(pi => pi.Order != null && pi.Order.isDeliveryOrTakeout) : false;
        public bool PedidoExterno_Totem => PedidoExterno ? PedidosIntegrador.Any(pi => pi.Order != null && pi.Order.isTotem) : false;
        public int Num_seq_ped { get => num_seq_ped; set => num_seq_ped = value; }
        /// <summary>
        /// Setting the gross also overwrites the altered total with the same value. Any adjustment
        /// drops out of Total_alt_ped until setAlteracaoTotal runs again, while valor_alt_ped keeps
        /// its old value.
        /// </summary>
        public decimal Total_bruto_ped { get => total_bruto_ped; set { total_bruto_ped = value; Total_alt_ped = value; } }
        public string Tipo_alt_ped { get => tipo_alt_ped; set => tipo_alt_ped = value; }
        public decimal Valor_alt_ped { get => valor_alt_ped; set => valor_alt_ped = value; }
        public decimal Total_alt_ped { get => total_alt_ped; set => total_alt_ped = value; }
        public DateTime Dt_ped { get => dt_ped; set => dt_ped = value; }
        public int Endereco { get => endereco; set => endereco = value; }
        public int Cmd_ped { get => cmd_ped; set => cmd_ped = value; }
        /// <summary>
        /// Prefers a positive comanda number. Otherwise a local order gives an empty string and an
        /// external one gives "#" plus its first ReferenciaCliente.
        /// </summary>
        public string ComandaString => cmd_ped > 0 ? cmd_ped.ToString() : !PedidoExterno ? string.Empty : "#" + PedidosIntegrador[0].ReferenciaCliente;
        public string Identificador_ped { get => identificador_ped; set => identificador_ped = value; }
        public int Numero_pessoas_ped { get => numero_pessoas_ped; set => numero_pessoas_ped = value; }
        public int Contador_ped { get => contador_ped; set => contador_ped = value; }
        public int Conferencia_mesa_ped { get => conferencia_mesa_ped; set => conferencia_mesa_ped = value; }
        public bool Servico_ped { get => servico_ped; set => servico_ped = value; }
        public string Cpf_cnpj { get => cpf_cnpj; set => cpf_cnpj = value; }
        public int Ecf_coo { get => ecf_coo; set => ecf_coo = value; }
        public string Observacao { get => observacao; set => observacao = value; }
        public int Entregador { get => entregador; set => entregador = value; }
        public bool Entregador_pago { get => entregador_pago; set => entregador_pago = value; }
        public DateTime Entregador_saida { get => entregador_saida; set => entregador_saida = value; }
        /// <summary>
        /// Read-only; only the string constructor sets it, from the observation prefix.
        /// </summary>
        public bool Cancelado => cancelado;
        public sat_cfe ObjCFe { get => objCFe; set => objCFe = value; }
        public sat_cfe ObjCFeCancelamento { get => objCFeCancelamento; set => objCFeCancelamento = value; }
        public List<iItemControler> ObjItensC { get => objItensC; set => objItensC = value; }
        /// <summary>
        /// Assigning runs convertItens, which changes the given list itself: add-on rows are
        /// removed and composition rows are replaced by wrappers.
        /// </summary>
        public List<item> ObjItens { get => objItens; set { objItens = value; convertItens(); } }
        public bool Viagem { get => viagem; set => viagem = value; }
        public int Atendimento { get => atendimento; set => atendimento = value; }
        public List<nfe> ListNFCe { get => listNFCe; set => listNFCe = value; }

        /// <summary>
        /// Only the two item lists are created; ListNFCe and PedidosIntegrador stay null.
        /// </summary>
        public pedido()
        {
            objItensC = new List<iItemControler>();
            objItens = new List<item>();
        }
        /// <summary>
        /// Each number and date goes through TryParse, so an empty or bad string leaves 0 or
        /// DateTime.MinValue. The gross must be parsed before setAlteracaoTotal, because a
        /// percentage adjustment is computed from it.
        /// </summary>
        public pedido(string num_seq_ped, string total_bruto_ped, string tipo_alt_ped,
            string valor_alt_ped, string dt_ped, string endereco, string cmd_ped, string identificador_ped,
            string numero_pessoas_ped, string contador_ped, string conferencia_mesa_ped, string servico_ped,
            string cpf_cnpj, string ecf_coo, string observacao, string entregador, string entregador_pago,
            string entregador_saida)
        {
            int.TryParse(num_seq_ped, out this.num_seq_ped);
            decimal.TryParse(total_bruto_ped, out this.total_bruto_ped);
            this.total_alt_ped = this.total_bruto_ped;
            this.tipo_alt_ped = tipo_alt_ped;
            decimal.TryParse(valor_alt_ped, out this.valor_alt_ped);
            // The stored type is normalised here. For example, a gross of 200, type "D%" and value
            // 10 gives valor_alt_ped -20.00, type "D$" and an altered total of 180.00.
            setAlteracaoTotal(this.tipo_alt_ped, this.valor_alt_ped);
            DateTime.TryParse(dt_ped, out this.dt_ped);
            int.TryParse(endereco, out this.endereco);
            int.TryParse(cmd_ped, out this.cmd_ped);
            this.identificador_ped = identificador_ped;
            int.TryParse(numero_pessoas_ped, out this.numero_pessoas_ped);
            int.TryParse(contador_ped, out this.contador_ped);
            int.TryParse(conferencia_mesa_ped, out this.conferencia_mesa_ped);
            this.servico_ped = util.Boolean(servico_ped);
            this.cpf_cnpj = cpf_cnpj;
            int.TryParse(ecf_coo, out this.ecf_coo);
            this.observacao = observacao;
            int.TryParse(entregador, out this.entregador);
            this.entregador_pago = util.Boolean(entregador_pago);
            DateTime.TryParse(entregador_saida, out this.entregador_saida);
            // A cancelled order carries the marker in its observation. The first ten characters,
            // the marker's length, are dropped and the flag is set.
            if (observacao.Contains("CANCELADO "))
            {
                this.cancelado = true;
                this.observacao = observacao.Substring(10);
            }
        }
        /// <summary>
        /// Every column goes through ToString, so a DBNull becomes an empty string and parses to
        /// its default. The address comes from the column "delivery_ped".
        /// </summary>
        public static pedido retornaPedido(DataRow row)
        {
            pedido obj = new pedido(row["num_seq_ped"].ToString(), row["total_bruto_ped"].ToString()
                , row["tipo_alt_ped"].ToString(), row["valor_alt_ped"].ToString()
                , row["dt_ped"].ToString(), row["delivery_ped"].ToString(), row["cmd_ped"].ToString()
                , row["identificador_ped"].ToString(), row["numero_pessoas_ped"].ToString()
                , row["contador_ped"].ToString(), row["conferencia_mesa_ped"].ToString()
                , row["servico_ped"].ToString(), row["cpf_cnpj"].ToString(), row["ecf_coo"].ToString()
                , row["observacao"].ToString(), row["entregador"].ToString(), row["entregador_pago"].ToString()
                , row["entregador_saida"].ToString());
            return obj;
        }

        public static List<pedido> retornaPedidos(DataTable table)
        {
            List<pedido> listObj = new List<pedido>();
            foreach (DataRow row in table.Rows)
                listObj.Add(retornaPedido(row));
            return listObj;
        }
        /// <summary>
        /// Reads only the header of the first row, so the table needs at least one row.
        /// </summary>
        public static pedido retornaPedidoSemItens(DataTable table)
        {
            return retornaPedido(table.Rows[0]);
        }

        /// <summary>
        /// The header comes from the first row and the items from the whole table via
        /// item.retornaItens. Assigning ObjItens then builds the grouped list.
        /// </summary>
        public static pedido retornaPedido(DataTable table)
        {
            pedido obj = retornaPedido(table.Rows[0]);

            obj.ObjItens = item.retornaItens(table);
            return obj;
        }

        /// <summary>
        /// Walks the flat rows in order. An add-on row (Vinculado_add_it &gt; 0) is attached to an
        /// earlier row with that Id and removed from the flat list. A row with Vinculado_it == 0 is
        /// a root. Any other row is a part of the composite that precedes it. If anything throws,
        /// the grouped list falls back to the flat rows as they stand at that point.
        /// </summary>
        private void convertItens()
        {
            int count = objItens.Count - 1;

            objItensC = new List<iItemControler>();
            try
            {
                for (int i = 0; i <= count; i++)
                {
                    item objItem = objItens[i];
                    if (objItem.Vinculado_add_it > 0)
                    {
                        for (int x = 0; x < i; x++)
                        {
                            if (objItens[x].Id == objItem.Vinculado_add_it)
                            {
                                objItens[x].addAdicional(new itemAdicional(objItem));
                                objItens.Remove(objItem);
                                // The list shrank under the loop, so stepping i and count back
                                // keeps the next row from being skipped. An add-on whose parent
                                // isn't found earlier stays flat and gets no controller.
                                i--;
                                count--;
                                break;
                            }
                        }
                    }
                    // PRODUTOS NORMAIS
                    else if (objItem.Vinculado_it == 0)
                    {
                        // This index is provisional; corrigeIndexItens renumbers everything after
                        // the sort.
                        objItem.setIndexPedido(objItensC.Count);
                        // DESCOBRE SE O ITEM E COMPOSTO
                        bool adicionarNormal = true;
                        // A root becomes an itemComposto when any later row names its Id in
                        // Vinculado_it.
                        for (int y = i + 1; y < objItens.Count; y++)
                            if (objItens[y].Vinculado_it > 0 && objItens[y].Vinculado_it == objItem.Id)
                            {
                                objItensC.Add(new itemComposto(objItem));
                                adicionarNormal = false;
                                break;
                            }
                        if (adicionarNormal)
                            objItensC.Add(objItem);
                    }
                    else
                    {
                        // The part is wrapped in place and handed to the last controller. If that
                        // controller isn't an itemComposto, the cast throws and the catch fallback
                        // runs.
                        objItens[i] = new itemComposicao(objItem);
                        ((itemComposto)objItensC[objItensC.Count - 1]).addComposicao(objItens[i]);
                    }
                }
            }
            catch
            {
                objItensC = objItens.Cast<iItemControler>().ToList<iItemControler>();
            }

            // Items from this order's own comanda come first, then the rest by comanda number.
            // With cmd_ped 5 and comandas 3, 5 and 7 the order becomes 5, 3, 7, and items within
            // one comanda keep their order because OrderBy is stable.
            objItensC = objItensC
                .OrderByDescending(x => x.getComandaOriginal() == cmd_ped)
                .ThenBy(x => x.getComandaOriginal())
                .ToList();

            corrigeIndexItens(objItensC, 0);

            // The next service round is one past the highest round among the items, or 1 for an
            // empty order.
            atendimento = objItens.Count == 0 ? 1 : objItens.Select(i => i.Atendimento).Max() + 1;
        }

        public bool possuiItens()
        {
            if (objItensC == null || objItensC.Count == 0)
                return false;
            return true;
        }

        public bool primeiroItem()
        {
            return objItensC.Count == 1;
        }

        /// <summary>
        /// Looks the item up at its stored IndexPedido, so that index must match the current
        /// grouped list.
        /// </summary>
        public bool possuiItem(item objItem)
        {
            if (possuiItens())
                return objItensC[objItem.IndexPedido].possuiItem(objItem);
            return false;
        }

        /// <summary>
        /// Renumbers from inicial to the end. Callers pass the position where an entry was removed,
        /// since earlier positions are unchanged.
        /// </summary>
        private void corrigeIndexItens(List<iItemControler> objList, int inicial)
        {
            for (int i = inicial; i < objList.Count; i++)
            {
                objList[i].setIndexPedido(i);
            }
        }

        /// <summary>
        /// Counts the rows from this order's comanda plus their add-ons, minus one, and gives -1
        /// when there are none. Two such rows, the first with 2 add-ons, give -1 + 3 + 1 = 3.
        /// </summary>
        public int getIndexItemVendido()
        {
            int indexItem = -1;

            for (int i = 0; i < objItens.Count; i++)
            {
                if (objItens[i].Comanda_original == this.cmd_ped)
                    indexItem += 1 + objItens[i].getNumeroAdicionais();
            }
            return indexItem;
        }

        public decimal getTotalAlteracaoFiscal()
        {
            return Valor_alt_ped + getServico();
        }

        /// <summary>
        /// A ratio, not a percentage: gross 100, adjustment -10 and service 9 give -0.01. A zero
        /// gross with a non-zero total makes the decimal division throw.
        /// </summary>
        public decimal getPorcentagemAlteracaoFiscal()
        {
            decimal total = getTotalAlteracaoFiscal();
            if (total != 0)
                return total / total_bruto_ped;
            return 0;
        }

        public decimal getTotalTributos()
        {
            // Only lines with a positive altered value count, the same lines the fiscal document
            // receives.
            return getItens_NF().Sum(x => x.getTributosTotais());
        }

        /// <summary>
        /// True only when codigo is non-zero and the order has no items yet.
        /// </summary>
        public bool getVendeEntregaAutomatica(int codigo)
        {
            if (codigo == 0 || objItens.Count > 0)
                return false;
            foreach (var obj in objItens)
                if (obj.Cod_prod == codigo)
                    return false;
            return true;
        }

        public DateTime getDataHora()
        {
            // Needs at least one item.
            return objItens[0].Dt_hr_it;
        }

        public decimal getTotalConta()
        {
            return Total_alt_ped + getServico();
        }

        /// <summary>
        /// A zero head count is replaced by 1 and stored on the order. A total of 100.00 for 3
        /// people gives 33.33.
        /// </summary>
        public decimal getTotalContaPorPessoa()
        {
            if (Numero_pessoas_ped == 0)
                Numero_pessoas_ped = 1;
            return util.Arredondar(getTotalConta() / Numero_pessoas_ped, 2);
        }

        /// <summary>
        /// Kilo-priced or fractional quantities count as one unit each, and whole quantities add
        /// their value. For example, 2 units and 0.350 kg give 3.
        /// </summary>
        public static int getTotalQtd(List<item> list)
        {
            int qtd = 0;
            foreach (item item in list)
                if (item.unidadeKilo() || item.Qtd_it % 1 > 0)
                    qtd++;
                else
                    qtd += (int)item.Qtd_it;
            return qtd;
        }

        public decimal getTotalProdutos()
        {
            return total_bruto_ped;
        }

        public string getAlteracaoDesc()
        {
            // A zero adjustment also reports "Acrescimo".
            if (valor_alt_ped < 0)
                return "Desconto";
            return "Acrescimo";
        }

        /// <summary>
        /// A ratio of the gross: -10 on 200 gives -0.05.
        /// </summary>
        public decimal getPorcentagemAlteracaoTotal()
        {
            if (valor_alt_ped != 0)
                return (valor_alt_ped / total_bruto_ped);
            return 0;
        }

        /// <summary>
        /// Each item's service is rounded to two places before summing, so the total can differ
        /// from rounding the whole sum once. With selecionados, only items whose
        /// get_iItemPdv_Consulta() is true count.
        /// </summary>
        public decimal getServicoTotalItens(bool selecionados = false)
        {
            return objItens
                .Where(i => selecionados ? i.get_iItemPdv_Consulta() : true)
                .Where(i => i.Paga_servico_it)
                .Sum(i => util.Arredondar(i.getValorTotalFinal() * servicoPorcentagem, 2));
        }

        public decimal getServico()
        {
            // With service switched off the order charges none, whatever the items carry.
            if (!servico_ped)
                return 0;
            return getServicoTotalItens();
        }

        public iItemControler getItemRaiz(iItemControler objItem)
        {
            return ObjItensC[objItem.getIndexPedido()];
        }

        public List<iItemPdv> getUltimoItem()
        {
            return ultimoItem.getItensAll().Cast<iItemPdv>().ToList();
        }

        public iItemPdv getUltimoItemRaiz()
        {
            // Resolves the last flat row to its grouped root, so the order must not be empty.
            return getItemRaiz(objItens[objItens.Count - 1]).getItem();
        }

        public List<item> getItensAll()
        {
            return getItensAll(objItensC);
        }

        /// <summary>
        /// The merged list is renumbered before flattening, so IndexPedido on its entries refers to
        /// the merged positions.
        /// </summary>
        public List<item> getItensAllUnificados()
        {
            List<iItemControler> list = getItensUnificados(objItensC);
            corrigeIndexItens(list, 0);
            return getItensAll(list);
        }

        /// <summary>
        /// With both flags all lines are kept. With only imprimeProdZero, zero-valued add-ons are
        /// dropped. With only imprimeAddZero, zero-valued non-add-ons are dropped. With neither,
        /// every zero line is dropped.
        /// </summary>
        public List<item> getItens_CC(bool imprimeProdZero, bool imprimeAddZero)
        {
            if (imprimeProdZero && imprimeAddZero)
                return getItensAllUnificados();
            if (imprimeProdZero)
                return getItensAllUnificados()
                    .Where(x => !(x is itemAdicional) || x.getValorTotalAlterado() != 0)
                    .ToList();
            if (imprimeAddZero)
                return getItensAllUnificados()
                    .Where(x => x is itemAdicional || x.getValorTotalAlterado() != 0)
                    .ToList();
            return getItensAllUnificados()
                .Where(x => x.getValorTotalAlterado() != 0)
                .ToList();
        }

        /// <summary>
        /// Zero and negative lines, such as exchanged items, are left out.
        /// </summary>
        public List<item> getItens_NF()
        {
            return getItensAllUnificados()
                .Where(x => x.getValorTotalAlterado() > 0)
                .ToList();
        }

        public List<item> getItens()
        {
            return objItens;
        }

        /// <summary>
        /// A controller with no match is added through getClone. Each later one is offered to the
        /// existing entries in order, and the first whose setUnifica returns true absorbs it, so
        /// order of first appearance is kept.
        /// </summary>
        public static List<iItemControler> getItensUnificados(List<iItemControler> objItens)
        {
            List<iItemControler> objList = new List<iItemControler>();

            foreach (iItemControler obj in objItens)
            {
                bool achou = false;
                foreach (iItemControler objControler in objList)
                {
                    if (achou = objControler.setUnifica(obj))
                        break;
                }
                if (!achou)
                    objList.Add(obj.getClone());
            }
            return objList;
        }

        /// <summary>
        /// Same merge as getItensUnificados, under the production rule setUnificaProducao.
        /// </summary>
        public static List<iItemControler> getItensUnificadosProducao(List<iItemControler> objItens)
        {
            List<iItemControler> objList = new List<iItemControler>();

            foreach (iItemControler obj in objItens)
            {
                bool achou = false;
                foreach (iItemControler objControler in objList)
                {
                    if (achou = objControler.setUnificaProducao(obj))
                        break;
                }
                if (!achou)
                    objList.Add(obj.getClone());
            }
            return objList;
        }

        private List<item> getItensAll(List<iItemControler> objList)
        {
            List<item> objTodos = new List<item>();

            foreach (iItemControler obj in objList)
                objTodos.AddRange(obj.getItensAll());
            return objTodos;
        }

        public List<iItemControler> getItensProducao()
        {
            // Returns the order's own controllers, not clones.
            return objItensC.Where(x => x.imprimeCupomProducao()).ToList();
        }

        /// <summary>
        /// Collects the root item of every controller from the given one's position to the end.
        /// </summary>
        public List<iItemPdv> getItensAbaixoDelecao(iItemControler objItem)
        {
            List<iItemPdv> objList = new List<iItemPdv>();

            for (int i = objItem.getIndexPedido(); i < ObjItensC.Count; i++)
                objList.Add(ObjItensC[i].getItem());
            return objList;
        }

        /// <summary>
        /// Groups the flat rows by Lugar_mesa. Each group becomes a new order whose ObjItens setter
        /// regroups those same item objects, and setDadosDivisao runs afterwards so the seat's
        /// gross exists before the adjustment is shared.
        /// </summary>
        public List<pedido> getPedidoDividoLugar()
        {
            List<pedido> objList = new List<pedido>();

            var obj = from item in objItens
                      group item by item.Lugar_mesa
                      into g
                      select new { pedLugar_mesa = g.Key, pedItens = g };
            foreach (var item in obj)
            {
                pedido pedido = new pedido();
                pedido.ObjItens = item.pedItens.ToList();
                pedido.setDadosDivisao(this);
                objList.Add(pedido);
            }
            // The setter renumbered the shared items by seat; they get their places in this order back.
            corrigeIndexItens(objItensC, 0);

            return objList;
        }

        private void setDadosDivisao(pedido pedidoOriginal)
        {
            // The gross is the sum of this seat's final item values, and the setter resets the
            // altered total to it.
            Total_bruto_ped = objItens.Sum(x => x.getValorTotalFinal());
            // The original adjustment is shared in proportion to this seat's share of the gross.
            // With a 100.00 order, a -10.00 discount and a 30.00 seat the seat gets "D$" -3.00.
            // The rounded shares need not add back to the original, and a zero original gross
            // gives no share.
            if (pedidoOriginal.Total_bruto_ped != 0)
                setAlteracaoTotal(pedidoOriginal.Tipo_alt_ped, Math.Round((Total_bruto_ped / pedidoOriginal.Total_bruto_ped) * pedidoOriginal.valor_alt_ped, 2));
            // Only the flag is copied; service is recomputed from this seat's items.
            Servico_ped = pedidoOriginal.Servico_ped;
        }

        public int getLugar()
        {
            // The seat of the first item, which is the seat of all items after a split.
            return objItens[0].Lugar_mesa;
        }

        public void setAddItem(iItemControler objItem)
        {
            // The gross rises by the item's altered value. The new controller takes the next free
            // index and becomes the last item.
            this.Total_bruto_ped += objItem.getValorTotalAlterado();
            objItem.setIndexPedido(ObjItensC.Count);
            ObjItensC.Add(objItem);
            objItens.AddRange(objItem.getItens());
            ultimoItem = objItem;
        }

        /// <summary>
        /// The add-on is attached only to its parent item and enters neither list. Passing false
        /// keeps the previous last item selected.
        /// </summary>
        public void setAddAdicional(item objItem, item objAdicional, bool selectUltimoItem = true)
        {
            this.Total_bruto_ped += objAdicional.getValorTotalAlterado();
            objItem.addAdicional(objAdicional);
            if (selectUltimoItem)
                ultimoItem = objAdicional;
        }

        /// <summary>
        /// An add-on is detached from the parent whose Id matches its Vinculado_add_it. Any other
        /// controller is removed with all its rows, and renumbering starts at the index it still
        /// holds, which is now the next item's slot.
        /// </summary>
        public void setRemoveItem(iItemControler objItem)
        {
            this.Total_bruto_ped -= objItem.getValorTotalFinal();

            if (objItem is itemAdicional)
            {
                item adicional = (item)objItem;
                foreach (item it in objItens)
                    if (it.Id == adicional.Vinculado_add_it)
                    {
                        it.removeAdicional(adicional);
                        break;
                    }
            }
            else
            {
                this.ObjItensC.Remove(objItem);
                foreach (var item in objItem.getItensAll())
                    objItens.Remove(item);
                corrigeIndexItens(ObjItensC, objItem.getIndexPedido());
            }

            // An order emptied this way loses its sequence number.
            if (ObjItensC.Count == 0)
                this.num_seq_ped = 0;
        }

        /// <summary>
        /// The item's altered and final totals become its gross plus valor, so a discount is passed
        /// as a negative amount. The caller supplies diferenca for the order gross.
        /// </summary>
        public void setDescontoItem(item objItem, string tipo, decimal valor, decimal diferenca)
        {
            objItem.Tipo_alt_it = tipo;
            objItem.Valor_alt_it = valor;
            objItem.Total_alt_it = objItem.Total_bruto_it + valor;
            objItem.Total_final_it = objItem.Total_alt_it;
            Total_bruto_ped += diferenca;
        }

        /// <summary>
        /// diferenca, supplied by the caller, moves the item's gross, altered and final totals and
        /// the order gross together.
        /// </summary>
        public void setAlteraValorUnitarioItem(item objItem, decimal valor, decimal diferenca)
        {
            objItem.Valor_venda_it = valor;
            objItem.Total_bruto_it += diferenca;
            objItem.Total_alt_it += diferenca;
            objItem.Total_final_it = objItem.Total_alt_it;
            Total_bruto_ped += diferenca;
        }

        /// <summary>
        /// An empty type or zero value leaves the current adjustment untouched. The sign of valor
        /// is ignored: a type starting with "D" makes it negative, and any other makes it positive.
        /// A second character other than "$" means a percentage of the gross, so "A%" with 10 on
        /// 50.00 gives 5.00. The type is stored as its letter plus "$", so reapplying it treats the
        /// value as an amount.
        /// </summary>
        public void setAlteracaoTotal(string tipo, decimal valor)
        {
            if (string.IsNullOrEmpty(tipo) || valor == 0)
                return;
            valor = Math.Abs(valor);
            if (tipo.Substring(1, 1) == "$")
                valor_alt_ped = valor;
            else
                valor_alt_ped = util.Arredondar((total_bruto_ped * valor) / 100, 2);
            if (tipo.Substring(0, 1) == "D")
                valor_alt_ped = -valor_alt_ped;
            Tipo_alt_ped = tipo.Substring(0, 1) + "$";
            Total_alt_ped = Total_bruto_ped + valor_alt_ped;
        }

        public void setRemoveDescontoTotal()
        {
            Tipo_alt_ped = string.Empty;
            Valor_alt_ped = 0;
            Total_alt_ped = Total_bruto_ped;
        }

        /// <summary>
        /// Only totals and lists are reset; the adjustment, sequence number and other header fields
        /// stay as they are.
        /// </summary>
        public void setClear()
        {
            total_bruto_ped = total_alt_ped = 0;
            objItens = new List<item>();
            objItensC = new List<iItemControler>();
        }

        /// <summary>
        /// Turns the order into its negative for an exchange. Every quantity and both totals are
        /// negated, and the order adjustment is removed.
        /// </summary>
        public void setTroca()
        {
            foreach (item item in getItensAll())
                item.setQuantidade(-item.getQtd());
            total_alt_ped = total_bruto_ped = -total_bruto_ped;
            setRemoveDescontoTotal();
        }

        /// <summary>
        /// The list is created on first use. When every note is cancelled it throws. Otherwise it
        /// returns the first note that is Offline, Arquivado or Autorizada, and null when there is
        /// none, including an empty list.
        /// </summary>
        public nfe NFCeEmitida()
        {
            if (listNFCe == null)
                listNFCe = new List<nfe>();
            if (listNFCe.Count > 0)
                if (listNFCe.Where(i => i.Status == NFeStatus.Cancelada).Count() == ListNFCe.Count)
                    throw new Exception("NFCe Cancelada");
            // Arquivado: authorised, its processed XML archived (ControlerNFCe.EnviaNFCe), which
            // is what the receipt is printed from.
            foreach (nfe item in listNFCe)
                if (item.Status == NFeStatus.Offline || item.Status == NFeStatus.Arquivado || item.Status == NFeStatus.Autorizada)
                    return item;
            return null;
        }

        /// <summary>
        /// Results start with a space. Only Offline and Autorizada match here, giving the first
        /// three letters of the status name, for example "Aut". Any other mix, including
        /// archived-only notes, lists every number after "?".
        /// </summary>
        public string NFCeStatus()
        {
            if (listNFCe == null || listNFCe.Count == 0)
                return string.Empty;
            if (listNFCe.Where(i => i.Status == NFeStatus.Cancelada).Count() == ListNFCe.Count)
                return " NFCe Canc: " + string.Join(", ", listNFCe.Select(i => i.ObjIdent.NNF.ToString()).ToArray());
            foreach (nfe item in listNFCe)
                if (item.Status == NFeStatus.Offline || item.Status == NFeStatus.Autorizada)
                    return " NFCe " + item.Status.ToString().Substring(0, 3) + " " + item.ObjIdent.NNF;
            return " NFCe ? " + string.Join(", ", listNFCe.Select(i => i.ObjIdent.NNF.ToString()).ToArray());
        }

        /// <summary>
        /// The order's key for iCodigo is its sequence number, boxed.
        /// </summary>
        public object getCodigo()
        {
            return Num_seq_ped;
        }
    }
}
