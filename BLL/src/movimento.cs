/*
 * Models one cash-register movement (a sale, deposit, withdrawal, return and so on) whose
 * behaviour is chosen by the numeric movement type in cod_tipo_mov. Instances are built from
 * database rows through retornaMovimento, or directly at the till, and hold the linked caixa,
 * pedido, cliente, a list of movimento_moeda payment entries and, for instalment receipts, paid
 * titulos. Most methods compare the type code against fixed sets and read or modify the payment
 * list, so that list must be set before they run. Static members return SQL filter fragments that
 * assume the table aliases m, i and f. With opt-in JSON serialization, only the members tagged
 * with JsonProperty are exported, many of them read through the pedido.
 */
using MercadoPago;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace BLL
{
    /// <summary>
    /// Opt-in serialization means only members tagged with JsonProperty are written, including
    /// private fields under their mapped names. The nuvem_* expression properties dereference
    /// objPedido, so serializing needs a non-null pedido.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class movimento : iItemPdv, iCodigo
    {
        public enum TipoDoc { NFCe = 4 } //tipo de busca de caixaDAO.getMovimento(int, object): 4 = pelo id da nfce
        [JsonProperty(PropertyName = "lojaId")]
        public int lojaId { get; set; }

        private bool preencheCampos;
        public bool PreencheCampos
        {
            get { return preencheCampos; }
            set { preencheCampos = value; }
        }

        /// <summary>
        /// Gives the sign a movement's value takes in totals. Vale, sangria, pagamento, devolução
        /// and devolução correntista (types 6, 7, 8, 9, 13) count as outflows and return -1. Every
        /// other code, unknown ones included, returns 1.
        /// </summary>
        public int Sinal
        {
            get
            {
                if (cod_tipo_mov == 6 ||    //vale
                    cod_tipo_mov == 7 ||    //sangria
                    cod_tipo_mov == 8 ||    //Pagamento    
                    cod_tipo_mov == 9 ||    //Devolução    
                    cod_tipo_mov == 13)     //Devolução correntista
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        }
        private string caixa_desc;
        public string Caixa_desc
        {
            get
            {
                return caixa_desc;
            }
            set
            {
                caixa_desc = value;
            }
        }

        [JsonProperty(PropertyName = "mov")]
        private int cod_mov;
        public int Cod_mov
        {
            get
            {
                return cod_mov;
            }
            set
            {
                cod_mov = value;
            }
        }

        caixa objCaixa;
        public caixa ObjCaixa
        {
            get
            {
                return objCaixa;
            }
            set
            {
                objCaixa = value;
            }
        }

        [JsonProperty(PropertyName = "caixa_abertura")]
        private int num_abt_cx;
        public int Num_abt_cx
        {
            get
            {
                return num_abt_cx;
            }
            set
            {
                num_abt_cx = value;
            }
        }

        [JsonProperty(PropertyName = "tipoMovimentoId")]
        private int cod_tipo_mov;
        public int Cod_tipo_mov
        {
            get
            {
                return cod_tipo_mov;
            }
            set
            {
                cod_tipo_mov = value;
            }
        }

        pedido objPedido;
        public pedido ObjPedido
        {
            get
            {
                return objPedido;
            }
            set
            {
                objPedido = value;
            }
        }

        private int cod_cli;
        public int Cod_cli
        {
            get
            {
                return cod_cli;
            }
            set
            {
                cod_cli = value;
            }
        }

        cliente objCliente;
        public cliente ObjCliente
        {
            get
            {
                return objCliente;
            }
            set
            {
                objCliente = value;
            }
        }

        [JsonProperty(PropertyName = "valor_movimento")]
        private decimal valor_movimento;
        public decimal Valor_movimento
        {
            get
            {
                return valor_movimento;
            }
            set
            {
                valor_movimento = value;
            }
        }

        /// <summary>
        /// Serialized as saldo_outros. Its sign picks the type 3 description and it is subtracted
        /// from valor_movimento for the type 10 store-credit line in getPagamentosNotaFiscal.
        /// </summary>
        [JsonProperty(PropertyName = "saldo_outros")]
        private decimal valor1;
        public decimal Valor1
        {
            get
            {
                return valor1;
            }
            set
            {
                valor1 = value;
            }
        }

        private DateTime dt_hr_rec;
        public DateTime Dt_hr_rec
        {
            get
            {
                return dt_hr_rec;
            }
            set
            {
                dt_hr_rec = value;
            }
        }

        [JsonProperty(PropertyName = "descricao")]
        private string desc_mov;
        public string Desc_mov
        {
            get
            {
                return desc_mov;
            }
            set
            {
                desc_mov = value;
            }
        }


        private int conta_classificacao;
        public int Conta_classificacao
        {
            get { return conta_classificacao; }
            set { conta_classificacao = value; }
        }

        /// <summary>
        /// Payment entries for this movement. Change is stored as negative amounts, and most
        /// payment methods here iterate the list without a null check.
        /// </summary>
        [JsonProperty(PropertyName = "recebimentos")]
        private List<movimento_moeda> objListMovimentoMoeda;
        public List<movimento_moeda> ObjListMovimentoMoeda
        {
            get
            {
                return objListMovimentoMoeda;
            }
            // The setter re-runs mudaDescricaoTroco after each assignment, so cod_tipo_mov should
            // already be set when a list is assigned. The type decides whether negative cash
            // entries are marked as change.
            set
            {
                objListMovimentoMoeda = value;
                mudaDescricaoTroco();
            }
        }

        List<titulo> objTitulosPagos;
        public List<titulo> ObjTitulosPagos
        {
            get
            {
                return objTitulosPagos;
            }
            set
            {
                objTitulosPagos = value;
            }
        }

        /// <summary>
        /// Creates a new à vista movement (type 1) for an open register. The empty list is assigned
        /// through the property, so mudaDescricaoTroco runs but has no entries to mark.
        /// </summary>
        public movimento(int num_abt_cx, string caixa_desc)
        {
            this.cod_tipo_mov = 1;
            this.num_abt_cx = num_abt_cx;
            this.caixa_desc = caixa_desc;
            this.ObjListMovimentoMoeda = new List<movimento_moeda>();
            this.desc_mov = string.Empty;
        }

        /// <summary>
        /// Builds a movement from string column values. A value that fails to parse leaves its
        /// field at the default written by TryParse, which is 0 for numbers and DateTime.MinValue
        /// for the date. The register opening number is parsed from objCaixa, so objCaixa must not
        /// be null.
        /// </summary>
        public movimento(string cod_mov,
            caixa objCaixa,
            string cod_tipo_mov,
            pedido objPedido,
            string cod_cli,
            string valor_movimento,
            string valor1,
            string dt_hr_rec,
            string desc_mov)
        {
            if (int.TryParse(cod_mov, out this.cod_mov)) { }
            this.objCaixa = objCaixa;
            if (int.TryParse(cod_tipo_mov, out this.cod_tipo_mov)) { }
            this.objPedido = objPedido;
            if (int.TryParse(cod_cli, out this.cod_cli)) { }
            if (decimal.TryParse(valor_movimento, out this.valor_movimento)) { }
            if (decimal.TryParse(valor1, out this.valor1)) { }
            if (DateTime.TryParse(dt_hr_rec, out this.dt_hr_rec)) { }
            this.desc_mov = desc_mov.ToString();
            this.caixa_desc = string.Empty;
            int.TryParse(objCaixa.Num_abt_cx, out num_abt_cx);
        }

        /// <summary>
        /// Assigns the payment list straight to the field, so mudaDescricaoTroco is not run and
        /// existing entries keep their change marking as given.
        /// </summary>
        public movimento(string cod_tipo_mov,
            string cod_mov,
            List<movimento_moeda> objListMovimentoMoeda)
        {
            if (int.TryParse(cod_tipo_mov, out this.cod_tipo_mov)) { }
            if (int.TryParse(cod_mov, out this.cod_mov)) { }
            this.objListMovimentoMoeda = objListMovimentoMoeda;
        }

        /// <summary>
        /// SQL condition for sale types à vista, correntista and crediário on a query aliasing the
        /// movement table as m.
        /// </summary>
        public static string Venda
        {
            get
            {
                // 10 crediário
                return "m.cod_tipo_mov in (1, 2, 10)";
            }
        }

        /// <summary>
        /// Adds the return types 9 and 13 to the sale types, for queries that net returns against
        /// sales.
        /// </summary>
        public static string VendaDevolucao
        {
            get
            {
                return "m.cod_tipo_mov in (1, 2, 9, 10, 13)";
            }
        }

        /// <summary>
        /// Needs the item table aliased as i and keeps only items whose deleta_it is 0.
        /// </summary>
        public static string VendaDevolucaoItens
        {
            get
            {
                return "i.deleta_it = 0 AND " + VendaDevolucao;
            }
        }

        /// <summary>
        /// Compares full timestamps. DateBetween compares only the date part, so its end day is
        /// included in full.
        /// </summary>
        public static string DateHourBetween(DateTime inicio, DateTime fim)
        {
            return string.Format("m.dt_hr_rec between '{0}' and '{1}'", FormataBD.DataHora(inicio), FormataBD.DataHora(fim));
        }

        public static string DateBetween(DateTime inicio, DateTime fim)
        {
            return string.Format("DATE(m.dt_hr_rec) between '{0}' and '{1}'", FormataBD.Data(inicio), FormataBD.Data(fim));
        }

        /// <summary>
        /// Returns an AND clause to append to a WHERE. The caller supplies the parenthesised list,
        /// e.g. "(3,7)" gives " AND f.cod_cli IN (3,7)". Null or empty input returns an empty
        /// string, so no filter is added.
        /// </summary>
        static string PrimaryIN(string primary, string selecionados)
        {
            if (string.IsNullOrEmpty(selecionados))
            {
                return string.Empty;
            }
            return selecionados = " AND " + primary + " IN " + selecionados;
        }

        public static string FuncionarioIN(string selecionados)
        {
            return PrimaryIN("f.cod_cli", selecionados);
        }

        public static string ItemIN(string selecionados)
        {
            return PrimaryIN("i.cod_prod", selecionados);
        }

        /// <summary>
        /// The row must contain every listed column. The caixa and pedido are also built from this
        /// same row, so the query has to join their columns as well.
        /// </summary>
        public static movimento retornaMovimento(DataRow row)
        {
            return new movimento(row["cod_mov"].ToString(),
                                  caixa.retornaCaixa(row),
                                  row["cod_tipo_mov"].ToString(),
                                  pedido.retornaPedido(row),
                                  row["cod_cli"].ToString(),
                                  row["valor_movimento"].ToString(),
                                  row["valor1"].ToString(),
                                  row["dt_hr_rec"].ToString(),
                                  row["desc_mov"].ToString());
        }

        public static List<movimento> retornaMovimentos(DataTable table)
        {
            List<movimento> objMovimento = new List<movimento>();
            foreach (DataRow row in table.Rows)
            {
                objMovimento.Add(retornaMovimento(row));
            }
            return objMovimento;
        }

        /// <summary>
        /// Maps a type code to its full label. Type 3 depends on the sign of valor1: positive gives
        /// a deposit, negative a partial payment, zero a full payment. Codes not listed return an
        /// empty string.
        /// </summary>
        public static string getDescricaoMovimento(int cod_tipo_mov, decimal valor1)
        {
            string desc = string.Empty;

            switch (cod_tipo_mov)
            {
                case 1:
                    desc = "Compra A Vista";
                    break;
                case 2:
                    desc = "Compra Correntista";
                    break;
                case 10:
                    desc = "Compra Crediario";
                    break;
                case 3:
                    if (valor1 > 0)
                    {
                        desc = "Depósito Correntista";
                    }
                    else if (valor1 < 0)
                    {
                        desc = "Pagamento Parcial Correntista";
                    }
                    else
                    {
                        desc = "Pagamento Correntista";
                    }
                    break;
                case 4:
                    desc = "Consumo";
                    break;
                case 5:
                    desc = "Perda";
                    break;
                case 6:
                    desc = "Vale";
                    break;
                case 7:
                    desc = "Sangria";
                    break;
                case 8:
                    desc = "Pagamento";
                    break;
                case 9:
                    desc = "Devolução";
                    break;
                case 11:
                    desc = "Suprimento";
                    break;
                case 12:
                    desc = "Recebimento Crediario";
                    break;
                case 13:
                    desc = "Devolução Correntista";
                    break;
                case 14:
                    desc = "Orçamento";
                    break;
                case 15:
                    desc = "Extravio";
                    break;
            }

            return desc;
        }

        /// <summary>
        /// True only for an à vista movement that has not been saved yet (cod_mov 0), has at least
        /// one payment entry and has a pedido attached.
        /// </summary>
        public bool gravaMoedas()
        {
            return this.cod_tipo_mov == 1 &&
                    this.cod_mov == 0 &&
                    objListMovimentoMoeda != null &&
                    objListMovimentoMoeda.Count > 0 &&
                    objPedido != null;
        }

        /// <summary>
        /// Types whose movement can be cancelled: à vista and correntista sales, consumo, perda and
        /// extravio.
        /// </summary>
        public bool getCancelaMovimento()
        {
            return cod_tipo_mov == 1 ||
                   cod_tipo_mov == 2 ||
                   cod_tipo_mov == 4 ||
                   cod_tipo_mov == 5 ||
                   cod_tipo_mov == 15;
        }

        public bool getNotaFiscal()
        {
            return cod_tipo_mov == 1 || cod_tipo_mov == 2 || cod_tipo_mov == 10;
        }

        /// <summary>
        /// A saved movement is identified by its own id, e.g. "MOV: 152". An unsaved one falls back
        /// to the order sequence number, so ObjPedido must be set when cod_mov is 0.
        /// </summary>
        public string get_NSP_MOV()
        {
            if (cod_mov != 0)
            {
                return "MOV: " + this.cod_mov.ToString();
            }
            else
            {
                return "NSP: " + this.ObjPedido.Num_seq_ped.ToString();
            }
        }

        /// <summary>
        /// True while the movement is unsaved and holds at least one payment whose moeda reports
        /// SiTEF.
        /// </summary>
        public bool SiTEF_Pendente()
        {
            return cod_mov == 0 && SiTEF();
        }

        public bool SiTEF()
        {
            foreach (movimento_moeda m in objListMovimentoMoeda)
            {
                if (m.ObjMoeda.SiTEF())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clears the whole payment list, not just the SiTEF entries.
        /// </summary>
        public void SiTEF_Estorna()
        {
            this.ObjListMovimentoMoeda.Clear();
        }

        /// <summary>
        /// Blanks the SitefFuncao of the moeda inside the passed sitef object before wrapping it in
        /// a new payment entry and appending it to the list.
        /// </summary>
        public void SiTEF_AddPagamentoPendente(sitef s)
        {
            s.ObjMoeda.SitefFuncao = string.Empty;
            addPagamento(new movimento_moeda(s));
        }

        /// <summary>
        /// True only for sale types (1, 2, 10) whose pedido has no counter yet, i.e. Contador_ped
        /// is 0. objPedido must be set.
        /// </summary>
        public bool geraSequenciaAtendimento()
        {
            return this.objPedido.Contador_ped == 0 &&
                    (cod_tipo_mov == 1 ||
                    cod_tipo_mov == 2 ||
                    cod_tipo_mov == 10);
        }

        public bool isDevolucao()
        {
            return cod_tipo_mov == 9 || cod_tipo_mov == 13;
        }

        public bool isAVista()
        {
            return cod_tipo_mov == 1;
        }

        /// <summary>
        /// Types 2, 3, 6 and 13 are the ones tied to a customer account. The same set makes
        /// get_iItemPdv_ValorTotal show valor1.
        /// </summary>
        public bool isCorrentista()
        {
            return cod_tipo_mov == 2 || cod_tipo_mov == 3 || cod_tipo_mov == 6 || cod_tipo_mov == 13;
        }

        public bool isCrediario()
        {
            return cod_tipo_mov == 10 || cod_tipo_mov == 12;
        }

        /// <summary>
        /// Needs type 12 and at least one paid title attached. isCrediario alone also accepts type
        /// 10 sales.
        /// </summary>
        public bool isCrediarioPagamento()
        {
            return cod_tipo_mov == 12 && this.objTitulosPagos != null && this.objTitulosPagos.Count > 0;
        }

        public bool isPerdaConsumo()
        {
            return cod_tipo_mov == 4 || cod_tipo_mov == 5;
        }

        public bool isOrcamento()
        {
            return cod_tipo_mov == 14;
        }

        /// <summary>
        /// A movement counts as an exchange when any controller item of the pedido has a negative
        /// quantity.
        /// </summary>
        public bool isTroca()
        {
            foreach (iItemControler item in objPedido.ObjItensC)
            {
                if (item.getQtd() < 0)
                    return true;
            }
            return false;
        }

        public bool podeTroca()
        {
            return cod_tipo_mov == 1 || cod_tipo_mov == 2 || cod_tipo_mov == 10;
        }

        /// <summary>
        /// For types 1, 2, 3, 12 and 14, each negative entry in currency code 1 is flagged as
        /// change through setTroco. Entries in other currencies, and all entries of other types,
        /// are left untouched.
        /// </summary>
        public void mudaDescricaoTroco()
        {
            if (cod_tipo_mov == 1 ||
                cod_tipo_mov == 2 ||
                cod_tipo_mov == 3 ||
                cod_tipo_mov == 12 ||
                cod_tipo_mov == 14)
            {
                foreach (movimento_moeda mm in objListMovimentoMoeda)
                {
                    if (mm.ObjMoeda.Cod_moeda == 1 && mm.Valor < 0)
                        mm.setTroco();
                }
            }
        }

        /// <summary>
        /// Adds up the magnitudes of the negative payment entries. For example, entries of 50, -5
        /// and -3 give 8.
        /// </summary>
        public decimal getTrocaDevolucao()
        {
            decimal sod = 0;
            foreach (var mm in this.ObjListMovimentoMoeda)
            {
                if (mm.Valor < 0)
                    sod -= mm.Valor;
            }
            return sod;
        }

        /// <summary>
        /// Returns 0 when there is no pedido, so getTotalFalta then becomes the negative of the
        /// amount paid.
        /// </summary>
        public decimal getTotalConta()
        {
            if (this.objPedido == null)
            {
                return 0;
            }
            return ObjPedido.getTotalConta();
        }

        /// <summary>
        /// Amount still owed. A bill of 50 with 30 paid gives 20, and overpayment gives a negative
        /// value.
        /// </summary>
        public decimal getTotalFalta()
        {
            return getTotalConta() - getTotalPago();
        }

        /// <summary>
        /// Change entries are negative, so they reduce this sum.
        /// </summary>
        public decimal getTotalPago()
        {
            return objListMovimentoMoeda.Sum(x => x.Valor);
        }

        /// <summary>
        /// Remaining balance after paying the bill and debiting the given items at their altered
        /// totals. For example, 100 paid, a bill of 20 and items of 30 give 50.
        /// </summary>
        public decimal PrepagoNovoSaldo(List<item> items)
        {
            decimal totalParaSerDebitado = items.Sum(i => i.getValorTotalAlterado());
            return getTotalPago() - getTotalConta() - totalParaSerDebitado;
        }

        /// <summary>
        /// Writes 1 back into the pedido when its head count is 0, which avoids a division by zero.
        /// The split is then rounded to 2 places, e.g. 90 over 3 people gives 30.
        /// </summary>
        public decimal getTotalContaPorPessoa()
        {
            if (this.ObjPedido.Numero_pessoas_ped == 0)
            {
                this.ObjPedido.Numero_pessoas_ped = 1;
            }
            return util.Arredondar(getTotalConta() / this.ObjPedido.Numero_pessoas_ped, 2);
        }

        public decimal getTotalParcelasPagas()
        {
            if (this.ObjTitulosPagos != null)
            {
                return this.ObjTitulosPagos.Sum(x => x.Vlr_recebido_t);
            }
            return 0;
        }

        /// <summary>
        /// Throws when the payment list is empty, because index -1 is out of range.
        /// </summary>
        public movimento_moeda getLastPagamento()
        {
            return ObjListMovimentoMoeda[ObjListMovimentoMoeda.Count - 1];
        }

        public bool existePagamento()
        {
            return objListMovimentoMoeda.Count > 0;
        }

        /// <summary>
        /// True only when there is exactly one payment entry.
        /// </summary>
        public bool primeiroPagamento()
        {
            if (this.ObjListMovimentoMoeda.Count == 1)
                return true;
            return false;
        }




        public void addPagamento(movimento_moeda objMovimentoMoeda)
        {
            objListMovimentoMoeda.Add(objMovimentoMoeda);
        }

        public void removePagamento(movimento_moeda objMovimentoMoeda)
        {
            objListMovimentoMoeda.Remove(objMovimentoMoeda);
        }

        public string getDescricaoMovimento()
        {
            return getDescricaoMovimento(cod_tipo_mov, valor1);
        }

        /// <summary>
        /// Short labels for the same type codes. Types 1, 2 and 10 all collapse to "Compra", and 9
        /// and 13 both become "Devolução". Type 3 still follows the sign of valor1, and unknown
        /// codes return empty.
        /// </summary>
        public string getDescricaoMovimentoResumida()
        {
            string desc = string.Empty;

            switch (cod_tipo_mov)
            {
                case 1:
                    desc = "Compra";
                    break;
                case 2:
                    desc = "Compra";
                    break;
                case 10:
                    desc = "Compra";
                    break;
                case 3:
                    if (valor1 > 0)
                    {
                        desc = "Depósito";
                    }
                    else if (valor1 < 0)
                    {
                        desc = "Pgto Parcial";
                    }
                    else
                    {
                        desc = "Pagamento";
                    }
                    break;
                case 4:
                    desc = "Consumo";
                    break;
                case 5:
                    desc = "Perda";
                    break;
                case 6:
                    desc = "Vale";
                    break;
                case 7:
                    desc = "Sangria";
                    break;
                case 8:
                    desc = "Pagamento";
                    break;
                case 9:
                    desc = "Devolução";
                    break;
                case 11:
                    desc = "Suprimento";
                    break;
                case 12:
                    desc = "Recebimento";
                    break;
                case 13:
                    desc = "Devolução";
                    break;
                case 14:
                    desc = "Orçamento";
                    break;
                case 15:
                    desc = "Extravio";
                    break;
            }

            return desc;
        }

        /// <summary>
        /// Returns the same entry instances, which are changed in place: change entries get their
        /// sign flipped and, when dinheiro is given, every entry's moeda is replaced. Calling it
        /// twice flips change back again.
        /// </summary>
        public List<movimento_moeda> getPagamentosDevolucao(moeda dinheiro)
        {
            List<movimento_moeda> lt = new List<movimento_moeda>();

            foreach (movimento_moeda mm in this.ObjListMovimentoMoeda)
            {
                if (mm.isTroco())
                {
                    mm.Valor = mm.Valor * -1;
                }
                if (dinheiro != null)
                {
                    mm.ObjMoeda = dinheiro;
                }
                lt.Add(mm);
            }

            return lt;
        }

        /// <summary>
        /// Builds the payment lines for the fiscal document. Change, non-positive amounts, entries
        /// without a moeda and correntista moedas are left out, and synthetic lines are then added
        /// for exchanged items and store credit. objPedido must be set.
        /// </summary>
        public List<movimento_moeda> getPagamentosNotaFiscal()
        {
            List<movimento_moeda> lt = new List<movimento_moeda>();

            foreach (movimento_moeda mm in this.ObjListMovimentoMoeda)
            {
                if (!mm.isTroco() && mm.Valor > 0 && mm.ObjMoeda != null && !mm.ObjMoeda.Correntista())
                {
                    lt.Add(mm);
                }
            }

            // Negated total of the negative-quantity items. It is only added as a "Troca" line
            // when the result is positive.
            decimal totalTroca = -objPedido.getItensAll().Where(i => i.getQtd() < 0).Sum(i => i.getValorTotalFinal());
            if (totalTroca > 0)
            {
                lt.Add(new movimento_moeda(new moeda(string.Empty, "Troca", "99"), totalTroca));
            }

            // Store credit applies only to types 2 and 10. For type 10 the part held in valor1 is
            // taken off, so valor_movimento 100 with valor1 30 adds a credit line of 70.
            if (this.valor_movimento > 0)
            {
                if (this.cod_tipo_mov == 2)
                {
                    lt.Add(new movimento_moeda(new moeda(string.Empty, "Credito Loja", "05"), this.valor_movimento));
                }
                else if (this.cod_tipo_mov == 10)
                {
                    lt.Add(new movimento_moeda(new moeda(string.Empty, "Credito Loja", "05"), this.valor_movimento - this.valor1));
                }
            }

            return lt;
        }

        /// <summary>
        /// Pipe-delimited record: discount type, discount value, service flag and movement id,
        /// followed by one "Cod_sat|Valor" pair per fiscal payment line. The decimals are appended
        /// with the current culture's formatting.
        /// </summary>
        public string getPagamentoFilaSAT()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(this.objPedido.Tipo_alt_ped);
            sb.Append('|');
            sb.Append(this.objPedido.Valor_alt_ped);
            sb.Append('|');
            sb.Append(this.objPedido.Servico_ped);
            sb.Append('|');
            sb.Append(this.cod_mov);
            foreach (var mm in this.getPagamentosNotaFiscal())
            {
                sb.Append('|');
                sb.Append(mm.ObjMoeda.Cod_sat);
                sb.Append('|');
                sb.Append(mm.Valor);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Changes the movement type, then adds up the value each item returns from
        /// setValoresCusto. The sum is written to both the gross and altered order totals, so any
        /// discount is replaced.
        /// </summary>
        public void setValoresCusto(int cod_tipo_mov)
        {
            this.cod_tipo_mov = cod_tipo_mov;
            decimal valor = 0;
            foreach (item i in objPedido.getItens())
            {
                valor += i.setValoresCusto();
            }
            this.objPedido.Total_bruto_ped = this.objPedido.Total_alt_ped = valor;
        }

        /// <summary>
        /// Types that never produce change: consumo, perda, sangria, suprimento and extravio.
        /// </summary>
        public bool naoPossuiTroco()
        {
            return this.cod_tipo_mov == 4 || //consumo
                   this.cod_tipo_mov == 5 || // Perda
                   this.cod_tipo_mov == 7 || // Sangria
                   this.cod_tipo_mov == 11 || // Suprimento
                   this.cod_tipo_mov == 15; // Extravio
        }

        #region NAO USAR NO SQL
        public virtual int get_iItemPdv_Index()
        {
            return 0;
        }
        public string get_iItemPdv_Num()
        {
            return string.Empty;
        }
        /// <summary>
        /// Builds the list line: register number and full type label, then the ECF COO when
        /// positive, then a S@T number and then the NFC-e status text and CPF when present. A
        /// cancellation S@T takes precedence over the sale S@T. Needs objCaixa and objPedido.
        /// </summary>
        public string get_iItemPdv_Quantidade()
        {
            string desc = objCaixa.getNumero() + " " + getDescricaoMovimento();

            if (this.objPedido.Ecf_coo > 0)
            {
                desc += " COO: " + this.objPedido.Ecf_coo.ToString();
            }
            if (this.objPedido.ObjCFeCancelamento != null)
            {
                desc += " S@T Canc: " + this.objPedido.ObjCFeCancelamento.Cfe_numero.ToString();
            }
            else if (this.objPedido.ObjCFe != null)
            {
                desc += " S@T: " + this.objPedido.ObjCFe.Cfe_numero.ToString();
            }
            desc += this.objPedido.NFCeStatus();

            if (!string.IsNullOrEmpty(this.objPedido.Cpf_cnpj))
            {
                desc += " CPF: " + this.objPedido.Cpf_cnpj;
            }
            return desc;
        }
        public string get_iItemPdv_Descricao()
        {
            // Shows only the receipt date as day/month/two-digit year, without the time.
            return dt_hr_rec.ToString("dd/MM/yy");
        }
        public string get_iItemPdv_ValorUnitario()
        {
            return util.FormataDecimal(valor_movimento);
        }
        /// <summary>
        /// Only account-related types (2, 3, 6, 13) show valor1. All others return an empty string.
        /// </summary>
        public string get_iItemPdv_ValorTotal()
        {
            switch (cod_tipo_mov)
            {
                case 2:
                case 3:
                case 6:
                case 13:
                    return util.FormataDecimal(valor1);
            }
            return string.Empty;
        }
        #endregion

        #region NAO USAR NO SQL
        public int get_iItemPdv_ComandaOriginal()
        {
            return 0;
        }

        public void is_iItemPdv_Consulta()
        {

        }

        public bool get_iItemPdv_Consulta()
        {
            return false;
        }
        #endregion

        #region NAO USAR NO SQL
        public object getCodigo()
        {
            return cod_mov;
        }
        #endregion

        /// <summary>
        /// Targets the most recently added entry and throws when the list is empty.
        /// </summary>
        public void setDescLastMoeda(string desc)
        {
            this.objListMovimentoMoeda[this.objListMovimentoMoeda.Count - 1].setDescricaoIni(desc);
        }

        /// <summary>
        /// Only entries whose moeda is an integrated payment and that already carry a Pix get their
        /// closing description, taken from that Pix.
        /// </summary>
        public void setPixStatus()
        {
            this.ObjListMovimentoMoeda.Where(mm => mm.ObjMoeda.PagamentoIntegrado && mm.Pix != null).ToList().ForEach(mm => mm.setDescricaoFim(mm.Pix.DescricaoMoeda()));
        }

        /// <summary>
        /// Attaches fetched Pix records to payment entries. Rejected Pix and Pix whose id is
        /// already on an entry are skipped. Otherwise the first entry with the same currency code,
        /// no Pix and an equal amount receives it. When none matches, a new entry for the Pix
        /// amount is appended, which raises getTotalPago.
        /// </summary>
        public void setPixList(List<Pix> list)
        {
            foreach (Pix pix in list)
            {
                // A pix already attached to a payment (the movement was loaded with it) is not
                // attached again.
                if (!pix.isRejected() && !this.objListMovimentoMoeda.Any(mm => mm.Pix != null && mm.Pix.id == pix.id))
                {
                    bool encontrou = false;
                    foreach (movimento_moeda mm in this.objListMovimentoMoeda)
                    {
                        if (mm.ObjMoeda.Cod_moeda == pix.objMoeda.Cod_moeda && mm.Pix == null && mm.Valor == pix.valor)
                        {
                            mm.Pix = pix;
                            encontrou = true;
                            break;
                        }
                    }
                    if (!encontrou)
                    {
                        this.objListMovimentoMoeda.Add(new movimento_moeda(pix.objMoeda, pix.valor) { Pix = pix });
                    }
                }
            }
        }

        [JsonProperty(PropertyName = "equipamentoId")]
        public int equipamentoId { get; set; }

        /// <summary>
        /// Null when there is no client, so the JSON then carries no partner id.
        /// </summary>
        [JsonProperty("parceiroId")]
        public string nuvem_parceiroId
        {
            get
            {
                return this.ObjCliente != null ? this.ObjCliente.NuvemId.ToString() : null;
            }
        }
        [JsonProperty("caixaId")]
        public string nuvem_caixaId
        {
            get
            {
                return this.ObjCaixa != null ? this.ObjCaixa.NuvemId.ToString() : null;
            }
        }
        [JsonProperty(PropertyName = "versao")]
        public int versao { get; set; }
        [JsonProperty(PropertyName = "produtos")]
        public List<item> nuvem_itens { get; set; }
        [JsonProperty(PropertyName = "nsp")]
        public int nuvem_idPedido => this.objPedido.Num_seq_ped;
        /// <summary>
        /// Converted to UTC by ToUniversalTime, which treats an unspecified DateTime kind as local
        /// time.
        /// </summary>
        [JsonProperty(PropertyName = "recebido_em")]
        public DateTime nuvem_recebidoEm => this.dt_hr_rec.ToUniversalTime();
        /// <summary>
        /// Num_seq_ped 0 means no saved order. This property and the order-derived ones below then
        /// export zero, empty or MinValue defaults instead of the pedido's values.
        /// </summary>
        [JsonProperty(PropertyName = "total_bruto")]
        public decimal nuvem_total_bruto => this.objPedido.Num_seq_ped == 0 ? 0 : this.objPedido.Total_bruto_ped;
        [JsonProperty(PropertyName = "total_desconto")]
        public decimal nuvem_total_desconto => this.objPedido.Num_seq_ped == 0 ? 0 : this.objPedido.Valor_alt_ped;
        /// <summary>
        /// Taken from the first item's timestamp. DateTime.MinValue is sent when the order number
        /// is not positive or there are no items.
        /// </summary>
        [JsonProperty(PropertyName = "pedido_em")]
        public DateTime nuvem_pedidoEm => this.objPedido.Num_seq_ped <= 0 || this.objPedido.ObjItens.Count <= 0 ? DateTime.MinValue : this.objPedido.ObjItens[0].Dt_hr_it.ToUniversalTime();
        [JsonProperty(PropertyName = "delivery")]
        public int nuvem_delivery => this.objPedido.Num_seq_ped == 0 ? 0 : this.objPedido.Endereco;
        [JsonProperty(PropertyName = "comanda")]
        public int nuvem_comanda => this.objPedido.Num_seq_ped == 0 ? 0 : this.objPedido.Cmd_ped;
        [JsonProperty(PropertyName = "identificador")]
        public string nuvem_identificador => this.objPedido.Num_seq_ped == 0 ? string.Empty : this.objPedido.Identificador_ped;
        [JsonProperty(PropertyName = "numero_pessoas")]
        public int nuvem_numero_pessoas => this.objPedido.Num_seq_ped == 0 ? 0 : this.objPedido.Numero_pessoas_ped;
        [JsonProperty(PropertyName = "contador")]
        public int nuvem_contador => this.objPedido.Num_seq_ped == 0 ? 0 : this.objPedido.Contador_ped;
        [JsonProperty(PropertyName = "servico")]
        public bool nuvem_servico => this.objPedido.Num_seq_ped != 0 && this.objPedido.Servico_ped;
        [JsonProperty(PropertyName = "total_servico")]
        public decimal nuvem_total_servico => this.objPedido.Num_seq_ped == 0 ? 0 : this.objPedido.getServicoTotalItens(false);
        [JsonProperty(PropertyName = "cpf_cnpj")]
        public string nuvem_cpf_cnpj => this.objPedido.Num_seq_ped == 0 ? string.Empty : this.objPedido.Cpf_cnpj;
        [JsonProperty(PropertyName = "observacao")]
        public string nuvem_observacao => this.objPedido.Num_seq_ped == 0 ? string.Empty : this.objPedido.Observacao;
        [JsonProperty(PropertyName = "entregadorId")]
        public int nuvem_entregadorId => this.objPedido.Num_seq_ped == 0 ? 0 : this.objPedido.Entregador;
        [JsonProperty(PropertyName = "entregador_pago")]
        public bool nuvem_entregador_pago => this.objPedido.Num_seq_ped != 0 && this.objPedido.Entregador_pago;
        [JsonProperty(PropertyName = "entregador_saida")]
        public DateTime nuvem_entregador_saida => this.objPedido.Num_seq_ped == 0 ? DateTime.MinValue : this.objPedido.Entregador_saida;
        /// <summary>
        /// Minutes from the pedido's time to the receipt, rounded by Convert.ToInt32. For example,
        /// an order at 12:00 received at 13:30 gives 90.
        /// </summary>
        [JsonProperty(PropertyName = "permanencia_minutos")]
        public int nuvem_permanencia_minutos => this.objPedido.Num_seq_ped <= 0 || this.objPedido.ObjItens.Count <= 0 ? 0 : Convert.ToInt32(this.dt_hr_rec.Subtract(this.objPedido.getDataHora()).TotalMinutes);
        [JsonProperty(PropertyName = "total_desconto_itens")]
        public decimal nuvem_total_desconto_itens => this.objPedido.Num_seq_ped == 0 ? 0 : this.objPedido.ObjItens.Sum(i => i.Valor_alt_it);
        /// <summary>
        /// External orders report their integrator's name, and all others are reported as "LOJA".
        /// </summary>
        [JsonProperty(PropertyName = "canal_venda")]
        public string nuvem_canal_venda => this.objPedido.PedidoExterno ? this.objPedido.PedidoIntegrador.Integrador.ToString() : "LOJA";
        [JsonProperty(PropertyName = "tipo_venda")]
        public string nuvem_tipo_venda { get; set; }
    }
}
