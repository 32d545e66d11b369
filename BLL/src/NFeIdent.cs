/*
 * Holds the identification data of an NF-e and builds the identifiers sent with it: the
 * 44-character access key and its Id, event Ids and inutilização Ids. The constructor fills the
 * document fields, and setConfig then supplies state, environment and version. Only after that can
 * montaChaveAcesso run, since the key starts with cUF. Assigning Evento fills tpEvento, which
 * montaIDEvento needs along with an existing chaveAcesso. Estado, CUF, TpAmb, TpEvento and Id have
 * no setters and change only through these methods.
 */
using Newtonsoft.Json;
using System;

namespace BLL
{
    public class NFeIdent
    {
        //Identificação da NFe
        private NFeTags.Estado estado;
        private NFeTags.Ambiente ambiente;
        private NFeTags.TipoEvento evento;
        private string tpEvento;
        private string chaveAcesso;
        private string id;
        private string nRec;
        private string nProt;

        //Chave de acesso (43 dígitos)
        private string cUF;    // 2
        private string cNF;   // 8
        private string natOp;
        private string mod;
        private string serie;
        private string nNF;   // 9

        public NFeTags.Estado Estado
        {
            get
            {
                return estado;
            }
        }

        /// <summary>
        /// Each event type maps to a fixed code stored in tpEvento; e.g. Cancelamento sets
        /// "110111". The code becomes part of the Id that montaIDEvento builds.
        /// </summary>
        public NFeTags.TipoEvento Evento
        {
            get
            {
                return evento;
            }
            set
            {
                evento = value;

                switch (evento)
                {
                    case NFeTags.TipoEvento.CCe:
                        tpEvento = "110110";
                        break;
                    case NFeTags.TipoEvento.Cancelamento:
                        tpEvento = "110111";
                        break;
                    case NFeTags.TipoEvento.CancelamentoPorSubstituicao:
                        tpEvento = "110112";
                        break;
                    case NFeTags.TipoEvento.Manifestacao:
                        tpEvento = "210200";
                        break;
                }
            }
        }

        public string TpEvento
        {
            get
            {
                return tpEvento;
            }
        }

        public string NProt
        {
            get
            {
                return nProt;
            }
            set
            {
                this.nProt = value;
            }
        }

        public string NRec
        {
            get
            {
                return nRec;
            }
            set
            {
                this.nRec = value;
            }
        }

        /// <summary>
        /// The lot id reuses the invoice number, so it changes whenever NNF does.
        /// </summary>
        public string IdLote
        {
            get
            {
                return nNF;
            }
        }

        public string Id
        {
            get
            {
                return id;
            }
        }

        public string ChaveAcesso
        {
            get
            {
                return chaveAcesso;
            }
            set
            {
                chaveAcesso = value;
            }
        }

        public string CUF
        {
            get
            {
                return cUF;
            }
        }

        public string CNF
        {
            get
            {
                return cNF;
            }
        }

        public string NatOp
        {
            get
            {
                return natOp;
            }
            set
            {
                natOp = value;
            }
        }

        public string Mod
        {
            get
            {
                return mod;
            }
            set
            {
                mod = value;
            }
        }

        public string Serie
        {
            get
            {
                return serie;
            }
            set
            {
                serie = value;
            }
        }

        public string NNF
        {
            get
            {
                return nNF;
            }
            set
            {
                nNF = value;
            }
        }

        //Data da emissão
        private DateTime dhEmi;
        private DateTime dhSaiEnt;

        public DateTime DhEmi
        {
            get
            {
                return dhEmi;
            }
            set
            {
                dhEmi = value;
            }
        }

        public DateTime DhSaiEnt
        {
            get
            {
                return dhSaiEnt;
            }
            set
            {
                dhSaiEnt = value;
            }
        }

        //tipo de operação, entrada ou saida
        private string tpNF;

        public string TpNF
        {
            get
            {
                return tpNF;
            }
            set
            {
                tpNF = value;
            }
        }

        //idetificador de operação
        private string idDest;

        public string IdDest
        {
            get
            {
                return idDest;
            }
            set
            {
                idDest = value;
            }
        }

        //tipo de impressão
        private string tpImp = "1";

        public string TpImp
        {
            get
            {
                return tpImp;
            }
            set
            {
                tpImp = value;
            }
        }

        //tipo de emissão
        private string tpEmis;    // 1

        public string TpEmis
        {
            get
            {
                return tpEmis;
            }
            set
            {
                tpEmis = value;
            }
        }

        //dígito verificador
        private string cDV;

        public string CDV
        {
            get
            {
                return cDV;
            }
            set
            {
                cDV = value;
            }
        }

        //tipo de ambiente
        private string tpAmb;  //1

        public string TpAmb
        {
            get
            {
                return tpAmb;
            }
        }

        //finalidade de emissão
        //1 – NF-e normal;
        private string finNFe;

        public string FinNFe
        {
            get
            {
                return finNFe;
            }
            set
            {
                finNFe = value;
            }
        }

        //indica operação com consumidor final
        //0 – Normal;
        private string indFinal;

        public string IndFinal
        {
            get
            {
                return indFinal;
            }
            set
            {
                indFinal = value;
            }
        }

        //0 – Não se aplica (por exemplo, Nota Fiscal complementar ou de ajuste);
        private string indPres;

        public string IndPres
        {
            get
            {
                return indPres;
            }
            set
            {
                indPres = value;
            }
        }

        //versão do processo de emissão da NFe
        private string verProc;

        public string VerProc
        {
            get
            {
                return verProc;
            }
            set
            {
                verProc = value;
            }
        }

        //NFe de devolução
        private string refNFe;    // 44

        public string RefNFe
        {
            get
            {
                return refNFe;
            }
            set
            {
                refNFe = value;
            }
        }

        /// <summary>
        /// Two-digit year of dhEmi, the same form used in the access key and the inutilização Id.
        /// </summary>
        public string Ano
        {
            get
            {
                return dhEmi.ToString("yy");
            }
        }

        /// <summary>
        /// Leaves every field unset except tpImp, so the properties and setConfig must be filled
        /// before any Id is built.
        /// </summary>
        public NFeIdent()
        { }

        public NFeIdent(
                    string cNF,
                    string natOp,
                    string mod,
                    string serie,
                    string nNF,
                    DateTime dhEmi,
                    DateTime dhSaiEnt,
                    string tpNF,
                    string idDest,
                    string tpEmis,
                    string finNFe,
                    string indFinal,
                    string indPres,
                    string refNFe,
                    string chaveAcesso,
                    string nRec,
                    string nProt)
        {
            this.cNF = cNF;
            this.natOp = natOp;
            this.mod = mod;
            this.serie = serie;
            this.nNF = nNF;
            this.dhEmi = dhEmi;
            this.dhSaiEnt = dhSaiEnt;
            this.tpNF = tpNF;
            this.idDest = idDest;
            this.tpEmis = tpEmis;
            this.finNFe = finNFe;
            this.indFinal = indFinal;
            this.indPres = indPres;
            // Spaces are stripped from refNFe; every other argument is stored as given.
            this.refNFe = refNFe.Replace(" ", string.Empty);
            this.chaveAcesso = chaveAcesso;
            this.nRec = nRec;
            this.nProt = nProt;
        }

        /// <summary>
        /// Stores the state and environment and writes their numeric enum values as cUF and tpAmb;
        /// e.g. Estado.SaoPaulo gives cUF "35". Must run before montaChaveAcesso and
        /// montaIDInutilizacao, which both read cUF.
        /// </summary>
        public void setConfig(NFeTags.Estado estado, NFeTags.Ambiente ambiente, string versao)
        {
            this.estado = estado;
            this.ambiente = ambiente;
            cUF = NFeTags.getValueToString(estado);
            tpAmb = NFeTags.getValueToString(ambiente);
            verProc = versao;
        }

        /// <summary>
        /// True when finNFe is "4" or tpNF is "0"; any other combination returns false.
        /// </summary>
        public bool VAproxTribZero()
        {
            return finNFe == "4" || tpNF == "0";
        }

        /// <summary>
        /// Joins the key parts and pads the numeric ones to fixed widths: CNPJ to 14, mod to 2,
        /// serie to 3 and nNF to 9, so serie "1" becomes "001" and nNF "123" becomes "000000123".
        /// cUF, the yy and MM of dhEmi, tpEmis and cNF are not padded and must already have their
        /// own widths to form the 43-digit body.
        /// </summary>
        public void montaChaveAcesso(string cnpjEmitente)
        {
            chaveAcesso =
                cUF +
                dhEmi.ToString("yy") +
                dhEmi.ToString("MM") +
                cnpjEmitente.PadLeft(14, '0') +
                mod.PadLeft(2, '0') +
                serie.PadLeft(3, '0') +
                nNF.PadLeft(9, '0') +
                tpEmis +
                cNF;

            // The check digit is computed from the 43-digit body and appended, making the key 44
            // characters; Id adds the "NFe" prefix.
            cDV = util.DigitoModulo11(chaveAcesso).ToString();

            chaveAcesso += cDV;
            id = "NFe" + chaveAcesso;
        }

        /// <summary>
        /// Event Id is "ID", then the event code, the access key and the sequence padded to two
        /// digits; e.g. sequence 1 becomes "01". Evento and chaveAcesso must both be set first.
        /// </summary>
        public void montaIDEvento(int nSeqCCe)
        {
            id = "ID" + tpEvento + chaveAcesso + nSeqCCe.ToString("00");
        }

        /// <summary>
        /// Builds the inutilização Id from cUF, the emission year, the issuer's Cpf_cli as stored,
        /// mod unpadded, serie padded to 3, and both ends of the range padded to 9 digits.
        /// </summary>
        public void montaIDInutilizacao(cliente objEmitente, string nNFIni, string nNFFin)
        {
            id = "ID" + cUF + Ano + objEmitente.Cpf_cli + mod + serie.PadLeft(3, '0') + nNFIni.PadLeft(9, '0') + nNFFin.PadLeft(9, '0');
        }

        /// <summary>
        /// Joins the base path, the date folder from nfe.getPathData and a file name built from the
        /// current Id, with no separators added, so montaIDInutilizacao must run first.
        /// </summary>
        public string getPathProcInutilizacao(string path)
        {
            return path + nfe.getPathData(dhEmi) + "inutilizacao-" + id + "-procNFe.xml";
        }
    }
}
