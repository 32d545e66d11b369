/*
 * Models one fiscal invoice: identification, issuer, recipient, optional intermediary,
 * header-level charges, items, payments and transport, plus its status, batch results and stored
 * XML. Instances come from three places: a sales movement (the static getNFCe builders), database
 * rows (retornaNFCe and retornaNFe), or the public constructor followed by Add calls. Items must
 * be added through Add, which copies issuer tax settings into each item. calculaImpostos must run
 * after the items are in place, because it spreads header discount, freight, insurance and other
 * charges over the current item list before each item's taxes are computed. The getTotal* methods
 * then sum per-item tax values, and the getPath* helpers build file names from the emission month
 * and access key.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Xml;
using System.Linq;

namespace BLL
{
    public enum NFeStatus
    { 
        Digitacao,
        EmAssinatura,
        EmProcessamento,
        Erro,
        Autorizada,
        SemProtocolo,
        Cancelando,
        Cancelada,
        Rejeitada,
        InutilizadoParcial,
        Arquivado,
        Offline,
        Timeout,
        Excluida,
        Inutilizada
    };

    /// <summary>
    /// Most members read objIdent without a null check, so any instance used beyond plain property
    /// access needs ObjIdent set first.
    /// </summary>
    public class nfe
    {
        private int cod_nfe;
        private NFeIdent objIdent;
        private cliente objForn;
        private cliente objDest;
        private string cod_intermediador;
        private cliente objIntermediador;
        private decimal desconto_nfe;
        private decimal frete_nfe;
        private decimal seguro_nfe;
        private decimal outras_despesas_nfe;
        private string carta_correcao_nfe;
        private int sequencia_cc_nfe;
        private string cancelamento_nfe;
        private string info_add_nfe;
        private string identificador_ie_dest_nfe;
        /// <summary>
        /// Starts as an empty list, so the totals return 0 and calculaImpostos does nothing until
        /// items are added; assigning ObjItems replaces the list.
        /// </summary>
        private List<itemNFe> objItems = new List<itemNFe>();
        private transp objTransp;
        private estado objEstado;
        private decimal pCredSN;
        private string obsCont;
        private bool vAproxTribZero;

        /// <summary>
        /// Filled by the PagamentosPipe setter, by getNFCe, or left empty by the constructors;
        /// getPagamentos may return a different list built from it.
        /// </summary>
        private List<nfePagamento> pagamentos;

        /// <summary>
        /// Kept exactly as given; unlike the payments text, nothing here parses it.
        /// </summary>
        private string titulosPipe;
        private string pagamentosPipe;
        private string idCSRT;
        private string hashCSRT;
        
        //Atributos para Frente Caixa
        private movimento objMov;
        private NFeStatus status;
        private string msg;

        //Resposta API
        private int nuvemId;// id da nota na nuvemfiscal

        //Retorno do Lote
        private int lote_id;
        private string lote_erro;
        private string lote_xml;

        /// <summary>
        /// Only getNFCe and the row-based constructor set this, and Online exposes no setter, so
        /// other instances keep the default false.
        /// </summary>
        private bool online;
        /// <summary>
        /// Only meaningful when online is false; both places that set online leave it at
        /// DateTime.MinValue when online is true.
        /// </summary>
        private DateTime dhCont;

        private string urlChave;
        private string qrCode;

        private XmlDocument objXml;

        public int Cod_nfe
        {
            set { this.cod_nfe = value; }
            get { return this.cod_nfe; }
        }

        public NFeIdent ObjIdent
        {
            set { this.objIdent = value; }
            get { return this.objIdent; }
        }

        public cliente ObjForn
        {
            set { this.objForn = value; }
            get { return this.objForn; }
        }

        public cliente ObjDest
        {
            set { this.objDest = value; }
            get { return this.objDest; }
        }

        public string Cod_intermediador 
        {
            set { this.cod_intermediador = value; }
            get { return this.cod_intermediador; }
        }
        
        public cliente ObjIntermediador
        {
            set { this.objIntermediador = value; }
            get { return this.objIntermediador; }
        }
	    public decimal Desconto_nfe
        {
            set { this.desconto_nfe = value; }
            get { return this.desconto_nfe; }
        }
	    public decimal Frete_nfe
        {
            set { this.frete_nfe = value; }
            get { return this.frete_nfe; }
        }
	    public decimal Seguro_nfe
        {
            set { this.seguro_nfe = value; }
            get { return this.seguro_nfe; }
        }
	    public decimal Outras_despesas_nfe
        {
            set { this.outras_despesas_nfe = value; }
            get { return this.outras_despesas_nfe; }
        }
	    public string Carta_correcao_nfe
        {
            set { this.carta_correcao_nfe = value; }
            get { return this.carta_correcao_nfe; }
        }
        public int Sequencia_cc_nfe
        {
            set { this.sequencia_cc_nfe = value; }
            get { return this.sequencia_cc_nfe; }
        }

        public string Cancelamento_nfe
        {
            set { this.cancelamento_nfe = value; }
            get { return this.cancelamento_nfe; }
        }
	    public string Info_add_nfe
        {
            set { this.info_add_nfe = value; }
            get { return this.info_add_nfe; }
        }

        public string Identificador_ie_dest_nfe
        {
            get { return identificador_ie_dest_nfe; }
            set { identificador_ie_dest_nfe = value; }
        }
        public transp ObjTransp
        {
            set { this.objTransp = value; }
            get { return this.objTransp; }
        }

        public List<itemNFe> ObjItems
        {
            set { this.objItems = value; }
            get { return this.objItems; }
        }

        public estado ObjEstado
        {
            set { this.objEstado = value; }
            get { return this.objEstado; }
        }

        /// <summary>
        /// Percentual de crédito do simples nacional 
        /// </summary>
        public decimal PCredSN
        {
            set { this.pCredSN = value; }
            get { return this.pCredSN; }
        }

        /// <summary>
        /// Obserção para contingência 
        /// </summary>
        public string ObsCont
        {
            set { this.obsCont = value; }
            get { return obsCont; }
        }

        /// <summary>
        /// Indica se valor aproximado dos tributos é zero
        /// </summary>
        public bool VAproxTribZero
        {
            set { this.vAproxTribZero = value; }
            get { return this.vAproxTribZero; }
        }

        public List<nfePagamento> Pagamentos
        {
            set { this.pagamentos = value; }
            get { return this.pagamentos; }
        }

        public string TitulosPipe
        {
            set { this.titulosPipe = value; }
            get { return this.titulosPipe; }
        }

        /// <summary>
        /// Setting the text discards the current pagamentos list and rebuilds it, one payment per
        /// entry returned by util.getDataArray; each entry needs at least two fields, and a third
        /// field, when present, becomes the description.
        /// </summary>
        public string PagamentosPipe
        {
            set 
            { 
                this.pagamentosPipe = value;                
                pagamentos = new List<nfePagamento>();

                foreach (string[] s in util.getDataArray(pagamentosPipe))
                    pagamentos.Add(new nfePagamento(s[0], s[1], s.Length > 2 ? s[2] : string.Empty));
            }
            get { return this.pagamentosPipe; }
        }

        public movimento ObjMov
        {
            set { this.objMov = value; }
            get { return this.objMov; }
        }

        public NFeStatus Status
        {
            set { this.status = value; }
            get { return this.status; }
        }

        public string Msg
        {
            set { this.msg = value; }
            get { return this.msg; }
        }

        public string UrlChave
        {
            set { this.urlChave = value; }
            get { return this.urlChave; }
        }

        public string QrCode
        {
            set { this.qrCode = value; }
            get { return this.qrCode; }
        }

        public XmlDocument ObjXml
        {
            set { this.objXml = value; }
            get { return this.objXml; }
        }

        public bool Online { get => online; }

        public DateTime DhCont
        {
            get { return this.dhCont; }
            set { this.dhCont = value; }
        }

        public int NuvemId
        {
            set { this.nuvemId = value; }
            get { return this.nuvemId; }
        }

        public int Lote_id
        {
            get { return this.lote_id; }
            set { this.lote_id = value; }
        }

        public string Lote_erro
        {
            get { return this.lote_erro; }
            set { this.lote_erro = value; }
        }

        public string Lote_xml
        {
            get { return this.lote_xml; }
            set { this.lote_xml = value; }
        }

        /// <summary>
        /// Throws when objIdent is null; it is true only when the identification model code is
        /// "65".
        /// </summary>
        public bool NFCe { get { return objIdent.Mod == "65"; } }

        public string IdCSRT { get { return idCSRT; } set { idCSRT = value; } }

        public string HashCSRT { get { return hashCSRT; } set { hashCSRT = value; } }

        public override string ToString()
        {
            return objIdent.NNF + " - " + objIdent.CNF + " - " + objIdent.ChaveAcesso;
        }

        /// <summary>
        /// Recria NFC-e (Contingência) usando os parametros de uma NFC-e anterior (Com problema)
        /// </summary>
        public static nfe getNFCe(movimento objMov, nfe objNFCe, string infoAdd)
        {
            // Rebuilds the document from the current movement but reuses the earlier document's
            // code number, online flag, contingency time, series, number and issuer.
            nfe nfe = getNFCe(
                objMov,
                objNFCe.objIdent.CNF,
                objNFCe.Online,
                objNFCe.DhCont,                
                objNFCe.objIdent.Serie,
                objNFCe.objIdent.NNF,
                objNFCe.objForn,
                infoAdd);
            // Copies the persisted identity and state back over what the builder generated, so the
            // rebuilt document keeps the earlier record, access key and protocol instead of
            // looking new.
            nfe.Cod_nfe = objNFCe.Cod_nfe;
            nfe.ObjIdent.ChaveAcesso = objNFCe.ObjIdent.ChaveAcesso;
            // The builder stamps DhEmi with DateTime.Now; restoring the earlier value keeps the
            // emission time consistent with the copied access key.
            nfe.ObjIdent.DhEmi = objNFCe.ObjIdent.DhEmi;
            nfe.ObjIdent.NProt = objNFCe.ObjIdent.NProt;
            nfe.Cancelamento_nfe = objNFCe.Cancelamento_nfe;
            nfe.Status = objNFCe.Status;
            nfe.Msg = objNFCe.Msg;
            nfe.NuvemId = objNFCe.NuvemId;
            return nfe;
        }

        /// <summary>
        /// Builds a consumer invoice from a sales movement: recipient from the movement,
        /// identification with fixed codes, items from the order, taxes computed, then payments
        /// from the movement's currencies; it reads objMov.ObjPedido without a null check.
        /// </summary>
        public static nfe getNFCe(movimento objMov, string cNF, bool online, DateTime dhCont, string serie, string numero, cliente objForn, string infoAdd)
        {
            nfe objNfe = new nfe();
            objNfe.online = online;
            // dhCont is set only when offline, matching the emission-mode argument below, which is
            // "9" instead of "1" in that case.
            if (!online)
                objNfe.dhCont = dhCont;
            objNfe.objMov = objMov;
            objNfe.objForn = objForn;
            objNfe.objDest = objMov.ObjCliente;
            // A CPF/CNPJ on the order overrides the movement client's document; when the movement
            // has no client, a recipient carrying only that document is created.
            if (!string.IsNullOrEmpty(objMov.ObjPedido.Cpf_cnpj))
            {
                if (objNfe.objDest == null)
                    objNfe.objDest = new cliente() { Cpf_cli = objMov.ObjPedido.Cpf_cnpj };
                else
                    objNfe.objDest.Cpf_cli = objMov.ObjPedido.Cpf_cnpj;
            }
            // The two texts are joined with a space, so an empty infoAdd leaves a leading space
            // before the order note.
            objNfe.info_add_nfe = infoAdd + " " + objMov.ObjPedido.Observacao;
            objNfe.objTransp = new transp() { ModFrete = 9 };

            // Both the emission and departure times are DateTime.Now, and the key and protocol
            // arguments are empty, so the document has no protocol until it is processed.
            objNfe.ObjIdent = new NFeIdent(
                cNF, 
                "VENDA",
                "65", 
                serie,
                numero, 
                DateTime.Now,
                DateTime.Now,
                "1",
                "1", 
                online ? "1" : "9",
                "1",
                "1", 
                "1",
                string.Empty,                
                string.Empty,
                string.Empty,
                string.Empty);

            pedidoIntegrador integrador = objMov.ObjPedido.PedidoIntegrador;
            // The intermediary is only filled for orders from the IFOOD partner, using the
            // constant CNPJ and the order's merchant id as the responsible name.
            if (integrador != null && integrador.Integrador == pedidoIntegrador.Parceiro.IFOOD)
            {
                objNfe.ObjIntermediador = new cliente() { Cpf_cli = pedidoIntegrador.IFOOD_CNPJ, Nome_responsavel = integrador.Order.merchant.id };
            }

            objNfe.ObjIdent.TpImp = "4"; //DANFE NFC-e

            // A net order adjustment goes to exactly one header field: positive becomes other
            // charges, negative becomes a positive discount, and zero sets neither; for example
            // -5.00 gives Desconto_nfe = 5.00.
            decimal vAlteracao = objMov.ObjPedido.getTotalAlteracaoFiscal();
            if(vAlteracao > 0)
                objNfe.Outras_despesas_nfe = vAlteracao;            
            else if(vAlteracao < 0)
                objNfe.Desconto_nfe = -vAlteracao;
            

            objNfe.Identificador_ie_dest_nfe = "9";

            // Add is used, not objItems.Add, so each item receives the issuer regime and credit
            // settings before taxes run.
            foreach (item it in objMov.ObjPedido.getItens_NF())
                objNfe.Add(new itemNFe(it));
            // Must run after every item is added, since it apportions the header values over the
            // item list as it stands now.
            objNfe.calculaImpostos();

            objNfe.Pagamentos = new List<nfePagamento>();
            foreach(movimento_moeda mm in objMov.getPagamentosNotaFiscal())
            {
                nfePagamento pag = new nfePagamento(mm.ObjMoeda.Cod_sat, mm.Valor, mm.ObjMoeda.Desc_moeda);
                // Card details are attached only for PIX entries whose status is a Transaction_pos
                // carrying brand, CNPJ and NSU, with the NSU at most 20 characters; otherwise the
                // payment goes out without card data.
                if(mm.Pix != null && mm.Pix.objStatus != null && mm.Pix.objStatus is Transaction_pos)
                {
                    Transaction_pos trans = (Transaction_pos)mm.Pix.objStatus;
                    if(!string.IsNullOrEmpty(trans.nfce_bandeira) &&
                        !string.IsNullOrEmpty(trans.nfce_cnpj) &&
                        !string.IsNullOrEmpty(trans.nsu) &&
                        trans.nsu.Length <= 20)
                        pag.Card = new nfeCard() { TpIntegra = "1", CNPJ = trans.nfce_cnpj, TBand = trans.nfce_bandeira, CAut = trans.nsu };
                }
                objNfe.Pagamentos.Add(pag);
            }
            return objNfe;
        }

        protected nfe()
        { 
        
        }

        /// <summary>
        /// Loads a consumer-invoice summary row where every value arrives as text; unlike the full
        /// constructor, it uses direct conversions, so a bad id, date or status text throws instead
        /// of defaulting.
        /// </summary>
        protected nfe(string id, string cnf, string online, string dhCont, string serie, string numero, 
            string status, string chave, string dhEmi, string nProt, string msg, string cancelamento, string nuvemId)
        {
            cod_nfe = Convert.ToInt32(id);
            this.online = FormataBD.Boolean(online);
            // The contingency time is parsed only when the row is marked offline, so its column
            // may be empty for online documents.
            if (!Online)
                this.dhCont = Convert.ToDateTime(dhCont);
            // Enum.Parse needs the stored status to be an NFeStatus member name (or its numeric
            // value); anything else throws.
            this.status = (NFeStatus)Enum.Parse(typeof(NFeStatus), status);
            this.msg = msg;
            cancelamento_nfe = cancelamento;
            // A missing or non-numeric cloud id leaves nuvemId at 0.
            int.TryParse(nuvemId, out this.nuvemId);
            // The emission time fills both date arguments, and most identification codes are left
            // empty.
            objIdent = new NFeIdent(cnf, "", "", serie, numero,
                Convert.ToDateTime(dhEmi), Convert.ToDateTime(dhEmi), "", "", "", "", "", "", "", chave, "", nProt);
        }

        /// <summary>
        /// Starting point for a document built item by item: transport and payment list are created
        /// empty, and the issuer and credit percentage are stored before any Add so every item gets
        /// them.
        /// </summary>
        public nfe(cliente objForn, decimal pCredSN)
        {
            this.objForn = objForn;
            this.pCredSN = pCredSN;
            objTransp = new transp();
            pagamentos = new List<nfePagamento>();
        }

        public nfe(string cod_nfe, string cnf_nfe, string modelo_nfe, string serie_nfe, string numero_nfe, string dt_emissao_nfe, 
            string tipo_doc_nfe, string dt_hr_saida_nfe, string forma_pgto_nfe, string forma_emissao_nfe, string finalidade_nfe,
            string nat_ope_nfe, cliente objCli, string cod_intermediador, string desconto_nfe,
            string frete_nfe, string seguro_nfe, string outras_despesas_nfe, string chave_nfe, string protocolo_recepcao_nfe,
            string protocolo_uso_nfe, string carta_correcao_nfe, string sequencia_cc_nfe, string cancelamento_nfe,
            string info_add_nfe, string identificador_operacao_nfe, string identificador_ie_dest_nfe, transp objTransp,
            string nfe_ref, string ind_final, string ind_pres, string obsCont, string vAproxTribZero, string titulosPipe, string pagamentosPipe)
        {
            // TryParse leaves each numeric field at 0 when its text is empty or invalid, so a
            // missing column does not throw here; the date conversions below do throw.
            int.TryParse(cod_nfe, out this.cod_nfe);                       
            objIdent = new NFeIdent(cnf_nfe, nat_ope_nfe, modelo_nfe, serie_nfe, numero_nfe, Convert.ToDateTime(dt_emissao_nfe),
                Convert.ToDateTime(dt_hr_saida_nfe),tipo_doc_nfe, identificador_operacao_nfe, forma_emissao_nfe, finalidade_nfe,
                ind_final, ind_pres, nfe_ref, chave_nfe, protocolo_recepcao_nfe, protocolo_uso_nfe);
            ObjDest = objCli;
            this.cod_intermediador = cod_intermediador;
            decimal.TryParse(desconto_nfe, out this.desconto_nfe);
            decimal.TryParse(frete_nfe, out  this.frete_nfe);
            decimal.TryParse(seguro_nfe, out this.seguro_nfe);
            decimal.TryParse(outras_despesas_nfe, out this.outras_despesas_nfe);
            this.carta_correcao_nfe = carta_correcao_nfe;
            int.TryParse(sequencia_cc_nfe, out this.sequencia_cc_nfe);
            this.cancelamento_nfe = cancelamento_nfe;
            this.info_add_nfe = info_add_nfe;
            this.identificador_ie_dest_nfe = identificador_ie_dest_nfe;
            this.obsCont = obsCont;
            this.vAproxTribZero = FormataBD.Boolean(vAproxTribZero);
            this.objTransp = objTransp;
            this.pagamentos = new List<nfePagamento>();
            // Must run after pagamentos is created and before getSituacao, since the setter
            // replaces the list with the parsed payments.
            this.PagamentosPipe = pagamentosPipe;
            this.titulosPipe = titulosPipe;
            // Status is derived last, after objIdent and cancelamento_nfe are set, because
            // getSituacao reads both.
            this.status = getSituacao();
        }

        /// <summary>
        /// Column names must match the summary query; every value goes through ToString, so DBNull
        /// arrives as an empty string.
        /// </summary>
        public static nfe retornaNFCe(DataRow row)
        {
            return new nfe(row["id"].ToString(), row["cnf"].ToString(), row["online"].ToString(), row["dhCont"].ToString(),
           row["serie"].ToString(), row["numero"].ToString(),  row["status"].ToString(), row["chave"].ToString(),
           row["dhEmi"].ToString(), row["nProt"].ToString(), row["msg"].ToString(), row["cancelamento"].ToString(), row["nuvemId"].ToString());
        }
        
        /// <summary>
        /// The same row also feeds cliente.retornaCliente and the transport constructor, so the
        /// query must return recipient and transport columns alongside the invoice columns.
        /// </summary>
        public static nfe retornaNFe(DataRow row)
        { 
            return new nfe(row["cod_nfe"].ToString(), row["cnf_nfe"].ToString(), row["modelo_nfe"].ToString(), row["serie_nfe"].ToString(),
                row["numero_nfe"].ToString(), row["dt_emissao_nfe"].ToString(), row["tipo_doc_nfe"].ToString(), row["dt_hr_saida_nfe"].ToString(),
                row["forma_pgto_nfe"].ToString(), row["forma_emissao_nfe"].ToString(), row["finalidade_nfe"].ToString(), 
                row["nat_ope_nfe"].ToString(), cliente.retornaCliente(row), row["cod_intermediador"].ToString(), row["desconto_nfe"].ToString(), 
                row["frete_nfe"].ToString(), row["seguro_nfe"].ToString(), row["outras_despesas_nfe"].ToString(), row["chave_nfe"].ToString(), 
                row["protocolo_recepcao_nfe"].ToString(), row["protocolo_uso_nfe"].ToString(), row["carta_correcao_nfe"].ToString(),
                row["sequencia_cc_nfe"].ToString(), row["cancelamento_nfe"].ToString(), row["info_add_nfe"].ToString(), row["identificador_operacao_nfe"].ToString(),
                row["identificador_ie_dest_nfe"].ToString(), new transp(row["cod_transp"].ToString(),
                null, row["modFrete"].ToString(), row["qVol"].ToString(), row["esp"].ToString(), 
                row["marca"].ToString(), row["nVol"].ToString(),row["pesoL"].ToString(), row["pesoB"].ToString()),
                row["nfe_ref"].ToString(), row["ind_final"].ToString(), row["ind_pres"].ToString(), 
                row["obsCont"].ToString(), row["vAproxTribZero"].ToString(), row["titulos"].ToString(), row["pagamentos"].ToString());
        }

        /// <summary>
        /// Index i is zero-based; an out-of-range index throws ArgumentOutOfRangeException.
        /// </summary>
        public itemNFe getItem(int i)
        {
            return objItems[i];
        }

        /// <summary>
        /// Throws when there are no items, because the index becomes -1.
        /// </summary>
        public itemNFe getItemLast()
        {
            return objItems[objItems.Count - 1];
        }

        /// <summary>
        /// Returns a new list, so adding or removing entries there does not change objItems.
        /// </summary>
        public List<item> getItens()
        {
            return objItems.Cast<item>().ToList();
        }

        /// <summary>
        /// Consumer invoices return the stored list unchanged; other invoices may get a substitute
        /// or an extended list.
        /// </summary>
        public List<nfePagamento> getPagamentos()
        {
            if (this.NFCe)
                return pagamentos;

            // When semPagamento is true the stored payments are ignored and the list from
            // nfePagamento.getSemPagamento is used instead.
            if (semPagamento())
                return nfePagamento.getSemPagamento();

            decimal totalTitulos = 0;
            // Sums the recipient's titles by their adjusted value; with no recipient or no titles
            // the total stays 0.
            if (ObjDest != null && ObjDest.ObjTitulos != null)
                totalTitulos = ObjDest.ObjTitulos.Sum(t => t.Vlr_alterado_t);

            // Positive title totals add one extra payment with code "14" for that amount, for
            // example titles of 120.00 and 80.00 add a single 200.00 entry; the result is a new
            // list, so pagamentos itself is not modified.
            if (totalTitulos > 0)
                return pagamentos.Where(p => true).Union(new List<nfePagamento>() { new nfePagamento("14", totalTitulos, string.Empty) }).ToList();

            return pagamentos;
        }

        public decimal getTotalvProd()
        {
            // The gross item totals form the proportion base used by calculaImpostos and the
            // starting value of getTotalNFe.
            return objItems.Sum(x => (x.Total_bruto_it));
        }

        public decimal getTotalvCredSN()
        {
            return this.objItems.Sum(x => x.ObjFisco.ObjICMS.VCredICMSSN);
        }

        public decimal getTotalTributos()
        {
            return this.objItems.Sum(x => x.getTributosTotais());
        }

        public decimal getTotalvBC()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjICMS.VBC));
        }

        public decimal getTotalvICMS()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjICMS.VICMS));
        }

        public decimal getTotalvICMSDeson()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjICMS.VICMSDeson));
        }

        public decimal getTotalvFCP()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjICMS.VFCP));
        }

        public decimal getTotalvFCPUFDest()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjICMS.VFCPUFDest));
        }

        public decimal getTotalvICMSUFDest()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjICMS.VICMSUFDest));
        }

        public decimal getTotalvICMSUFRemet()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjICMS.VICMSUFRemet));
        }
        
        public decimal getTotalvBCST()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjICMS.VBCST));
        }

        public decimal getTotalvICMSST()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjICMS.VICMSST));
        }

        public decimal getTotalvFCPST()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjICMS.VFCPST));
        }

        public decimal getTotalvIPI()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjIPI.VIPI));
        }

        public decimal getTotalvIPIDevol()
        {
            return this.objItems.Sum(x => (x.VIPIDevol));
        }
        
        public decimal getTotalvPIS()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjPIS.VPIS));
        }

        public decimal getTotalvCOFINS()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjCOFINS.VCOFINS));
        }

        /// <summary>
        /// The total is products plus freight and insurance, minus discount, plus other charges, ICMS-ST, FCP-ST,
        /// IPI and returned IPI.
        /// </summary>
        public decimal getTotalNFe()
        { 
            // For example, products 100.00, freight 10.00, discount 5.00 and ICMS-ST 2.00, with
            // everything else zero, give 107.00.
            return getTotalvProd() + Frete_nfe + Seguro_nfe - Desconto_nfe + Outras_despesas_nfe + getTotalvICMSST() + getTotalvFCPST() + getTotalvIPI() + getTotalvIPIDevol();
        }
        
        public decimal getTotal_vBCIBSCBS()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjCBS.VBC_IBS_CBS));
        }

        public decimal getTotal_IBSUF_vDif()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjIBSUF.VDif));
        }

        public decimal getTotal_IBSUF_vDevTrib()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjIBSUF.VDevTrib));
        }

        public decimal getTotal_IBSUF_vIBSUF()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjIBSUF.VCBS));
        }

        public decimal getTotal_IBSMun_vDif()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjIBSMun.VDif));
        }

        public decimal getTotal_IBSMun_vDevTrib()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjIBSMun.VDevTrib));
        }

        public decimal getTotal_IBSMun_vIBSMun()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjIBSMun.VCBS));
        }

        public decimal getTotal_vIBS()
        {
            // The IBS total is the sum of the state and municipal parts computed just above.
            return getTotal_IBSUF_vIBSUF() + getTotal_IBSMun_vIBSMun();
        }

        public decimal getTotal_CBS_vDif()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjCBS.VDif));
        }

        public decimal getTotal_CBS_vDevTrib()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjCBS.VDevTrib));
        }

        public decimal getTotal_CBS_vCBS()
        {
            return this.objItems.Sum(x => (x.ObjFisco.ObjCBS.VCBS));
        }

        public decimal getTotalNFe_IBS_CBS()
        {
            // Uses each item's own IBS/CBS total instead of combining the separate header sums
            // above.
            return this.objItems.Sum(x => (x.getTotal_IBS_CBS()));
        }

        /// <summary>
        /// Folds later items with the same product code into the first one by adding quantities;
        /// for example A(2), B(1), A(3) becomes A(5), B(1), and the other values of the removed
        /// items are dropped.
        /// </summary>
        public void unificarItems() 
        {
            for (int j = 0; j < objItems.Count; j++) 
            {
                item i = objItems[j];
                for (int k = j + 1; k < objItems.Count; k++) 
                {
                    item aux = objItems[k];
                    if (i.Cod_prod == aux.Cod_prod)
                    {
                        i.setQuantidade(i.Qtd_it + aux.Qtd_it);
                        // Removing at k shifts the rest of the list left, so k is stepped back to
                        // examine the item that moved into position k.
                        objItems.RemoveAt(k);
                        k--;
                    }
                }
            }
        }

        /// <summary>
        /// The issuer regime, pCredSN and objEstado are copied into the item at this moment, so
        /// changing PCredSN or ObjEstado later does not reach items already added; objForn must be
        /// set beforehand.
        /// </summary>
        public void Add(itemNFe i)
        {
            i.ObjFisco.ObjICMS.IcmsNormal = objForn.getRegimeNormal();
            i.ObjFisco.ObjICMS.PCredSN = pCredSN;
            i.ObjFisco.ObjICMS.setEstado(objEstado);
            objItems.Add(i);
        }

        public void Remove(itemNFe i) 
        {
            objItems.Remove(i);
        }

        /// <summary>
        /// Spreads the header discount, freight, insurance and other charges over the items in
        /// proportion to their gross totals, then sets each item's tax base; the last item absorbs
        /// the rounding remainder so the parts add up to the header values.
        /// </summary>
        public void calculaImpostos()
        {
            decimal vDesc = desconto_nfe;
            decimal vFrete = frete_nfe;
            decimal vSeg = seguro_nfe;
            decimal vOutro = outras_despesas_nfe;
            // Discount, freight, insurance and other charges are tracked as running remainders
            // starting from the header values; vTot is the proportion base.
            decimal vTot = getTotalvProd();
            for (int i = 0; i < objItems.Count; i++)
            {
                // An item is flagged when either the document flag or the identification's own
                // rule says the approximate tax value is zero.
                objItems[i].VAproxTribZero = vAproxTribZero || objIdent.VAproxTribZero();
                // Items with zero quantity receive no share, and their share is not subtracted
                // from the remainders.
                if (objItems[i].Qtd_it == 0)
                {
                    objItems[i].VDesc = 0;
                    objItems[i].VFrete = 0;
                    objItems[i].VSeguro = 0;
                    objItems[i].VOutro = 0;
                }
                else if (i == objItems.Count - 1)
                {
                    // The last item takes whatever is left; for example a 10.00 discount over
                    // three equal items gives 3.33, 3.33 and 3.34.
                    objItems[i].VDesc = vDesc;
                    objItems[i].VFrete = vFrete;
                    objItems[i].VSeguro = vSeg;
                    objItems[i].VOutro = vOutro;
                }
                else
                {
                    // The proportion is the item's share of the gross total; for example 30.00 out
                    // of 100.00 gives 0.3, so a 10.00 freight puts 3.00 on this item.
                    decimal txRateio = objItems[i].Total_bruto_it / vTot;
                    objItems[i].VDesc = Math.Round(txRateio * desconto_nfe, 2);
                    objItems[i].VFrete = Math.Round(txRateio * frete_nfe, 2);
                    objItems[i].VSeguro = Math.Round(txRateio * seguro_nfe, 2);
                    objItems[i].VOutro = Math.Round(txRateio * outras_despesas_nfe, 2);
                    // Subtracting the rounded shares is what lets the last item's remainder make
                    // the parts add up exactly to the header value.
                    vDesc -= objItems[i].VDesc;
                    vFrete -= objItems[i].VFrete;
                    vSeg -= objItems[i].VSeguro;
                    vOutro -= objItems[i].VOutro;
                }

                // On consumer invoices each item's own adjustment is added on top of its share:
                // positive as other charges, negative as extra discount after the sign is flipped.
                if(NFCe)
                {
                    if (objItems[i].Valor_alt_it > 0)
                        objItems[i].VOutro += objItems[i].Valor_alt_it;
                    else if (objItems[i].Valor_alt_it < 0)
                        objItems[i].VDesc -= objItems[i].Valor_alt_it;
                }

                // Interstate flag and sharing percentage are set before setVBC, which receives
                // this document and the item's base.
                objItems[i].Interestadual = operacaoInterestadual();
                objItems[i].ObjFisco.ObjICMS.PICMSInterPart = getPICMSInterPart();
                objItems[i].ObjFisco.setVBC(objItems[i].getBaseCalculo(), objItems[i], this);
            }

            if(NFCe)
            {
                // Brings the header totals in line with the per-item adjustments added above:
                // negative adjustments raise the discount, positive ones raise other charges.
                desconto_nfe -= ObjItems.Sum(i => i.Valor_alt_it < 0 ? i.Valor_alt_it : 0);
                outras_despesas_nfe += ObjItems.Sum(i => i.Valor_alt_it > 0 ? i.Valor_alt_it : 0);
            }
        }

        public bool estadosDiferenes()
        {
            // Compares the issuer and recipient states ignoring case; false when there is no
            // recipient.
            return objDest != null && objForn.Estado_cli.ToUpper() != objDest.Estado_cli.ToUpper();
        }

        public bool operacaoExterior()
        {
            // Requires both the destination code "3" and a recipient whose state is "EX".
            return objIdent != null && objIdent.IdDest == "3" && ObjDest != null && ObjDest.Estado_cli == "EX";
        }

        public bool operacaoInterestadual()
        {
            return objIdent != null && objIdent.IdDest == "2";
        }

        public bool operacaoConsumidorFinal()
        {
            return objIdent != null && objIdent.IndFinal == "1";
        }

        public bool partilhaICMS()
        {
            // ICMS sharing applies only when all five conditions hold: an issuer on the normal
            // regime, interstate destination, final consumer and recipient IE indicator "9".
            return objForn != null && objForn.getRegimeNormal() && operacaoInterestadual() && operacaoConsumidorFinal() && identificador_ie_dest_nfe == "9";
        }

        private decimal getPICMSInterPart()
        {
            if (partilhaICMS())
            {
                // The percentage depends only on the emission year: 2016 gives 40, 2017 gives 60,
                // 2018 gives 80, and any other year, earlier or later, gives 100.
                switch (objIdent.DhEmi.Year)
                {
                    case 2016: return 40;
                    case 2017: return 60;
                    case 2018: return 80;
                    default: return 100;
                }
            }
            return 0;
        }

        /// <summary>
        /// Falls back to day 1 when there is no recipient or its payment day is not positive.
        /// </summary>
        public int getDiaPagamento()
        {
            if (objDest != null && objDest.Dia_pgt_cli > 0)
                return objDest.Dia_pgt_cli;
            return 1;
        }

        /// <summary>
        /// Precedence is fixed: a cancellation record wins over a protocol, and with neither the
        /// document counts as still being typed.
        /// </summary>
        public NFeStatus getSituacao()
        {
            if (!string.IsNullOrEmpty(Cancelamento_nfe))
                return NFeStatus.Cancelada;
            else if (!string.IsNullOrEmpty(ObjIdent.NProt))
                return NFeStatus.Autorizada;
            else
                return NFeStatus.Digitacao;
        }

        /// <summary>
        /// Produces a month folder in yyyyMM form followed by a backslash, so the path passed to
        /// the getPath* helpers must already end with a separator.
        /// </summary>
        public static string getPathData(DateTime d)
        {
            return d.ToString("yyyyMM") + "\\";
        }

        /// <summary>
        /// Both batch files sit in the emission-month folder and are named by batch id and access
        /// key, so they change if either value changes after saving.
        /// </summary>
        public string getPathRetLote(string path)
        {
            return path + getPathData(ObjIdent.DhEmi) + ObjIdent.IdLote + "-ret-lot-" + ObjIdent.ChaveAcesso + ".xml";
        }

        public string getPathEnvLote(string path)
        {
            return path + getPathData(ObjIdent.DhEmi) + ObjIdent.IdLote + "-env-lot-" + ObjIdent.ChaveAcesso + ".xml";
        }

        public string getPathProcNFe(string path)
        {
            return path + getPathData(ObjIdent.DhEmi) + ObjIdent.ChaveAcesso + "-procNFe.xml";
        }

        public string getPathProcCCe(string path)
        {
            // The correction sequence number is part of the name, so each correction letter gets
            // its own file in the same month folder.
            return path + getPathData(ObjIdent.DhEmi) + "cce" + sequencia_cc_nfe.ToString() + "-" + ObjIdent.ChaveAcesso + "-procNFe.xml";
        }

        public string getPathProcCancelamento(string path)
        {
            return path + getPathData(ObjIdent.DhEmi) + "cancelamento-" + ObjIdent.ChaveAcesso + "-procNFe.xml";
        }

        public string getPathDANFE(string path)
        {
            // Needs a recipient; slashes are removed from its name before util.getStringNFe so the
            // name cannot create folders.
            return path + ObjIdent.NNF + " - " + util.getStringNFe(objDest.Nome_cli.Replace("/", "")) + ".pdf";
        }

        public string getPathPDFCCe(string path)
        {
            return path + ObjIdent.NNF + " - CCe " + sequencia_cc_nfe.ToString() + ".pdf";

        }

        /// <summary>
        /// Codes "3" and "4" in FinNFe always count as payment-free; otherwise any single payment
        /// with type "90" is enough.
        /// </summary>
        public bool semPagamento()
        {
            if(objIdent.FinNFe == "3" || objIdent.FinNFe == "4") //Devolução
                return true;
            return pagamentos.Where(p => p.TPag == "90").Count() > 0;
        }

        public decimal getTroco()
        {
            // Change is what getPagamentos adds up minus the document total; for example 50.00
            // paid on 42.30 gives 7.70, and underpayment gives a negative value.
            if (!semPagamento())
                return getPagamentos().Sum(p => p.VPag) - getTotalNFe();
            else
                return 0;
        }
    }
}
