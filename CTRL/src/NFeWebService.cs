/*
 * Sends the SOAP 1.2 requests of the NF-e and NFC-e invoice services and returns each reply as
 * XML. The constructor reads the document kind, the state and the environment from the ControlerNF
 * it is given. From those it fills one address field per service from a fixed table, once. Each
 * public service method wraps the caller's XmlDocument in an envelope with getSoap or
 * getSoapNFeDistDFeInteresse. It then posts that envelope through RequestWebService to the address
 * for the service and passes the reply to ControlerNF.getXmlFromXml with the tag name that service
 * answers with. All calls on one instance share one cookie container and present the controller's
 * client certificate.
 */
using System;
using System.Text;
using System.Xml;
using System.Net;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace CTRL 
{
    /// <summary>
    /// Addresses are fixed when the instance is built. The constructor fills them from the
    /// controller's Estado, Ambiente and document kind, and nothing assigns them again, so a caller
    /// that switches state or environment needs a new instance. The client certificate is
    /// different: it is read from the controller on every request. The cookie container lives as
    /// long as the instance, so cookies set by one reply go out with later calls from this instance
    /// to any host they match.
    /// </summary>
    public class NFeWebService
    {
        /// <summary>
        /// Event reception address of the national environment. NFeRecepcaoEventoAN always uses it,
        /// and NFeRecepcaoEvento uses it when the caller passes Estado.AmbienteNacional. Being a
        /// constant, it is taken whatever Ambiente the controller holds. The URL_SEFAZ override in
        /// RequestWebService still replaces its host and keeps its path.
        /// </summary>
        public const string ws_an_pro_RecepcaoEvento = "https://www.nfe.fazenda.gov.br/NFeRecepcaoEvento4/NFeRecepcaoEvento4.asmx";

        /// <summary>
        /// One address per service, written only by webServiceNFe or webServiceNFCe during
        /// construction. A field the selected branch does not write keeps its default null. A state
        /// with no case in the switch leaves all of them null, and the NFC-e table never writes
        /// ws_NfeConsultaCadastro or ws_NFeDistribuicaoDFe. Some NF-e branches write the empty
        /// string instead; RequestWebService's override test treats empty and null alike and skips
        /// the host replacement for both.
        /// </summary>
        string ws_NfeInutilizacao;
        string ws_NfeStatusServico;
        string ws_NfeConsultaCadastro;
        string ws_RecepcaoEvento;
        string ws_NfeAutorizacao;
        string ws_NfeRetAutorizacao;
        string ws_NFeDistribuicaoDFe;
        string ws_NfeConsultaProtocolo;
        /// <summary>
        /// Source of every setting this class reads: isNFCe, Estado and Ambiente at construction,
        /// isNFCe again in NFeAutorizacao, and Certificado on each request.
        /// </summary>
        ControlerNF ControlerNF;

        //cookies da sessão
        CookieContainer cookies = new CookieContainer();

        /// <summary>
        /// Exactly one of the two tables is loaded, chosen by isNFCe at this moment. The NF-e table
        /// writes more fields than the NFC-e one, so which table ran decides which public methods
        /// have an address to post to.
        /// </summary>
        public NFeWebService(ControlerNF ControlerNF)
        {
            // The reference is stored before either table runs, because both read Estado and
            // Ambiente through this field.
            this.ControlerNF = ControlerNF;

            if (ControlerNF.isNFCe())
            {
                this.webServiceNFCe();  
            }
            else
            {
                this.webServiceNFe();
            }
        }

        /// <summary>
        /// Loads the NF-e table. The distribution address depends only on Ambiente and is set
        /// first, for every Estado, including one with no case below. The other seven fields come
        /// from the state switch.
        /// </summary>
        private void webServiceNFe()
        {
            // ATENÇÃO: NO CASO DE NF-e os serviços serão utilizados sempre na versão 4.0
            if (this.ControlerNF.Ambiente == BLL.NFeTags.Ambiente.Homologacao)
            {
                ws_NFeDistribuicaoDFe = @"https://hom.nfe.fazenda.gov.br/NFeDistribuicaoDFe/NFeDistribuicaoDFe.asmx";
            }
            else
            {
                ws_NFeDistribuicaoDFe = @"https://www1.nfe.fazenda.gov.br/NFeDistribuicaoDFe/NFeDistribuicaoDFe.asmx";
            }

            // There is no default branch. An Estado value without a case here, AmbienteNacional
            // among them, leaves the seven per-state fields untouched: null on a freshly built
            // instance.
            switch (this.ControlerNF.Estado)
            {
                // Maranhao is the only NF-e case that writes empty strings: all seven fields in
                // homologation, and the register query field in production. Its production
                // services sit on a shared virtual host, not on a host named for the state.
                case BLL.NFeTags.Estado.Maranhao:
                        // Each case repeats the same test. Homologacao selects the test hosts, and
                        // any other Ambiente value falls to the production hosts. A new
                        // environment value added to the enum would therefore be treated as
                        // production in every case.
                        if (this.ControlerNF.Ambiente == BLL.NFeTags.Ambiente.Homologacao)
                        {
                            this.ws_NfeInutilizacao = "";
                            this.ws_NfeConsultaProtocolo = "";
                            this.ws_NfeStatusServico = "";
                            this.ws_NfeConsultaCadastro = "";
                            this.ws_RecepcaoEvento = "";
                            this.ws_NfeAutorizacao = "";
                            this.ws_NfeRetAutorizacao = "";
                        }
                        else
                        {
                            // Six of the seven production services here share one host and differ
                            // only in path; the register query field is left empty.
                            this.ws_NfeInutilizacao = "https://www.sefazvirtual.fazenda.gov.br/NFeInutilizacao4/NFeInutilizacao4.asmx";
                            this.ws_NfeConsultaProtocolo = "https://www.sefazvirtual.fazenda.gov.br/NFeConsultaProtocolo4/NFeConsultaProtocolo4.asmx";
                            this.ws_NfeStatusServico = "https://www.sefazvirtual.fazenda.gov.br/NFeStatusServico4/NFeStatusServico4.asmx";
                            this.ws_NfeConsultaCadastro = ""; 
                            this.ws_RecepcaoEvento = "https://www.sefazvirtual.fazenda.gov.br/NFeRecepcaoEvento4/NFeRecepcaoEvento4.asmx";
                            this.ws_NfeAutorizacao = "https://www.sefazvirtual.fazenda.gov.br/NFeAutorizacao4/NFeAutorizacao4.asmx";
                            this.ws_NfeRetAutorizacao = "https://www.sefazvirtual.fazenda.gov.br/NFeRetAutorizacao4/NFeRetAutorizacao4.asmx";
                        }
                        break;
                // These labels fall through to one shared address set. Moving a state onto these
                // hosts means adding its label here, not copying the strings. Removing a label
                // leaves the state with no case at all and its fields unset.
                case BLL.NFeTags.Estado.Rondônia:
                case BLL.NFeTags.Estado.Acre:
                case BLL.NFeTags.Estado.Roraima:
                case BLL.NFeTags.Estado.Amapá:
                case BLL.NFeTags.Estado.Tocantins:
                case BLL.NFeTags.Estado.Piaui:
                case BLL.NFeTags.Estado.RioGrandeDoNorte:
                case BLL.NFeTags.Estado.Paraiba:
                case BLL.NFeTags.Estado.Alagoas:
                case BLL.NFeTags.Estado.Sergipe:
                case BLL.NFeTags.Estado.EspiritoSanto:
                case BLL.NFeTags.Estado.RioDeJaneiro:
                case BLL.NFeTags.Estado.SantaCatarina:
                case BLL.NFeTags.Estado.DistritoFederal:
                        if (this.ControlerNF.Ambiente == BLL.NFeTags.Ambiente.Homologacao)
                        {
                            this.ws_NfeInutilizacao = "https://nfe-homologacao.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx";
                            this.ws_NfeConsultaProtocolo = "https://nfe-homologacao.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx";
                            this.ws_NfeStatusServico = "https://nfe-homologacao.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx";
                            // Within this group, the register query is the one service on a
                            // separate host, and it is the same host in both environments.
                            this.ws_NfeConsultaCadastro = "https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro2.asmx";
                            this.ws_RecepcaoEvento = "https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://nfe-homologacao.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx";
                            this.ws_NfeRetAutorizacao = "https://nfe-homologacao.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx";
                        }
                        else
                        {
                            this.ws_NfeInutilizacao = "https://nfe.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx";
                            this.ws_NfeConsultaProtocolo = "https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx";
                            this.ws_NfeStatusServico = "https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx";
                            this.ws_NfeConsultaCadastro = "https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro4.asmx";
                            this.ws_RecepcaoEvento = "https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx";
                            this.ws_NfeRetAutorizacao = "https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx";
                        }
                        break;
                // Address shapes differ by state: a file suffix, a bare service path, or a '?wsdl'
                // query. RequestWebService posts each string exactly as written with no
                // normalisation, so an edit must copy the exact form for that state.
                case BLL.NFeTags.Estado.Amazonas:
                        if (this.ControlerNF.Ambiente == BLL.NFeTags.Ambiente.Homologacao)
                        {
                            this.ws_NfeInutilizacao = "https://homnfe.sefaz.am.gov.br/services2/services/NfeInutilizacao4";
                            this.ws_NfeConsultaProtocolo = "https://homnfe.sefaz.am.gov.br/services2/services/NfeConsulta4";
                            this.ws_NfeStatusServico = "https://homnfe.sefaz.am.gov.br/services2/services/NfeStatusServico4";
                            this.ws_NfeConsultaCadastro = "https://homnfe.sefaz.am.gov.br/services2/services/cadconsultacadastro2";
                            this.ws_RecepcaoEvento = "https://homnfe.sefaz.am.gov.br/services2/services/RecepcaoEvento4"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://homnfe.sefaz.am.gov.br/services2/services/NfeAutorizacao4";
                            this.ws_NfeRetAutorizacao = "https://homnfe.sefaz.am.gov.br/services2/services/NfeRetAutorizacao4";
                        }
                        else
                        {
                            this.ws_NfeInutilizacao = "https://nfe.sefaz.am.gov.br/services2/services/NfeInutilizacao4";
                            this.ws_NfeConsultaProtocolo = "https://nfe.sefaz.am.gov.br/services2/services/NfeConsulta4";
                            this.ws_NfeStatusServico = "https://nfe.sefaz.am.gov.br/services2/services/NfeStatusServico4";
                            this.ws_NfeConsultaCadastro = "https://nfe.sefaz.am.gov.br/services2/services/cadconsultacadastro2";
                            this.ws_RecepcaoEvento = "https://nfe.sefaz.am.gov.br/services2/services/RecepcaoEvento4"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://nfe.sefaz.am.gov.br/services2/services/NfeAutorizacao4";
                            this.ws_NfeRetAutorizacao = "https://nfe.sefaz.am.gov.br/services2/services/NfeRetAutorizacao4";
                        }
                        break;
                case BLL.NFeTags.Estado.Bahia:
                        if (this.ControlerNF.Ambiente == BLL.NFeTags.Ambiente.Homologacao)
                        {
                            this.ws_NfeInutilizacao = "https://hnfe.sefaz.ba.gov.br/webservices/NFeInutilizacao4/NFeInutilizacao4.asmx";
                            this.ws_NfeConsultaProtocolo = "https://hnfe.sefaz.ba.gov.br/webservices/NFeConsultaProtocolo4/NFeConsultaProtocolo4.asmx";
                            this.ws_NfeStatusServico = "https://hnfe.sefaz.ba.gov.br/webservices/NFeStatusServico4/NFeStatusServico4.asmx";
                            this.ws_NfeConsultaCadastro = "https://hnfe.sefaz.ba.gov.br/webservices/CadConsultaCadastro4/CadConsultaCadastro4.asmx";
                            this.ws_RecepcaoEvento = "https://hnfe.sefaz.ba.gov.br/webservices/NFeRecepcaoEvento4/NFeRecepcaoEvento4.asmx"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://hnfe.sefaz.ba.gov.br/webservices/NFeAutorizacao4/NFeAutorizacao4.asmx";
                            this.ws_NfeRetAutorizacao = "https://hnfe.sefaz.ba.gov.br/webservices/NFeRetAutorizacao4/NFeRetAutorizacao4.asmx";
                        }
                        else
                        {
                            this.ws_NfeInutilizacao = "https://nfe.sefaz.ba.gov.br/webservices/NFeInutilizacao4/NFeInutilizacao4.asmx";
                            this.ws_NfeConsultaProtocolo = "https://nfe.sefaz.ba.gov.br/webservices/NFeConsultaProtocolo4/NFeConsultaProtocolo4.asmx";
                            this.ws_NfeStatusServico = "https://nfe.sefaz.ba.gov.br/webservices/NFeStatusServico4/NFeStatusServico4.asmx";
                            this.ws_NfeConsultaCadastro = "https://nfe.sefaz.ba.gov.br/webservices/CadConsultaCadastro4/CadConsultaCadastro4.asmx";
                            this.ws_RecepcaoEvento = "https://nfe.sefaz.ba.gov.br/webservices/NFeRecepcaoEvento4/NFeRecepcaoEvento4.asmx"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://nfe.sefaz.ba.gov.br/webservices/NFeAutorizacao4/NFeAutorizacao4.asmx";
                            this.ws_NfeRetAutorizacao = "https://nfe.sefaz.ba.gov.br/webservices/NFeRetAutorizacao4/NFeRetAutorizacao4.asmx";
                        }
                        break;
                case BLL.NFeTags.Estado.Ceara:
                        if (this.ControlerNF.Ambiente == BLL.NFeTags.Ambiente.Homologacao)
                        {
                            // The '?wsdl' query is part of the posted address. With URL_SEFAZ set,
                            // RequestWebService keeps it too, since PathAndQuery returns the path
                            // plus the query. For example, the status entry here contributes
                            // '/nfe4/services/NFeStatusServico4?wsdl' after the replacement host.
                            this.ws_NfeInutilizacao = "https://nfeh.sefaz.ce.gov.br/nfe4/services/NFeInutilizacao4?wsdl";
                            this.ws_NfeConsultaProtocolo = "https://nfeh.sefaz.ce.gov.br/nfe4/services/NFeConsultaProtocolo4?wsdl";
                            this.ws_NfeStatusServico = "https://nfeh.sefaz.ce.gov.br/nfe4/services/NFeStatusServico4?wsdl";
                            this.ws_NfeConsultaCadastro = "https://nfeh.sefaz.ce.gov.br/nfe4/services/CadConsultaCadastro4?wsdl";
                            this.ws_RecepcaoEvento = "https://nfeh.sefaz.ce.gov.br/nfe4/services/NFeRecepcaoEvento4?wsdl"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://nfeh.sefaz.ce.gov.br/nfe4/services/NFeAutorizacao4?wsdl";
                            this.ws_NfeRetAutorizacao = "https://nfeh.sefaz.ce.gov.br/nfe4/services/NFeRetAutorizacao4?wsdl";
                        }
                        else
                        {
                            this.ws_NfeInutilizacao = "https://nfe.sefaz.ce.gov.br/nfe4/services/NFeInutilizacao4?wsdl";
                            this.ws_NfeConsultaProtocolo = "https://nfe.sefaz.ce.gov.br/nfe4/services/NFeConsultaProtocolo4?wsdl";
                            this.ws_NfeStatusServico = "https://nfe.sefaz.ce.gov.br/nfe4/services/NFeStatusServico4?wsdl";
                            this.ws_NfeConsultaCadastro = "https://nfe.sefaz.ce.gov.br/nfe4/services/CadConsultaCadastro4?wsdl";
                            this.ws_RecepcaoEvento = "https://nfe.sefaz.ce.gov.br/nfe4/services/NFeRecepcaoEvento4?wsdl"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://nfe.sefaz.ce.gov.br/nfe4/services/NFeAutorizacao4?wsdl";
                            this.ws_NfeRetAutorizacao = "https://nfe.sefaz.ce.gov.br/nfe4/services/NFeRetAutorizacao4?wsdl";
                        }
                        break;
                // Goias addresses carry the '?wsdl' query as Ceara's do, so the query is sent with
                // every POST to this state.
                case BLL.NFeTags.Estado.Goias:
                        if (this.ControlerNF.Ambiente == BLL.NFeTags.Ambiente.Homologacao)
                        {
                            this.ws_NfeInutilizacao = "https://homolog.sefaz.go.gov.br/nfe/services/NFeInutilizacao4?wsdl";
                            this.ws_NfeConsultaProtocolo = "https://homolog.sefaz.go.gov.br/nfe/services/NFeConsultaProtocolo4?wsdl";
                            this.ws_NfeStatusServico = "https://homolog.sefaz.go.gov.br/nfe/services/NFeStatusServico4?wsdl";
                            this.ws_NfeConsultaCadastro = "https://homolog.sefaz.go.gov.br/nfe/services/CadConsultaCadastro4?wsdl";
                            this.ws_RecepcaoEvento = "https://homolog.sefaz.go.gov.br/nfe/services/NFeRecepcaoEvento4?wsdl"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://homolog.sefaz.go.gov.br/nfe/services/NFeAutorizacao4?wsdl";
                            this.ws_NfeRetAutorizacao = "https://homolog.sefaz.go.gov.br/nfe/services/NFeRetAutorizacao4?wsdl";
                        }
                        else
                        {
                            this.ws_NfeInutilizacao = "https://nfe.sefaz.go.gov.br/nfe/services/NFeInutilizacao4?wsdl";
                            this.ws_NfeConsultaProtocolo = "https://nfe.sefaz.go.gov.br/nfe/services/NFeConsultaProtocolo4?wsdl";
                            this.ws_NfeStatusServico = "https://nfe.sefaz.go.gov.br/nfe/services/NFeStatusServico4?wsdl";
                            this.ws_NfeConsultaCadastro = "https://nfe.sefaz.go.gov.br/nfe/services/CadConsultaCadastro4?wsdl";
                            this.ws_RecepcaoEvento = "https://nfe.sefaz.go.gov.br/nfe/services/NFeRecepcaoEvento4?wsdl"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://nfe.sefaz.go.gov.br/nfe/services/NFeAutorizacao4?wsdl";
                            this.ws_NfeRetAutorizacao = "https://nfe.sefaz.go.gov.br/nfe/services/NFeRetAutorizacao4?wsdl";
                        }
                        break;
                // Minas Gerais keeps separate hosts and paths for each document kind: the NF-e
                // addresses here and the NFC-e ones in webServiceNFCe. A host change has to be
                // made in both tables.
                case BLL.NFeTags.Estado.MinasGerais:
                        if (this.ControlerNF.Ambiente == BLL.NFeTags.Ambiente.Homologacao)
                        {
                            this.ws_NfeInutilizacao = "https://hnfe.fazenda.mg.gov.br/nfe2/services/NFeInutilizacao4";
                            this.ws_NfeConsultaProtocolo = "https://hnfe.fazenda.mg.gov.br/nfe2/services/NFeConsultaProtocolo4";
                            this.ws_NfeStatusServico = "https://hnfe.fazenda.mg.gov.br/nfe2/services/NFeStatusServico4";
                            this.ws_NfeConsultaCadastro = "https://hnfe.fazenda.mg.gov.br/nfe2/services/CadConsultaCadastro4";
                            this.ws_RecepcaoEvento = "https://hnfe.fazenda.mg.gov.br/nfe2/services/NFeRecepcaoEvento4"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://hnfe.fazenda.mg.gov.br/nfe2/services/NFeAutorizacao4";
                            this.ws_NfeRetAutorizacao = "https://hnfe.fazenda.mg.gov.br/nfe2/services/NFeRetAutorizacao4";
                        }
                        else
                        {
                            this.ws_NfeInutilizacao = "https://nfe.fazenda.mg.gov.br/nfe2/services/NFeInutilizacao4";
                            this.ws_NfeConsultaProtocolo = "https://nfe.fazenda.mg.gov.br/nfe2/services/NFeConsultaProtocolo4";
                            this.ws_NfeStatusServico = "https://nfe.fazenda.mg.gov.br/nfe2/services/NFeStatusServico4";
                            this.ws_NfeConsultaCadastro = "https://nfe.fazenda.mg.gov.br/nfe2/services/CadConsultaCadastro4";
                            this.ws_RecepcaoEvento = "https://nfe.fazenda.mg.gov.br/nfe2/services/NFeRecepcaoEvento4"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://nfe.fazenda.mg.gov.br/nfe2/services/NFeAutorizacao4";
                            this.ws_NfeRetAutorizacao = "https://nfe.fazenda.mg.gov.br/nfe2/services/NFeRetAutorizacao4";
                        }
                        break;
                case BLL.NFeTags.Estado.Pernambuco:
                        if (this.ControlerNF.Ambiente == BLL.NFeTags.Ambiente.Homologacao)
                        {
                            this.ws_NfeInutilizacao = "https://nfehomolog.sefaz.pe.gov.br/nfe-service/services/NFeInutilizacao4";
                            this.ws_NfeConsultaProtocolo = "https://nfehomolog.sefaz.pe.gov.br/nfe-service/services/NFeConsultaProtocolo4";
                            this.ws_NfeStatusServico = "https://nfehomolog.sefaz.pe.gov.br/nfe-service/services/NFeStatusServico4";
                            this.ws_NfeConsultaCadastro = "https://nfehomolog.sefaz.pe.gov.br/nfe-service/services/CadConsultaCadastro4";
                            this.ws_RecepcaoEvento = "https://nfehomolog.sefaz.pe.gov.br/nfe-service/services/NFeRecepcaoEvento4"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://nfehomolog.sefaz.pe.gov.br/nfe-service/services/NFeAutorizacao4";
                            this.ws_NfeRetAutorizacao = "https://nfehomolog.sefaz.pe.gov.br/nfe-service/services/NFeRetAutorizacao4";
                        }
                        else
                        {
                            this.ws_NfeInutilizacao = "https://nfe.sefaz.pe.gov.br/nfe-service/services/NFeInutilizacao4";
                            this.ws_NfeConsultaProtocolo = "https://nfe.sefaz.pe.gov.br/nfe-service/services/NFeConsultaProtocolo4";
                            this.ws_NfeStatusServico = "https://nfe.sefaz.pe.gov.br/nfe-service/services/NFeStatusServico4";
                            this.ws_NfeConsultaCadastro = "https://nfe.sefaz.pe.gov.br/nfe-service/services/CadConsultaCadastro4";
                            this.ws_RecepcaoEvento = "https://nfe.sefaz.pe.gov.br/nfe-service/services/NFeRecepcaoEvento4"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://nfe.sefaz.pe.gov.br/nfe-service/services/NFeAutorizacao4";
                            this.ws_NfeRetAutorizacao = "https://nfe.sefaz.pe.gov.br/nfe-service/services/NFeRetAutorizacao4";
                        }
                        break;
                // Parana's NF-e and NFC-e services are on different hosts with different path
                // prefixes, so each table is edited on its own.
                case BLL.NFeTags.Estado.Parana:
                        if (this.ControlerNF.Ambiente == BLL.NFeTags.Ambiente.Homologacao)
                        {
                            this.ws_NfeInutilizacao = "https://homologacao.nfe.sefa.pr.gov.br/nfe/NFeInutilizacao4";
                            this.ws_NfeConsultaProtocolo = "https://homologacao.nfe.sefa.pr.gov.br/nfe/NFeConsultaProtocolo4";
                            this.ws_NfeStatusServico = "https://homologacao.nfe.sefa.pr.gov.br/nfe/NFeStatusServico4";
                            this.ws_NfeConsultaCadastro = "https://homologacao.nfe.sefa.pr.gov.br/nfe/CadConsultaCadastro4";
                            this.ws_RecepcaoEvento = "https://homologacao.nfe.sefa.pr.gov.br/nfe/NFeRecepcaoEvento4"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://homologacao.nfe.sefa.pr.gov.br/nfe/NFeAutorizacao4";
                            this.ws_NfeRetAutorizacao = "https://homologacao.nfe.sefa.pr.gov.br/nfe/NFeRetAutorizacao4";
                        }
                        else
                        {
                            this.ws_NfeInutilizacao = "https://nfe.sefa.pr.gov.br/nfe/NFeInutilizacao4";
                            this.ws_NfeConsultaProtocolo = "https://nfe.sefa.pr.gov.br/nfe/NFeConsultaProtocolo4";
                            this.ws_NfeStatusServico = "https://nfe.sefa.pr.gov.br/nfe/NFeStatusServico4";
                            this.ws_NfeConsultaCadastro = "https://nfe.sefa.pr.gov.br/nfe/CadConsultaCadastro4";
                            this.ws_RecepcaoEvento = "https://nfe.sefa.pr.gov.br/nfe/NFeRecepcaoEvento4"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://nfe.sefa.pr.gov.br/nfe/NFeAutorizacao4";
                            this.ws_NfeRetAutorizacao = "https://nfe.sefa.pr.gov.br/nfe/NFeRetAutorizacao4";
                        }
                        break;
                case BLL.NFeTags.Estado.RioGrandeDoSul:
                        if (this.ControlerNF.Ambiente == BLL.NFeTags.Ambiente.Homologacao)
                        {
                            this.ws_NfeInutilizacao = "https://nfe-homologacao.sefazrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx";
                            this.ws_NfeConsultaProtocolo = "https://nfe-homologacao.sefazrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx";
                            this.ws_NfeStatusServico = "https://nfe-homologacao.sefazrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx";
                            this.ws_NfeConsultaCadastro = "https://cad.sefazrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro4.asmx";
                            this.ws_RecepcaoEvento = "https://nfe-homologacao.sefazrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://nfe-homologacao.sefazrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx";
                            this.ws_NfeRetAutorizacao = "https://nfe-homologacao.sefazrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx";
                        }
                        else
                        {
                            this.ws_NfeInutilizacao = "https://nfe.sefazrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx";
                            this.ws_NfeConsultaProtocolo = "https://nfe.sefazrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx";
                            this.ws_NfeStatusServico = "https://nfe.sefazrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx";
                            this.ws_NfeConsultaCadastro = "https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro4.asmx";
                            this.ws_RecepcaoEvento = "https://nfe.sefazrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://nfe.sefazrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx";
                            this.ws_NfeRetAutorizacao = "https://nfe.sefazrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx";
                        }
                        break;
                // The verbatim @ strings contain no backslashes or quotes, so they hold the same
                // values as ordinary literals. São Paulo's NF-e paths are lower-case here and
                // mixed-case in the NFC-e table, and each is posted as written.
                case BLL.NFeTags.Estado.SaoPaulo:
                        if (this.ControlerNF.Ambiente == BLL.NFeTags.Ambiente.Homologacao)
                        {
                            this.ws_NfeInutilizacao = @"https://homologacao.nfe.fazenda.sp.gov.br/ws/nfeinutilizacao4.asmx";
                            this.ws_NfeConsultaProtocolo = @"https://homologacao.nfe.fazenda.sp.gov.br/ws/nfeconsultaprotocolo4.asmx";
                            this.ws_NfeStatusServico = @"https://homologacao.nfe.fazenda.sp.gov.br/ws/nfestatusservico4.asmx";
                            this.ws_NfeConsultaCadastro = @"https://homologacao.nfe.fazenda.sp.gov.br/ws/cadconsultacadastro4.asmx";
                            this.ws_RecepcaoEvento = @"https://homologacao.nfe.fazenda.sp.gov.br/ws/nferecepcaoevento4.asmx"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = @"https://homologacao.nfe.fazenda.sp.gov.br/ws/nfeautorizacao4.asmx";
                            this.ws_NfeRetAutorizacao = @"https://homologacao.nfe.fazenda.sp.gov.br/ws/nferetautorizacao4.asmx";
                        }
                        else
                        {
                            this.ws_NfeInutilizacao = @"https://nfe.fazenda.sp.gov.br/ws/nfeinutilizacao4.asmx";
                            this.ws_NfeConsultaProtocolo = @"https://nfe.fazenda.sp.gov.br/ws/nfeconsultaprotocolo4.asmx";
                            this.ws_NfeStatusServico = @"https://nfe.fazenda.sp.gov.br/ws/nfestatusservico4.asmx";
                            this.ws_NfeConsultaCadastro = @"https://nfe.fazenda.sp.gov.br/ws/cadconsultacadastro4.asmx";
                            this.ws_RecepcaoEvento = @"https://nfe.fazenda.sp.gov.br/ws/nferecepcaoevento4.asmx"; //consulta destinatario || //cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = @"https://nfe.fazenda.sp.gov.br/ws/nfeautorizacao4.asmx";
                            this.ws_NfeRetAutorizacao = @"https://nfe.fazenda.sp.gov.br/ws/nferetautorizacao4.asmx";
                        }
                        break;
            }
        }

        /// <summary>
        /// Loads the NFC-e table. Each case writes six fields: inutilização, status, event,
        /// authorization, authorization result and protocol query. No register query or
        /// distribution address is assigned and there is no default branch. Those two fields, and
        /// every field for an unlisted Estado, keep the values they already had.
        /// </summary>
        private void webServiceNFCe()
        {                  
            switch (this.ControlerNF.Estado)
            {
                // This shared group is larger than its NF-e counterpart. Maranhao, Ceara,
                // Pernambuco and Bahia have their own entries in the NF-e table but use the shared
                // hosts here. A state's grouping must be checked in each table separately.
                case BLL.NFeTags.Estado.Rondônia:
                case BLL.NFeTags.Estado.Acre:
                case BLL.NFeTags.Estado.Roraima:
                case BLL.NFeTags.Estado.Amapá:
                case BLL.NFeTags.Estado.Tocantins:
                case BLL.NFeTags.Estado.Maranhao:
                case BLL.NFeTags.Estado.Piaui:
                case BLL.NFeTags.Estado.Ceara:
                case BLL.NFeTags.Estado.RioGrandeDoNorte:
                case BLL.NFeTags.Estado.Paraiba:
                case BLL.NFeTags.Estado.Pernambuco:
                case BLL.NFeTags.Estado.Alagoas:
                case BLL.NFeTags.Estado.Sergipe:
                case BLL.NFeTags.Estado.Bahia:
                case BLL.NFeTags.Estado.EspiritoSanto:
                case BLL.NFeTags.Estado.RioDeJaneiro:
                case BLL.NFeTags.Estado.SantaCatarina:
                case BLL.NFeTags.Estado.DistritoFederal:
                    // Same environment test as in webServiceNFe: any Ambiente other than
                    // Homologacao selects the production addresses.
                    if (this.ControlerNF.Ambiente == BLL.NFeTags.Ambiente.Homologacao)
                        {
                            this.ws_NfeInutilizacao = "https://nfce-homologacao.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx";
                            this.ws_NfeStatusServico = "https://nfce-homologacao.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx";
                            this.ws_RecepcaoEvento = "https://nfce-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://nfce-homologacao.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx";
                            this.ws_NfeRetAutorizacao = "https://nfce-homologacao.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx";
                            this.ws_NfeConsultaProtocolo = "https://nfce-homologacao.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx";
                        }
                        else
                        {
                            this.ws_NfeInutilizacao = "https://nfce.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx";
                            this.ws_NfeStatusServico = "https://nfce.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx";
                            this.ws_RecepcaoEvento = "https://nfce.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://nfce.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx";
                            this.ws_NfeRetAutorizacao = "https://nfce.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx";
                            this.ws_NfeConsultaProtocolo = "https://nfce.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx";
                        }
                    break;
                    // Amazonas NFC-e services sit on a host and path of their own, apart from its
                    // NF-e services, and the addresses carry no file suffix.
                    case BLL.NFeTags.Estado.Amazonas:
                        if (this.ControlerNF.Ambiente == BLL.NFeTags.Ambiente.Homologacao)
                        {
                            this.ws_NfeInutilizacao = "https://homnfce.sefaz.am.gov.br/nfce-services/services/NfeInutilizacao4";
                            this.ws_NfeStatusServico = "https://homnfce.sefaz.am.gov.br/nfce-services/services/NfeStatusServico4";
                            this.ws_RecepcaoEvento = "https://homnfce.sefaz.am.gov.br/nfce-services/services/RecepcaoEvento4"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://homnfce.sefaz.am.gov.br/nfce-services/services/NfeAutorizacao4";
                            this.ws_NfeRetAutorizacao = "https://homnfce.sefaz.am.gov.br/nfce-services/services/NfeRetAutorizacao4";
                            this.ws_NfeConsultaProtocolo = "https://homnfce.sefaz.am.gov.br/nfce-services/services/NfeConsulta4";
                        }
                        else
                        {
                            this.ws_NfeInutilizacao = "https://nfce.sefaz.am.gov.br/nfce-services/services/NfeInutilizacao4";
                            this.ws_NfeStatusServico = "https://nfce.sefaz.am.gov.br/nfce-services/services/NfeStatusServico4";
                            this.ws_RecepcaoEvento = "https://nfce.sefaz.am.gov.br/nfce-services/services/RecepcaoEvento4"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://nfce.sefaz.am.gov.br/nfce-services/services/NfeAutorizacao4";
                            this.ws_NfeRetAutorizacao = "https://nfce.sefaz.am.gov.br/nfce-services/services/NfeRetAutorizacao4";
                            this.ws_NfeConsultaProtocolo = "https://nfce.sefaz.am.gov.br/nfce-services/services/NfeConsulta4";
                        }
                        break;
                    // These strings are identical to the Goias entries in webServiceNFe, so both
                    // document kinds share hosts for this state. A change of host must be made in
                    // both tables.
                    case BLL.NFeTags.Estado.Goias:
                        if (this.ControlerNF.Ambiente == BLL.NFeTags.Ambiente.Homologacao)
                        {
                            this.ws_NfeInutilizacao = "https://homolog.sefaz.go.gov.br/nfe/services/NFeInutilizacao4?wsdl";
                            this.ws_NfeStatusServico = "https://homolog.sefaz.go.gov.br/nfe/services/NFeStatusServico4?wsdl";
                            this.ws_RecepcaoEvento = "https://homolog.sefaz.go.gov.br/nfe/services/NFeRecepcaoEvento4?wsdl"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://homolog.sefaz.go.gov.br/nfe/services/NFeAutorizacao4?wsdl";
                            this.ws_NfeRetAutorizacao = "https://homolog.sefaz.go.gov.br/nfe/services/NFeRetAutorizacao4?wsdl";
                            this.ws_NfeConsultaProtocolo = "https://homolog.sefaz.go.gov.br/nfe/services/NFeConsultaProtocolo4?wsdl";
                        }
                        else
                        {
                            this.ws_NfeInutilizacao = "https://nfe.sefaz.go.gov.br/nfe/services/NFeInutilizacao4?wsdl";
                            this.ws_NfeStatusServico = "https://nfe.sefaz.go.gov.br/nfe/services/NFeStatusServico4?wsdl";
                            this.ws_RecepcaoEvento = "https://nfe.sefaz.go.gov.br/nfe/services/NFeRecepcaoEvento4?wsdl"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://nfe.sefaz.go.gov.br/nfe/services/NFeAutorizacao4?wsdl";
                            this.ws_NfeRetAutorizacao = "https://nfe.sefaz.go.gov.br/nfe/services/NFeRetAutorizacao4?wsdl";
                            this.ws_NfeConsultaProtocolo = "https://nfe.sefaz.go.gov.br/nfe/services/NFeConsultaProtocolo4?wsdl";
                        }
                        break;
                    case BLL.NFeTags.Estado.MinasGerais:
                        if (this.ControlerNF.Ambiente == BLL.NFeTags.Ambiente.Homologacao)
                        {
                            this.ws_NfeInutilizacao = "https://hnfce.fazenda.mg.gov.br/nfce/services/NFeInutilizacao4";
                            this.ws_NfeStatusServico = "https://hnfce.fazenda.mg.gov.br/nfce/services/NFeStatusServico4";
                            this.ws_RecepcaoEvento = "https://hnfce.fazenda.mg.gov.br/nfce/services/NFeRecepcaoEvento4"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://hnfce.fazenda.mg.gov.br/nfce/services/NFeAutorizacao4";
                            this.ws_NfeRetAutorizacao = "https://hnfce.fazenda.mg.gov.br/nfce/services/NFeRetAutorizacao4";
                            this.ws_NfeConsultaProtocolo = "https://hnfce.fazenda.mg.gov.br/nfce/services/NFeConsultaProtocolo4";
                        }
                        else
                        {
                            this.ws_NfeInutilizacao = "https://nfce.fazenda.mg.gov.br/nfce/services/NFeInutilizacao4";
                            this.ws_NfeStatusServico = "https://nfce.fazenda.mg.gov.br/nfce/services/NFeStatusServico4";
                            this.ws_RecepcaoEvento = "https://nfce.fazenda.mg.gov.br/nfce/services/NFeRecepcaoEvento4"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://nfce.fazenda.mg.gov.br/nfce/services/NFeAutorizacao4";
                            this.ws_NfeRetAutorizacao = "https://nfce.fazenda.mg.gov.br/nfce/services/NFeRetAutorizacao4";
                            this.ws_NfeConsultaProtocolo = "https://nfce.fazenda.mg.gov.br/nfce/services/NFeConsultaProtocolo4";
                        }
                        break;
                    // Parana's NFC-e paths use their own host and path prefix, distinct from the
                    // NF-e entries for the same state.
                    case BLL.NFeTags.Estado.Parana:
                        if (this.ControlerNF.Ambiente == BLL.NFeTags.Ambiente.Homologacao)
                        {
                            this.ws_NfeInutilizacao = "https://homologacao.nfce.sefa.pr.gov.br/nfce/NFeInutilizacao4";
                            this.ws_NfeConsultaProtocolo = "https://homologacao.nfce.sefa.pr.gov.br/nfce/NFeConsultaProtocolo4";
                            this.ws_NfeStatusServico = "https://homologacao.nfce.sefa.pr.gov.br/nfce/NFeStatusServico4";
                            this.ws_RecepcaoEvento = "https://homologacao.nfce.sefa.pr.gov.br/nfce/NFeRecepcaoEvento4"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://homologacao.nfce.sefa.pr.gov.br/nfce/NFeAutorizacao4";
                            this.ws_NfeRetAutorizacao = "https://homologacao.nfce.sefa.pr.gov.br/nfce/NFeRetAutorizacao4";
                        }
                        else
                        {
                            this.ws_NfeInutilizacao = "https://nfce.sefa.pr.gov.br/nfce/NFeInutilizacao4";
                            this.ws_NfeConsultaProtocolo = "https://nfce.sefa.pr.gov.br/nfce/NFeConsultaProtocolo4";
                            this.ws_NfeStatusServico = "https://nfce.sefa.pr.gov.br/nfce/NFeStatusServico4";
                            this.ws_RecepcaoEvento = "https://nfce.sefa.pr.gov.br/nfce/NFeRecepcaoEvento4"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://nfce.sefa.pr.gov.br/nfce/NFeAutorizacao4";
                            this.ws_NfeRetAutorizacao = "https://nfce.sefa.pr.gov.br/nfce/NFeRetAutorizacao4";
                        }
                        break;
                    // Rio Grande do Sul has NFC-e hosts of its own, apart from the shared group at
                    // the top of this switch.
                    case BLL.NFeTags.Estado.RioGrandeDoSul:
                        if (this.ControlerNF.Ambiente == BLL.NFeTags.Ambiente.Homologacao)
                            {
                            this.ws_NfeInutilizacao = "https://nfce-homologacao.sefazrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx";
                            this.ws_NfeConsultaProtocolo = "https://nfce-homologacao.sefazrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx";
                            this.ws_NfeStatusServico = "https://nfce-homologacao.sefazrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx";
                            this.ws_RecepcaoEvento = "https://nfce-homologacao.sefazrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = "https://nfce-homologacao.sefazrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx";
                            this.ws_NfeRetAutorizacao = "https://nfce-homologacao.sefazrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx";
                            }
                            else
                            {
                            this.ws_NfeInutilizacao = "https://nfce.sefazrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx";
                            this.ws_NfeConsultaProtocolo = "https://nfce.sefazrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx";
                            this.ws_NfeStatusServico = "https://nfce.sefazrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx";
                            this.ws_RecepcaoEvento = "https://nfce.sefazrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx"; 
                            this.ws_NfeAutorizacao = "https://nfce.sefazrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx";
                            this.ws_NfeRetAutorizacao = "https://nfce.sefazrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx";
                        }
                        break;
                    // São Paulo NFC-e uses its own host. The paths here are mixed-case while the
                    // NF-e table's are lower-case, and both are posted exactly as written.
                    case BLL.NFeTags.Estado.SaoPaulo:
                        if (this.ControlerNF.Ambiente == BLL.NFeTags.Ambiente.Homologacao)
                        {
                            this.ws_NfeInutilizacao = @"https://homologacao.nfce.fazenda.sp.gov.br/ws/NFeInutilizacao4.asmx";
                            this.ws_NfeConsultaProtocolo = @"https://homologacao.nfce.fazenda.sp.gov.br/ws/NFeConsultaProtocolo4.asmx";
                            this.ws_NfeStatusServico = @"https://homologacao.nfce.fazenda.sp.gov.br/ws/NFeStatusServico4.asmx";
                            this.ws_RecepcaoEvento = @"https://homologacao.nfce.fazenda.sp.gov.br/ws/NFeRecepcaoEvento4.asmx"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = @"https://homologacao.nfce.fazenda.sp.gov.br/ws/NFeAutorizacao4.asmx";
                            this.ws_NfeRetAutorizacao = @"https://homologacao.nfce.fazenda.sp.gov.br/ws/NFeRetAutorizacao4.asmx";
                        }
                        else
                        {
                            this.ws_NfeInutilizacao = @"https://nfce.fazenda.sp.gov.br/ws/NFeInutilizacao4.asmx";
                            this.ws_NfeConsultaProtocolo = @"https://nfce.fazenda.sp.gov.br/ws/NFeConsultaProtocolo4.asmx";
                            this.ws_NfeStatusServico = @"https://nfce.fazenda.sp.gov.br/ws/NFeStatusServico4.asmx";
                            this.ws_RecepcaoEvento = @"https://nfce.fazenda.sp.gov.br/ws/NFeRecepcaoEvento4.asmx"; //consulta destinatario |//cancelamento | //EPEC || //Correção || //MDE || //CCE
                            this.ws_NfeAutorizacao = @"https://nfce.fazenda.sp.gov.br/ws/NFeAutorizacao4.asmx";
                            this.ws_NfeRetAutorizacao = @"https://nfce.fazenda.sp.gov.br/ws/NFeRetAutorizacao4.asmx";
                        }
                        break;
            }
        }
    
        /// <summary>
        /// Posts one SOAP body and parses the reply. Nothing is caught here, so a connection error,
        /// a timeout, a non-success HTTP status or a reply that is not XML reaches the public
        /// method's caller as an exception, and no partial document is returned. Each call builds a
        /// new request object but uses this instance's cookie container.
        /// </summary>
        private XmlDocument RequestWebService(string wsURL, string param, string action)
        {
            // The body is sent as the UTF-8 its content type declares, so accented text reaches
            // the authority as it was signed.
            byte[] data = System.Text.Encoding.UTF8.GetBytes(param);
            // URL_SEFAZ (Weltalor.ini) sends every service to that host, keeping the service's
            // path; unset, the state's own address is used.
            if (!string.IsNullOrEmpty(CustomControls.Configuracao.urlSefaz) && !string.IsNullOrEmpty(wsURL))
                wsURL = CustomControls.Configuracao.urlSefaz.TrimEnd('/') + new Uri(wsURL).PathAndQuery;
            // Example of the override above: URL_SEFAZ is set to a base ending in '/' and wsURL
            // has the path '/ws/NfeStatusServico/NfeStatusServico4.asmx'. TrimEnd drops the base's
            // trailing slash, so the request goes to the base followed by that path with no
            // doubled slash. new Uri throws UriFormatException before any request if wsURL is not
            // absolute. The cast holds because every table entry is an https address.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(wsURL);
            
            // Sharing the container means cookies returned by one reply are sent back on later
            // calls of this instance, such as an authorization followed by its result query.
            request.CookieContainer = cookies;
            // 5 * 1000 = 5000 milliseconds, that is five seconds. The limit covers getting the
            // request stream and waiting for the response. A slower server makes the call fail
            // with a WebException whose Status is Timeout; the call does not return late.
            request.Timeout = 5 * 1000;
            // SOAP 1.2 carries the operation in the action parameter of the content type, not in a
            // separate header. For NFeStatusServico the value ends in
            // action="…/NFeStatusServico4/nfeStatusServicoNF", with the quotes included.
            request.ContentType = "application/soap+xml; charset=utf-8; action=\""+action+"\"";
            request.Method = "POST";
            // The controller's certificate is offered in the TLS handshake as the client
            // certificate, and it needs its private key for that. Because it is read from the
            // controller on every call, replacing it there takes effect on the next request.
            request.ClientCertificates.Add(this.ControlerNF.Certificado);
            // ContentLength is the byte count of the UTF-8 body, not the string length, and it
            // must be set before GetRequestStream. For example, 'ção' is 3 characters but 5 bytes,
            // since 'ç' and 'ã' take two bytes each.
            request.ContentLength = data.Length;
            // Opening the request stream opens the connection, so a TLS or certificate failure
            // surfaces at this call. The stream is closed after the write so the body is complete
            // before GetResponse waits for the reply.
            Stream requestStream = request.GetRequestStream();
            requestStream.Write(data, 0, data.Length);
            requestStream.Close();
            // The response is always decoded as UTF-8, whatever charset the server declares. A
            // SOAP fault returned with an HTTP error status throws WebException from GetResponse
            // instead of reaching the parser.
            // The response is closed once read, so its connection goes back to the pool (two per
            // host) and the next call to the same host does not wait for it.
            string responseRead;
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                responseRead = sr.ReadToEnd();
    
            // LoadXml throws XmlException when the body is not well-formed XML, for example an
            // HTML error page returned with a success status.
            XmlDocument XmlDoc = new XmlDocument();
            XmlDoc.LoadXml(responseRead);
            // The whole SOAP envelope is returned; each public method picks out its own response
            // element through ControlerNF.getXmlFromXml.
            return XmlDoc;
        }

        /// <summary>
        /// Builds the envelope for the distribution service, which nests the payload one level
        /// deeper than getSoap. The order is Envelope, Body, nfeDistDFeInteresse with the service
        /// namespace as its default namespace, nfeDadosMsg, then the caller's document. nfeDadosMsg
        /// has no xmlns of its own, so it inherits that default namespace.
        /// </summary>
        private string getSoapNFeDistDFeInteresse(string nameSpace, XmlDocument objXml)
        {
            string xmlString = string.Empty;
            using (MemoryStream stream = new MemoryStream())
            {
                // With Encoding.UTF8 the writer puts a byte order mark at the start of the stream
                // and encoding="utf-8" in the declaration, which matches the bytes
                // RequestWebService sends.
                using (XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8))
                {
                    // Passing false writes standalone="no" into the declaration.
                    writer.WriteStartDocument(false);
                    writer.WriteStartElement("soap12:Envelope");
                    writer.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                    writer.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
                    writer.WriteAttributeString("xmlns:soap12", "http://www.w3.org/2003/05/soap-envelope");
                    writer.WriteStartElement("soap12:Body");
                    writer.WriteStartElement("nfeDistDFeInteresse");
                    // Written as an ordinary attribute, xmlns becomes the default namespace of
                    // this element and of every unprefixed descendant that declares no namespace
                    // of its own.
                    writer.WriteAttributeString("xmlns", nameSpace);
                    writer.WriteStartElement("nfeDadosMsg");
                    // WriteNode from a navigator over the document copies its whole element tree
                    // into the envelope, including its namespace declarations and any signature
                    // element it holds. Passing true also copies default attributes.
                    writer.WriteNode(objXml.CreateNavigator(), true);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    // Flush pushes the writer's buffered output into the MemoryStream; without it
                    // the read below could miss the end of the envelope.
                    writer.Flush();
                    // The read happens inside the writer's using block because disposing the
                    // writer closes the MemoryStream, which then can no longer be read. The reader
                    // recognises the byte order mark and drops it, so the returned string starts
                    // at '<?xml'.
                    StreamReader str = new StreamReader(stream, Encoding.UTF8, true);
                    // Writing left the position at the end of the stream, and without this rewind
                    // ReadToEnd would return an empty string. The reader has read nothing before
                    // the seek, so its buffer holds no stale data.
                    stream.Seek(0, SeekOrigin.Begin);
                    xmlString = xmlString + str.ReadToEnd();
                }
            }
            // The string keeps the declaration with encoding="utf-8", and RequestWebService
            // encodes the body as UTF-8 to match.
            return xmlString;
        }

        /// <summary>
        /// Builds the envelope for every service except distribution: Envelope, Body, nfeDadosMsg
        /// with the service namespace as its default namespace, then the caller's document copied
        /// whole. The UTF-8, flush, rewind and read-inside-using steps are the same as in
        /// getSoapNFeDistDFeInteresse.
        /// </summary>
        private string getSoap(string nameSpace, XmlDocument objXml)
        {
            string xmlString = string.Empty;
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8))
                {
                    writer.WriteStartDocument(false);
                    writer.WriteStartElement("soap12:Envelope");
                    writer.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                    writer.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
                    writer.WriteAttributeString("xmlns:soap12", "http://www.w3.org/2003/05/soap-envelope");
                    writer.WriteStartElement("soap12:Body");
                    writer.WriteStartElement("nfeDadosMsg");
                    writer.WriteAttributeString("xmlns", nameSpace);
                    writer.WriteNode(objXml.CreateNavigator(), true);
                    // Three closes for the three elements opened above: nfeDadosMsg, Body,
                    // Envelope.
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndDocument();

                    writer.Flush();
                    // This StreamReader overload also detects byte order marks by default, so the
                    // mark written by the UTF-8 writer is dropped here as well.
                    StreamReader str = new StreamReader(stream, Encoding.UTF8);
                    stream.Seek(0, SeekOrigin.Begin);
                    xmlString = xmlString + str.ReadToEnd();
                }
            }
            return xmlString;
        }
    
        /// <summary>
        /// Status query: wraps the caller's request, posts it to the status address and hands the
        /// reply over with the retConsStatServ tag. nameSpace becomes the default namespace of
        /// nfeDadosMsg, and action is nameSpace plus the operation name, so the two must change
        /// together if the service version changes.
        /// </summary>
        public XmlDocument NFeStatusServico(XmlDocument objXmlStatus)
        {
            string nameSpace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeStatusServico4";
            string action = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeStatusServico4/nfeStatusServicoNF";

            string xmlString = getSoap(nameSpace, objXmlStatus);
            XmlDocument XmlDoc = RequestWebService(ws_NfeStatusServico, xmlString, action);

            // getXmlFromXml receives the full envelope and the tag name of the expected response
            // element; its result goes straight back to the caller.
            return CTRL.ControlerNF.getXmlFromXml(XmlDoc, "retConsStatServ");
        }
        
        /// <summary>
        /// Batch authorization: the caller's batch is wrapped like the other services and, for
        /// NFC-e only, rewritten as text before posting. The reply is handed over with the
        /// retEnviNFe tag.
        /// </summary>
        public XmlDocument NFeAutorizacao(XmlDocument objXmlLote)
        {
            string nameSpace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4";
            string action = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4/nfeAutorizacaoLote";

            string xmlString = getSoap(nameSpace, objXmlLote);
            // isNFCe is read again here rather than kept from the constructor. The rewrite
            // therefore follows the controller's current value, while the address was fixed at
            // construction.
            if (ControlerNF.isNFCe())
            {
                // For consumer receipts the QR code text is unescaped and wrapped in CDATA after
                // serialization, because the writer escapes '&' in the URL as "&amp;". Only the QR
                // code's "&amp;" is unescaped; an '&' elsewhere (a name, a product) stays escaped.
                xmlString = System.Text.RegularExpressions.Regex.Replace(xmlString, "<qrCode>(.*?)</qrCode>", m => "<qrCode><![CDATA[" + m.Groups[1].Value.Replace("&amp;", "&") + "]]></qrCode>", System.Text.RegularExpressions.RegexOptions.Singleline);
            }
            // Example of the rewrite above: '<qrCode>x?a=1&amp;b=2</qrCode>' becomes
            // '<qrCode><![CDATA[x?a=1&b=2]]></qrCode>'. The lazy (.*?) ends each match at the
            // first closing tag, so two qrCode elements are rewritten separately, and Singleline
            // lets a match span line breaks. The rewritten text is posted as it is, without being
            // parsed again.
            XmlDocument XmlDoc = RequestWebService(ws_NfeAutorizacao, xmlString, action);

            return CTRL.ControlerNF.getXmlFromXml(XmlDoc, "retEnviNFe");
        }

        /// <summary>
        /// Authorization result query: posts the caller's query to the result address and hands the
        /// reply over with the retConsReciNFe tag.
        /// </summary>
        public XmlDocument NFeRetAutorizacao(XmlDocument objXmlConsultaProcessamentoLote)
        {
            string nameSpace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeRetAutorizacao4";
            string action = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeRetAutorizacao4/nfeRetAutorizacaoLote";

            string xmlString = getSoap(nameSpace, objXmlConsultaProcessamentoLote);
            XmlDocument XmlDoc = RequestWebService(ws_NfeRetAutorizacao, xmlString, action);

            return CTRL.ControlerNF.getXmlFromXml(XmlDoc, "retConsReciNFe");
        }

        /// <summary>
        /// Event reception with a choice of address. Estado.AmbienteNacional sends the event to the
        /// national constant; any other value uses ws_RecepcaoEvento, fixed at construction,
        /// whatever state it names. Example: on an instance built for Bahia, a call with
        /// Estado.SaoPaulo still posts to the Bahia event address.
        /// </summary>
        public XmlDocument NFeRecepcaoEvento(XmlDocument objXmlEvento, BLL.NFeTags.Estado estado)
        {
            string nameSpace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeRecepcaoEvento4";
            string action = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeRecepcaoEvento4/nfeRecepcaoEvento";

            string xmlString = getSoap(nameSpace, objXmlEvento);
            // The conditional only picks the address; the envelope, action and reply handling are
            // the same for both targets.
            XmlDocument XmlDoc = RequestWebService(estado == BLL.NFeTags.Estado.AmbienteNacional ? ws_an_pro_RecepcaoEvento : ws_RecepcaoEvento, xmlString, action);

            return CTRL.ControlerNF.getXmlFromXml(XmlDoc, "retEnvEvento");
        }

        /// <summary>
        /// Always posts to the national event address. Its action ends in nfeRecepcaoEventoNF where
        /// NFeRecepcaoEvento uses nfeRecepcaoEvento; the namespace and the reply tag are the same
        /// in both.
        /// </summary>
        public XmlDocument NFeRecepcaoEventoAN(XmlDocument objXmlEvento)
        {
            string nameSpace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeRecepcaoEvento4";
            string action = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeRecepcaoEvento4/nfeRecepcaoEventoNF";

            string xmlString = getSoap(nameSpace, objXmlEvento);

            XmlDocument XmlDoc = RequestWebService(ws_an_pro_RecepcaoEvento, xmlString, action);

            return CTRL.ControlerNF.getXmlFromXml(XmlDoc, "retEnvEvento");
        }

        /// <summary>
        /// Inutilização request: posts the caller's document to the inutilização address and hands
        /// the reply over with the retInutNFe tag.
        /// </summary>
        public XmlDocument NFeInutilizacao(XmlDocument objXml)
        {
            string nameSpace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeInutilizacao4";
            string action = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeInutilizacao4/nfeInutilizacaoNF";
            string xmlString = getSoap(nameSpace, objXml);
            XmlDocument XmlDoc = RequestWebService(ws_NfeInutilizacao, xmlString, action);

            return CTRL.ControlerNF.getXmlFromXml(XmlDoc, "retInutNFe");
        }

        /// <summary>
        /// Register query: the address always comes from ws_NfeConsultaCadastro, fixed at
        /// construction. Only webServiceNFe writes that field, and the Maranhao branches write it
        /// as an empty string.
        /// </summary>
        public XmlDocument CadConsultaCadastro(XmlDocument objXml, BLL.NFeTags.Estado estado)
        {
            string nameSpace = "http://www.portalfiscal.inf.br/nfe/wsdl/CadConsultaCadastro4";
            string action = "http://www.portalfiscal.inf.br/nfe/wsdl/CadConsultaCadastro4/consultaCadastro";
            string xmlString = getSoap(nameSpace, objXml);
            XmlDocument XmlDoc = RequestWebService(ws_NfeConsultaCadastro, xmlString, action);

            return CTRL.ControlerNF.getXmlFromXml(XmlDoc, "retConsCad");
        }

        /// <summary>
        /// Distribution query: uses the deeper envelope from getSoapNFeDistDFeInteresse and the
        /// distribution address. webServiceNFe chooses that address from Ambiente alone, and
        /// webServiceNFCe does not write it. The reply is handed over with the retDistDFeInt tag.
        /// </summary>
        public XmlDocument NFeDistribuicaoDFe(XmlDocument objXml)
        {
            string nameSpace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeDistribuicaoDFe";
            string action = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeDistribuicaoDFe/nfeDistDFeInteresse";
            string xmlString = getSoapNFeDistDFeInteresse(nameSpace, objXml);
            XmlDocument XmlDoc = RequestWebService(ws_NFeDistribuicaoDFe, xmlString, action);

            return CTRL.ControlerNF.getXmlFromXml(XmlDoc, "retDistDFeInt");
        }

        /// <summary>
        /// Protocol query: posts to the protocol address and hands the reply over with the
        /// retConsSitNFe tag. The operation name in action is nfeConsultaNF, which differs from the
        /// service name in the namespace, so the two strings are edited independently.
        /// </summary>
        public XmlDocument NFeConsultaProtocolo(XmlDocument objXml)
        {
            string nameSpace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeConsultaProtocolo4";
            string action = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeConsultaProtocolo4/nfeConsultaNF";
            string xmlString = getSoap(nameSpace, objXml);
            XmlDocument XmlDoc = RequestWebService(ws_NfeConsultaProtocolo, xmlString, action);

            return CTRL.ControlerNF.getXmlFromXml(XmlDoc, "retConsSitNFe");
        }
    }
}
