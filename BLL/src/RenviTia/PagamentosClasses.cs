/*
 * Models a sale order filled from JSON, how it is split across tabs, and a stored queue entry that
 * tracks three processing steps of such an order. A Pedido holds Items, and each Item may have
 * nested vinculados and adicionais plus a list of comandasDividir tabs. getPedidos turns one
 * Pedido into one Pedido per tab, cloning items and dividing quantities with
 * Item.DivideQuantidadeComandas. The string constructor builds a Pedido from text values, parsing
 * pagamentos from a '!'-separated list. ComandoVendeItens wraps a stored row, fills a Pedido from
 * its json column, and exposes the banco, catraca and producao flags as images and their
 * exceptions as text.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

namespace RenviTia
{
    public class ComandasDividir
    {
        public int comanda { get; set; }
        public decimal quantidade { get; set; }
    }
    public class Item
    {
        public int cadeira { get; set; }
        public string descricao { get; set; }
        public long produto { get; set; }
        public long produtoCombo { get; set; }
        public decimal quantidade { get; set; }
        public int tabela { get; set; }
        public decimal valor_unitario { get; set; }
        public List<Item> vinculados { get; set; }
        public List<Item> adicionais { get; set; }
        public List<ComandasDividir> comandasDividir { get; set; }

        /// <summary>
        /// Deep-copies vinculados and adicionais recursively. comandasDividir is not copied:
        /// MemberwiseClone copies only the reference, so the clone shares that list with the
        /// original.
        /// </summary>
        public Item Clone()
        {
            Item clone = (Item)this.MemberwiseClone();
            if (clone.vinculados != null)
                clone.vinculados = vinculados.Select(v => v.Clone()).ToList();
            if (clone.adicionais != null)
                clone.adicionais = adicionais.Select(a => a.Clone()).ToList();
            return clone;
        }
        /// <summary>
        /// Collects produto and produtoCombo of this item and of every nested item, depth first.
        /// Zeros and duplicates are kept here; Pedido.getProdutosCodigos removes them later.
        /// </summary>
        public List<long> getAllItems()
        {
            List<long> codigos = new List<long>() { produto, produtoCombo };
            if (vinculados != null)
                codigos.AddRange(vinculados.SelectMany(v => v.getAllItems()));
            if (adicionais != null)
                codigos.AddRange(adicionais.SelectMany(a => a.getAllItems()));
            return codigos;
        }
        /// <summary>
        /// Each tab gets the share from util.Arredondar with 3, and the last tab gets the share
        /// plus quantidade minus share times count, so the parts sum to quantidade. For example,
        /// with a share of 3.333 for 10 over 3 tabs, the last tab gets 3.333 + 10 - 9.999 = 3.334.
        /// An empty comandasDividir makes the decimal division throw DivideByZeroException.
        /// </summary>
        public void DivideQuantidadeComandas()
        {
            var quantidadeAdivdir = util.Arredondar(quantidade / comandasDividir.Count, 3);
            for (var i = 0; i < comandasDividir.Count; i++)
                if (i == comandasDividir.Count - 1)
                    comandasDividir[i].quantidade = quantidadeAdivdir + quantidade - quantidadeAdivdir * comandasDividir.Count;
                else
                    comandasDividir[i].quantidade = quantidadeAdivdir;
        }
    }
    public class Pagamento
    {
        public int cod_moeda { get; set; }
        public decimal valor { get; set; }
    }
    public class Pedido
    {
        public Pedido() { }
        /// <summary>
        /// Parses text inputs. pagamento holds alternating cod_moeda and valor parts separated by
        /// '!', e.g. "1!10!3!5" gives two Pagamento entries. An odd number of parts, including an
        /// empty string, adds none. items is left null.
        /// </summary>
        public Pedido(string abt, string cmd, string servico, string desconto, string pagamento, string fechaCmd, string cpf, string notaFiscal)
        {
            this.caixa = Convert.ToInt32(abt);
            this.comanda = Convert.ToInt32(cmd);
            this.servico = util.Boolean(servico);
            this.desconto = util.ConvertToDecimal(desconto);
            this.fechaCmd = util.Boolean(fechaCmd);
            this.cpf = cpf;
            this.notaFiscal = util.Boolean(notaFiscal);
            this.pagamentos = new List<Pagamento>();
            string[] s = pagamento.Split('!');
            if (s.Length % 2 == 0)
                for (int i = 0; i < s.Length; i += 2)
                    this.pagamentos.Add(new Pagamento() { cod_moeda = Convert.ToInt32(s[i]), valor = util.ConvertToDecimal(s[i + 1]) });
        }
        public string uuid { get; set; }
        public int comanda { get; set; }
        public string identificador { get; set; }
        public List<Item> items { get; set; }
        public int vendedor { get; set; }
        public int caixa { get; set; }
        public bool viagem { get; set; }
        public List<Pagamento> pagamentos { get; set; }
        public bool servico { get; set; }
        public decimal desconto { get; set; }
        public bool fechaCmd { get; set; }
        public string cpf { get; set; }
        public bool notaFiscal { get; set; }
        public bool imprimeProducaoCaixa { get; set; }
        /// <summary>
        /// Returns cod_prod_preco and every product code in items, with codes of zero or below
        /// dropped, duplicates removed, and the rest sorted numerically before conversion to
        /// strings. For example, 5 with item codes 3, 0 and 5 yields "3", "5". items must not be
        /// null.
        /// </summary>
        public List<string> getProdutosCodigos(long cod_prod_preco)
        {
            List<long> codigos = new List<long>() { cod_prod_preco };
            codigos.AddRange(items.SelectMany(i => i.getAllItems()).ToList());
            return codigos.Where(i => i > 0).Distinct().OrderBy(i => i).Select(i => i.ToString()).ToList();
        }
        /// <summary>
        /// Whether the item goes to tab c when the order is split: a tab it is divided into, or
        /// the order's own tab for an item not divided.
        /// </summary>
        public bool naComanda(Item i, int c)
        {
            return i.comandasDividir.Any(d => d.comanda == c) || (i.comandasDividir.Count == 0 && c == this.comanda);
        }
        /// <summary>
        /// When no item has a split tab, the order itself is returned. Otherwise the tabs are all
        /// comandasDividir entries in first-seen order, with the order's own tab added last if
        /// unsplit items exist. Each new Pedido gets only comanda and items, so caixa, pagamentos
        /// and the other fields are not carried over. Every item needs a non-null comandasDividir.
        /// </summary>
        public List<Pedido> getPedidos()
        {
            List<int> comandas = items.SelectMany(i => i.comandasDividir).Select(c => c.comanda).Distinct().ToList();
            if (comandas.Count > 0 && !comandas.Contains(this.comanda) && items.Any(i => i.comandasDividir.Count == 0))
                comandas.Add(this.comanda);
            List<Pedido> pedidos = new List<Pedido>();
            if (comandas.Count > 0)
                foreach (int c in comandas)
                {
                    Pedido pedido = new Pedido() { comanda = c, items = new List<Item>() };
                    // Items with no split go only to the order's own tab, which is added to the
                    // tab list when such items exist.
                    foreach (Item i in items.Where(i => naComanda(i, c)).ToList())
                    {
                        Item item = i.Clone();
                        if (i.comandasDividir.Count > 0)
                        {
                            // This runs on the original item again for each tab it appears in, and
                            // gives the same shares each time. The clone takes the sum of this
                            // tab's entries, so a tab listed twice gets both shares.
                            i.DivideQuantidadeComandas();
                            item.quantidade = i.comandasDividir.Where(d => d.comanda == c).Sum(d => d.quantidade);
                        }
                        pedido.items.Add(item);
                    }
                    pedidos.Add(pedido);
                }
            else
                pedidos.Add(this);
            return pedidos;
        }
    }
    public class ComandoVendeItens
    {
        /// <summary>
        /// Shared by all instances; the Image properties return null until these are assigned.
        /// </summary>
        public static Bitmap bitmapSucesso;
        public static Bitmap bitmapErro;
        long id;
        string json;
        bool banco;
        bool catraca;
        bool producao;
        Exception exBancoDados;
        Exception exCatraca;
        Exception exProducao;
        Pedido pedido;
        DateTime data;
        public static List<ComandoVendeItens> retornaComandos(System.Data.DataTable table)
        {
            return table.AsEnumerable().Select(r => retornaComando(r)).ToList();
        }
        public static ComandoVendeItens retornaComando(System.Data.DataRow row)
        {
            // Expects columns id, json, banco, catraca, producao and data, with the three flags
            // converted through FormataBD.Boolean.
            return new ComandoVendeItens(Convert.ToInt64(row["id"]), row["json"].ToString(), FormataBD.Boolean(row["banco"]), FormataBD.Boolean(row["catraca"]), FormataBD.Boolean(row["producao"]), Convert.ToDateTime(row["data"]));
        }
        public ComandoVendeItens(long id, string json, bool banco, bool catraca, bool producao, DateTime data)
        {
            this.id = id;
            this.json = json;
            this.banco = banco;
            this.catraca = catraca;
            this.producao = producao;
            this.data = data;
            this.pedido = new Pedido();
            util.JSONpopulate(this.json, pedido);
        }
        /// <summary>
        /// Builds an entry not yet stored, with id 0, all three flags false and the current time.
        /// </summary>
        public ComandoVendeItens(string json) : this(0, json, false, false, false, DateTime.Now) { }

        public long Id { get { return this.id; } set { this.id = value; } }
        public string Json { get { return this.json; } set { this.json = value; } }
        public bool Banco { get { return this.banco; } set { this.banco = value; } }
        public bool Catraca { get { return this.catraca; } set { this.catraca = value; } }
        public bool Producao { get { return this.producao; } set { this.producao = value; } }
        public Exception ExBancoDados { get { return this.exBancoDados; } set { this.exBancoDados = value; } }
        public Exception ExCatraca { get { return this.exCatraca; } set { this.exCatraca = value; } }
        public Exception ExProducao { get { return this.exProducao; } set { this.exProducao = value; } }
        public Pedido Pedido { get { return this.pedido; } set { this.pedido = value; } }
        public String Comanda { get { return this.pedido != null ? pedido.comanda.ToString() : string.Empty; } }
        public String Identificacao { get { return this.pedido != null ? pedido.identificador : string.Empty; } }
        public Bitmap ImageBanco { get { return this.banco ? bitmapSucesso : bitmapErro; } }
        public Bitmap ImageCatraca { get { return this.catraca ? bitmapSucesso : bitmapErro; } }
        public Bitmap ImageProducao { get { return this.producao ? bitmapSucesso : bitmapErro; } }
        /// <summary>
        /// Joins the ToString text of the three exceptions with blank lines and then trims, so a
        /// null first or last exception leaves no gap at the ends.
        /// </summary>
        public string ExceptionString { get { return $"{exBancoDados}\r\n\r\n{exCatraca}\r\n\r\n{exProducao}".Trim(); } }
        public bool AppErro() { return exBancoDados != null || exCatraca != null || exProducao != null; }
        /// <summary>
        /// Aggregate has no seed and throws InvalidOperationException when no exception is set, so
        /// call this only when AppErro returns true.
        /// </summary>
        public string AppErroString() { return new List<Exception> { exBancoDados, exCatraca, exProducao }.Where(e => e != null).Select(e => e.Message).Aggregate((a, b) => a + "\r\n\r\n" + b); }
    }
}
