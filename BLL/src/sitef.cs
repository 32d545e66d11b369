/*
 * Models one SiTEF card transaction, classified as a payment, a cancellation or a managerial
 * operation, and shows it as a PDV list item through iItemPdv. Instances come from a database row,
 * from a dictionary of numbered SiTEF fields, or from values the caller has already split out.
 * Each path fills the same string fields but chooses the operation differently. getGravaTransacao
 * tells callers whether the record is to be stored, and ViaLojaNome names the store receipt file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace BLL
{
    public class sitef : iItemPdv
    {
        /// <summary>
        /// Stored as its integer value, which the database constructor casts back to the enum, so
        /// the numbering must stay as it is.
        /// </summary>
        public enum operacoes { Pagamento = 0, Cancelamento = 1, Gerencial = 2 };

        private Int32 id;
        private int sequencia; //Número sequencial da Transação com SITEF, dentro do caixa que está sendo atendido.
        private sitef.operacoes operacao;
        private Int32 num_abt_cx;
        private Int32 num_seq_ped; //Número sequencial do pedido ao qual a transação de cartão de crédito está associada
        private moeda objMoeda;
        private decimal valor; //Valor da Transação
        /// <summary>
        /// Only the database constructor sets this; the other constructors leave it at zero.
        /// </summary>
        private Int32 finaliza_sitef_interativo;
        private string codigo_modalidade; //Codigo da modalidade CDC em 3 caracteres ("CDC").
        private string texto_modalidade; //"Cartoes CDC"
        private string descritivo_modalidade; //"CDC VISA1X"
        private string nsu_sitef; //"000218"
        private string nsu_host; //"159692"
        private string codigo_autorizacao;
        private string datahora; //20190213112131
        private string codigo_rede;
        private string nome_instituicao;
        private string codigo_estabelecimento;
        private string confirmacao_transacao;
        private string nsu_original;
        /// <summary>
        /// Receipt texts are set only by the in-memory constructors; the database constructor
        /// leaves them null.
        /// </summary>
        private string via_cliente;
        private string via_loja;
        /// <summary>
        /// Holds the key=value dump built by the dictionary constructors or passed in as AllValues.
        /// The database constructor does not fill it.
        /// </summary>
        private string all_values;

        private long appPedidoId;
        /// <summary>
        /// Only the database constructor parses this from datahora; the other constructors leave it
        /// at DateTime.MinValue.
        /// </summary>
        private DateTime dataHora;

        public Int32 Id
        {
            get { return id; }
            set { id = value; }
        }
        public int Sequencia
        {
            get { return sequencia; }
            set { sequencia = value; }
        }
        public sitef.operacoes Operacao
        {
            get { return operacao; }
            set { operacao = value; }
        }
        public Int32 Num_abt_cx
        {
            get { return num_abt_cx; }
            set { num_abt_cx = value; }
        }
        public Int32 Num_seq_ped
        {
            get { return num_seq_ped; }
            set { num_seq_ped = value; }
        }
        public moeda ObjMoeda
        {
            get { return objMoeda; }
            set { objMoeda = value; }
        }
        public decimal Valor
        {
            get { return valor; }
            set { valor = value; }
        }
        public Int32 Finaliza_sitef_interativo
        {
            get { return finaliza_sitef_interativo; }
            set { finaliza_sitef_interativo = value; }
        }
        public string Codigo_modalidade
        {
            get { return codigo_modalidade; }
            set { codigo_modalidade = value; }
        }
        public string Texto_modalidade
        {
            get { return texto_modalidade; }
            set { texto_modalidade = value; }
        }
        public string Descritivo_modalidade
        {
            get { return descritivo_modalidade; }
            set { descritivo_modalidade = value; }
        }
        public string Nsu_sitef
        {
            get { return nsu_sitef; }
            set { nsu_sitef = value; }
        }
        public string Nsu_host
        {
            get { return nsu_host; }
            set { nsu_host = value; }
        }
        public string Codigo_autorizacao
        {
            get { return codigo_autorizacao; }
            set { codigo_autorizacao = value; }
        }
        public string Datahora
        {
            get { return datahora; }
            set { datahora = value; }
        }
        public string Codigo_rede
        {
            get { return codigo_rede; }
            set { codigo_rede = value; }
        }
        public string Nome_instituicao
        {
            get { return nome_instituicao; }
            set { nome_instituicao = value; }
        }
        public string Codigo_estabelecimento
        {
            get { return codigo_estabelecimento; }
            set { codigo_estabelecimento = value; }
        }
        public string Confirmacao_transacao
        {
            get { return confirmacao_transacao; }
            set { confirmacao_transacao = value; }
        }
        public string Nsu_original
        {
            get { return nsu_original; }
            set { nsu_original = value; }
        }
        public string Via_cliente
        {
            get { return via_cliente; }
            set { via_cliente = value; }
        }
        public string Via_loja
        {
            get { return via_loja; }
            set { via_loja = value; }
        }
        public string All_values
        {
            get { return all_values; }
            set { all_values = value; }
        }
        public long AppPedidoId
        {
            get { return appPedidoId; }
            set { appPedidoId = value; }
        }
        public DateTime DataHora
        {
            get { return dataHora; }
            set { dataHora = value; }
        }

        #region CRUD
        public sitef(
            string id,
            string operacao,
            string num_abt_cx,
            string num_seq_ped,
            moeda objMoeda,
            string valor,
            string finaliza_sitef_interativo,
            string codigo_modalidade,
            string texto_modalidade,
            string descritivo_modalidade,
            string nsu_sitef,
            string nsu_host,
            string codigo_autorizacao,
            string datahora,
            string codigo_rede,
            string nome_instituicao,
            string codigo_estabelecimento,
            string confirmacao_transacao,
            string nsu_original,
            string sequencia)
        {
            // A failed parse leaves a numeric field at zero. operacao is the exception: it uses
            // Convert.ToInt32, which throws on empty or non-numeric text. Any integer, even one
            // outside the enum, is cast without a check.
            Int32.TryParse(id, out this.id);
            this.operacao = (operacoes)Convert.ToInt32(operacao);
            Int32.TryParse(num_abt_cx, out this.num_abt_cx);
            Int32.TryParse(num_seq_ped, out this.num_seq_ped);
            this.objMoeda = objMoeda;
            decimal.TryParse(valor, out this.valor);
            Int32.TryParse(finaliza_sitef_interativo, out this.finaliza_sitef_interativo);
            this.codigo_modalidade = codigo_modalidade;
            this.texto_modalidade = texto_modalidade;
            this.descritivo_modalidade = descritivo_modalidade;
            this.nsu_sitef = nsu_sitef;
            this.nsu_host = nsu_host;
            this.codigo_autorizacao = codigo_autorizacao;
            this.datahora = datahora;
            this.codigo_rede = codigo_rede;
            this.nome_instituicao = nome_instituicao;
            this.codigo_estabelecimento = codigo_estabelecimento;
            this.confirmacao_transacao = confirmacao_transacao;
            this.nsu_original = nsu_original;
            Int32.TryParse(sequencia, out this.sequencia);
            // Expects exactly the yyyyMMddHHmmss form. Any other text leaves dataHora at
            // DateTime.MinValue without raising an error.
            DateTime.TryParseExact(datahora, "yyyyMMddHHmmss",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out dataHora);
        }

        /* APP Mobile - formas de pagamento adicionadas */
        public sitef(int sequencia, movimento objMov, movimento_moeda objMovMoeda, Dictionary<int, string> campos)
        {
            // The operation is chosen in this order. A movimento together with a movimento_moeda
            // means a payment linked to that caixa and pedido, and objMov.ObjPedido must be set.
            // Otherwise, field 110 marks a cancellation. Anything else is a managerial operation
            // with zero value.
            this.sequencia = sequencia;

            if (objMov != null && objMovMoeda != null)
            {
                operacao = operacoes.Pagamento;
                num_abt_cx = objMov.Num_abt_cx; num_seq_ped = objMov.ObjPedido.Num_seq_ped;
                this.objMoeda = objMovMoeda.ObjMoeda; valor = objMovMoeda.Valor;
                codigo_modalidade = util.SiTEF_Campo(campos, 100);
                texto_modalidade = util.SiTEF_Campo(campos, 101);
                descritivo_modalidade = util.SiTEF_Campo(campos, 102);
            }
            else if (campos.ContainsKey(110))
            {
                /* cancelamento de pagamento */
                operacao = operacoes.Cancelamento;
                codigo_modalidade = util.SiTEF_Campo(campos, 110);
                texto_modalidade = util.SiTEF_Campo(campos, 111);
                descritivo_modalidade = util.SiTEF_Campo(campos, 112);
                // Field 147 is parsed with the current culture, and text that fails to parse
                // leaves valor at zero.
                decimal.TryParse(util.SiTEF_Campo(campos, 147), out valor);
                nsu_original = util.SiTEF_Campo(campos, 1321);
            }
            else
            {
                operacao = operacoes.Gerencial;
                valor = 0;
            }

            // These fields are read the same way for every operation type.
            nsu_sitef = util.SiTEF_Campo(campos, 133);
            nsu_host = util.SiTEF_Campo(campos, 134);
            codigo_autorizacao = util.SiTEF_Campo(campos, 135);
            datahora = util.SiTEF_Campo(campos, 105);
            codigo_rede = util.SiTEF_Campo(campos, 158);
            nome_instituicao = util.SiTEF_Campo(campos, 156);
            codigo_estabelecimento = util.SiTEF_Campo(campos, 157);
            confirmacao_transacao = util.SiTEF_Campo(campos, 1);
            via_cliente = util.SiTEF_Campo(campos, 121);
            via_loja = util.SiTEF_Campo(campos, 122);

            /* todos os campos */
            int[] notSave = new int[] { 121, 122 }; /* comprovantes, não salva*/
            // Writes every field except the receipt texts as key=value lines joined by CRLF, in
            // dictionary enumeration order. Example: {1:"0", 133:"000218", 121:receipt} gives
            // "1=0\r\n133=000218". Aggregate has no seed, so a dictionary that holds only fields
            // 121 and 122, or nothing at all, throws InvalidOperationException.
            all_values = campos.Where(c => !notSave.Contains(c.Key)).Select(c => c.Key.ToString() + "=" + c.Value)
                .Aggregate((a, b) => a + "\r\n" + b);
        }

        /* APP Mobile - forma de pagamento Adicionar e Tipo de registro de pagamento */
        public sitef(int sequencia, long appPedidoId, decimal valor, Dictionary<int, string> campos)
        {
            // Always a payment tied to an app order id rather than to a caixa and pedido. objMoeda
            // and num_seq_ped stay unset, so ViaLojaNome shows nsp 0.
            this.sequencia = sequencia;
            this.appPedidoId = appPedidoId;
            this.valor = valor;

            operacao = operacoes.Pagamento;
            codigo_modalidade = util.SiTEF_Campo(campos, 100);
            // Replace removes every occurrence of the prefix, so "Cartao de Credito" becomes
            // "Credito".
            texto_modalidade = (util.SiTEF_Campo(campos, 101).Replace("Cartao de ", ""));
            descritivo_modalidade = util.SiTEF_Campo(campos, 102);
            nsu_sitef = util.SiTEF_Campo(campos, 133);
            nsu_host = util.SiTEF_Campo(campos, 134);
            codigo_autorizacao = util.SiTEF_Campo(campos, 135);
            datahora = util.SiTEF_Campo(campos, 105);
            codigo_rede = util.SiTEF_Campo(campos, 158);
            nome_instituicao = util.SiTEF_Campo(campos, 156);
            codigo_estabelecimento = util.SiTEF_Campo(campos, 157);
            confirmacao_transacao = util.SiTEF_Campo(campos, 1);
            via_cliente = util.SiTEF_Campo(campos, 121);
            via_loja = util.SiTEF_Campo(campos, 122);

            /* todos os campos */
            int[] notSave = new int[] { 121, 122 }; /* comprovantes, não salva*/
            // Follows the same serialization and the same empty-input rule as the other dictionary
            // constructor.
            all_values = campos.Where(c => !notSave.Contains(c.Key)).Select(c => c.Key.ToString() + "=" + c.Value)
                .Aggregate((a, b) => a + "\r\n" + b);
        }

        public sitef(movimento objMov, movimento_moeda objMovMoeda, int sequencia, decimal valor, string header, string nomeRede, string tipo, string NSU, string Autorizacao, string Data, string Hora,
            string Finalizacao, string Status, string BandeiraNome, string CNPJRede, string ViaCliente, string ViaLoja, string NSUCancelada, string AllValues)
        {
            // Unlike the dictionary constructors, this one takes valor from the argument on every
            // branch, including managerial ones.
            this.sequencia = sequencia;
            this.valor = valor;

            // A movimento with a movimento_moeda counts as a payment even when header is "CNC".
            // Only when they are missing does "CNC" mean a cancellation.
            if (objMov != null && objMovMoeda != null)
            {
                operacao = operacoes.Pagamento;
                num_abt_cx = objMov.Num_abt_cx; num_seq_ped = objMov.ObjPedido.Num_seq_ped;
                this.objMoeda = objMovMoeda.ObjMoeda;
            }
            else if (header == "CNC")
            {
                operacao = operacoes.Cancelamento;
            }
            else
            {
                operacao = operacoes.Gerencial;
            }
            // Example: header "CNC" and tipo "X" give "CNC X". The fields below are mapped by
            // argument, not by matching name: nsu_host receives Finalizacao and
            // descritivo_modalidade receives Status.
            codigo_modalidade = header + " " + tipo;
            texto_modalidade = nomeRede;
            descritivo_modalidade = Status;
            nsu_sitef = NSU;
            nsu_host = Finalizacao;
            codigo_autorizacao = Autorizacao;
            // Joins the date and time text as given, and a null Data leaves datahora null.
            // dataHora is not parsed in this constructor.
            datahora = (Data == null ? null : Data + Hora);
            codigo_rede = CNPJRede;
            nome_instituicao = BandeiraNome;
            nsu_original = NSUCancelada;
            via_cliente = ViaCliente;
            via_loja = ViaLoja;
            all_values = AllValues;
        }

        public string ViaLojaNome()
        {
            // Example: num_seq_ped 15 and nsu_host "159692" give "nsp 15 - nsu host 159692.txt".
            return string.Format("nsp {0} - nsu host {1}.txt", num_seq_ped, nsu_host);
        }

        #endregion
        public bool getGravaTransacao()
        {
            // Managerial operations are reported as not to be recorded.
            return operacao == operacoes.Pagamento || operacao == operacoes.Cancelamento;
        }

        public static List<sitef> retornaSitefList(DataTable table)
        {
            // Builds one object per row, in table order.
            List<sitef> lista = new List<sitef>();
            foreach (DataRow row in table.Rows)
            {
                lista.Add(retornaSitef(row));
            }
            return lista;
        }

        public static sitef retornaSitef(DataRow row)
        {
            // Columns are read by name, so a missing column throws. The currency comes from the
            // same row through moeda.retornaUm, and the data_hora column feeds datahora.
            return new sitef(
                row["id"].ToString(),
                row["operacao"].ToString(),
                row["num_abt_cx"].ToString(),
                row["num_seq_ped"].ToString(),
                moeda.retornaUm(row),
                row["valor"].ToString(),
                row["finaliza_sitef_interativo"].ToString(),
                row["codigo_modalidade"].ToString(),
                row["texto_modalidade"].ToString(),
                row["descritivo_modalidade"].ToString(),
                row["nsu_sitef"].ToString(),
                row["nsu_host"].ToString(),
                row["codigo_autorizacao"].ToString(),
                row["data_hora"].ToString(),
                row["codigo_rede"].ToString(),
                row["nome_instituicao"].ToString(),
                row["codigo_estabelecimento"].ToString(),
                row["confirmacao_transacao"].ToString(),
                row["nsu_original"].ToString(),
                row["sequencia"].ToString());
        }

        /// <summary>
        /// The iItemPdv slots are reused for a transaction line. The quantity slot shows the date,
        /// the unit-price slot shows the modality, network and institution text, and the total slot
        /// shows the formatted valor. The other slots return blanks, zeros or false.
        /// </summary>
        public virtual int get_iItemPdv_Index() { return 0; }
        public string get_iItemPdv_Num() { return string.Empty; }
        public string get_iItemPdv_Quantidade()
        {
            // For an object not built from a database row, this prints DateTime.MinValue as
            // 01/01/01.
            return dataHora.ToString("dd/MM/yy");
        }
        public string get_iItemPdv_Descricao() { return string.Empty; }
        public string get_iItemPdv_ValorUnitario()
        {
            return descritivo_modalidade + " " + texto_modalidade + " " + nome_instituicao;
        }
        public string get_iItemPdv_ValorTotal()
        {
            return util.FormataDecimal(valor);
        }
        public int get_iItemPdv_ComandaOriginal() { return 0; }
        /// <summary>
        /// Does nothing, and get_iItemPdv_Consulta always returns false.
        /// </summary>
        public void is_iItemPdv_Consulta()
        {
        }
        public bool get_iItemPdv_Consulta()
        {
            return false;
        }
    }
}
