using BLL;
using CustomControls;
using System.Threading.Tasks;

namespace API
{
    /// <summary>
    /// Cloud calls made without a token at hand: they use this PC's cached cloud session
    /// (Configuracao.nuvemDados), logging in when there is none or when the cloud refuses it.
    /// </summary>
    public static class APIWeltalor
    {
        /// <summary>
        /// The codes with which the customer of a tab opens the store's digital menu.
        /// </summary>
        public static Task<LocalAuth> getLocalAuth(string comanda)
        {
            return nuvemAPI.comSessao(d => nuvemAPI.envia<LocalAuth>("POST", "localAuth", new { lojaId = d.Loja.id, comanda = comanda }, d.Token));
        }

        /// <summary>
        /// The address of a postal code; an unknown code answers 404 with the cloud's message.
        /// </summary>
        public static Task<clsEndereco> getCEP(string cep)
        {
            return nuvemAPI.comSessao(d => nuvemAPI.get<clsEndereco>($"cep/{nuvemAPI.q(cep.Trim())}", d.Token));
        }

        /// <summary>
        /// Replaces, in the cloud, the payments of a sale already sent (found by its mov number)
        /// with the movimento's ObjListMovimentoMoeda.
        /// </summary>
        public static async Task movimentoMudaPagamentos(movimento objMov)
        {
            await nuvemAPI.comSessao(d =>
            {
                objMov.lojaId = d.Loja.id;
                return nuvemAPI.envia<Id>("POST", "Movimentos/mudaPagamentos", objMov, d.Token);
            }).ConfigureAwait(false);
        }

        #region NFC-e

        /// <summary>
        /// Records the NFC-e in the cloud before it is transmitted.
        /// </summary>
        public static Task<NFCe> SaveNFCe(nfe objNFe)
        {
            NFeIdent ident = objNFe.ObjIdent;
            return nuvemAPI.comSessao(d => nuvemAPI.envia<NFCe>("POST", "nfce", new
            {
                serie = ident.Serie,
                nNF = ident.NNF,
                cNF = ident.CNF,
                chNFe = ident.ChaveAcesso,
                dhEmi = ident.DhEmi
            }, d.Token));
        }

        /// <summary>
        /// The cloud's record of the NFC-e with this series and number, or null when it has none.
        /// </summary>
        public static Task<NFCe> ConsultaNFCe(nfe objNFe)
        {
            NFeIdent ident = objNFe.ObjIdent;
            return nuvemAPI.comSessao(d => nuvemAPI.get<NFCe>($"nfce/consulta?serie={nuvemAPI.q(ident.Serie)}&nNF={nuvemAPI.q(ident.NNF)}", d.Token));
        }

        public static Task<NFCe> ConsultaNFCe(int nuvemId)
        {
            return nuvemAPI.comSessao(d => nuvemAPI.get<NFCe>($"nfce/{nuvemId}", d.Token));
        }

        /// <summary>
        /// Transmits the signed NFe; the answer has cStat/xMotivo and, when authorized (100), the
        /// nfeProc in xmlProcNFe.
        /// </summary>
        public static Task<NFCe> TransmiteLoteNFCe(string nNF, string serie, string xml)
        {
            return nuvemAPI.comSessao(d => nuvemAPI.envia<NFCe>("POST", "nfce/lote", new { nNF = nNF, serie = serie, xml = xml }, d.Token));
        }

        /// <summary>
        /// Cancels an authorized NFC-e (cStat 135, event XML in xmlCancelamentoProcNFe).
        /// </summary>
        public static Task<NFCe> CancelaNFCe(int nuvemId)
        {
            return nuvemAPI.comSessao(d => nuvemAPI.envia<NFCe>("POST", $"nfce/{nuvemId}/cancelamento", new { }, d.Token));
        }

        /// <summary>
        /// Voids the number of an NFC-e never authorized (cStat 102, XML in xmlInutilizacaoProc).
        /// </summary>
        public static Task<NFCe> InutilizaNumeracaoNFCe(int nuvemId)
        {
            return nuvemAPI.comSessao(d => nuvemAPI.envia<NFCe>("POST", $"nfce/{nuvemId}/inutilizacao", new { }, d.Token));
        }

        /// <summary>
        /// The authorized nfeProc, or the procInutNFe of a voided number.
        /// </summary>
        public static Task<string> DownloadXMLNFCe(int nuvemId)
        {
            return nuvemAPI.comSessao(d => nuvemAPI.requisicao("GET", nuvemAPI.url($"nfce/{nuvemId}/xml"), null, d.Token));
        }

        public static Task<string> DownloadCancelamentoXMLNFCe(int nuvemId)
        {
            return nuvemAPI.comSessao(d => nuvemAPI.requisicao("GET", nuvemAPI.url($"nfce/{nuvemId}/xmlCancelamento"), null, d.Token));
        }

        #endregion

        #region Quiosque

        /// <summary>
        /// Records in the cloud a card payment the kiosk made for an app order; sending the same
        /// transaction again returns the one already recorded.
        /// </summary>
        public static Task<Transaction_pos> TransactionSave(sitef transacao)
        {
            return nuvemAPI.comSessao(d => nuvemAPI.envia<Transaction_pos>("POST", "transacoes", new
            {
                lojaId = d.Loja.id,
                appPedidoId = transacao.AppPedidoId,
                nsu_host = transacao.Nsu_host,
                nsu_sitef = transacao.Nsu_sitef,
                codigo_autorizacao = transacao.Codigo_autorizacao,
                valor = transacao.Valor,
                nome_instituicao = transacao.Nome_instituicao,
                codigo_rede = transacao.Codigo_rede,
                descritivo_modalidade = transacao.Descritivo_modalidade,
                datahora = transacao.Datahora
            }, d.Token));
        }

        /// <summary>
        /// The cloud's record of this transaction (app order and NSU), or null when it has none.
        /// </summary>
        public static Task<Transaction_pos> TransactionExist(sitef transacao)
        {
            return nuvemAPI.comSessao(d => nuvemAPI.get<Transaction_pos>($"transacoes/existe?appPedidoId={transacao.AppPedidoId}&nsu={nuvemAPI.q(transacao.Nsu_host)}", d.Token));
        }

        /// <summary>
        /// An order of the ordering app.
        /// </summary>
        public static Task<iFood.Order> Pedido(string id)
        {
            return nuvemAPI.comSessao(d => nuvemAPI.pedido("app", id, d.Token));
        }

        #endregion
    }
}
