/*
 * Builds the XML documents for Brazilian electronic invoices (NF-e and the consumer NFC-e) and for
 * the web-service requests around them: status, protocol and registry queries, number voiding,
 * events, batches, and the final processed envelopes. Each public Gera/Consulta method writes into
 * a fresh MemoryStream with an XmlWriter, closes the writer, and converts the stream with the
 * inherited streamToDocument. GeraNFe drives a fixed sequence of protected write* methods that
 * share one writer, so the order of calls is the order of elements in the output. The nfce field,
 * set once in the constructor, switches several groups on or off. Signed documents come back
 * through GeraLote, GeraLoteEvento and the GeraProc* methods, which copy them whole into a new
 * root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using BLL;
using CustomControls;
using System.Linq;

namespace CTRL
{
    /// <summary>
    /// Controle - Montagem dos XMLs referente a NFe
    /// </summary>
    public class NFeXML : NFXml
    {
        /// <summary>
        /// Namespace do body da NFe.
        /// </summary>
        public const String nameSpaceInfNFe = "http://www.portalfiscal.inf.br/nfe";
        /// <summary>
        /// Indica se o XML é de uma nota de consumidor.
        /// </summary>
        protected Boolean nfce;
        /// <summary>
        /// One ANP helper per instance, taken from the static GetControlerANP accessor;
        /// writeProduto uses it only to look up the fuel description written to descANP.
        /// </summary>
        protected ControlerANP controlerANP = ControlerANP.GetControlerANP();

        /// <summary>
        /// The flag passed here is fixed for the object's lifetime; it decides whether dhSaiEnt,
        /// the IE and ISUF of the destination, the cobr group and contingency fields are written,
        /// and which state goes into UFCons.
        /// </summary>
        public NFeXML( Boolean nfce )
        {
            this.nfce = nfce;
        }

        /// <summary>
        /// Funcão que recebe o objeto nfe e monta o body do XML de uma Nota até o ICMSTot.
        /// </summary>
        /// <param name="objNFe">Objeto nfe do tipo BLL.</param>
        /// <returns>Retorna o Body da NFe montado</returns>
        public XmlDocument GeraNFe( BLL.nfe objNFe )
        {
            // Each call gets its own stream, so one NFeXML object can build several documents in a
            // row without leftover content.
            using ( MemoryStream ms = new MemoryStream() )
            {
                // No XmlWriterSettings are passed, so the writer uses the library defaults for
                // encoding and indentation.
                XmlWriter writer = XmlWriter.Create( ms );
                // Passing true makes the XML declaration carry standalone="yes".
                writer.WriteStartDocument( true );

                // Root
                writer.WriteStartElement( "NFe", NFeXML.nameSpaceInfNFe );

                // infNFe
                writer.WriteStartElement( "infNFe" );

                // Id
                writer.WriteAttributeString( "Id", objNFe.ObjIdent.Id );
                // The versao attribute on infNFe reuses VerProc from the identification object,
                // the same value later written as verProc inside ide.
                writer.WriteAttributeString( "versao", objNFe.ObjIdent.VerProc );

                // The calls below must stay in this order: each write* method appends its group at
                // the writer's current position, so moving a call moves that group in the output.
                writeIdentificacao( objNFe, writer );

                // The emitter's country is always written as code 1058 with name Brasil, and
                // spaces are stripped from its phone before writeEmitente gets it; a null Tel_cli
                // would throw here.
                writeEmitente( objNFe.ObjForn.Cpf_cli, objNFe.ObjForn.Razao_social_cli, objNFe.ObjForn.Nome_cli, objNFe.ObjForn.Rg_cli, objNFe.ObjForn.Im_cli, objNFe.ObjForn.Cnae_cli, objNFe.ObjForn.Regime_tributario_cli, objNFe.ObjForn.Endereco_cli, objNFe.ObjForn.Num_end_cli, objNFe.ObjForn.Comp_cli, objNFe.ObjForn.Bairro_cli, objNFe.ObjForn.Cod_municipio_cli, objNFe.ObjForn.Cidade_cli, objNFe.ObjForn.Estado_cli, objNFe.ObjForn.Cep_cli, "1058", "Brasil", objNFe.ObjForn.Tel_cli.Replace( " ", "" ), writer );

                // writeDestinatario may return without writing anything, for example for an NFC-e
                // whose destination has no CPF/CNPJ.
                writeDestinatario( objNFe, objNFe.ObjDest, objNFe.Identificador_ie_dest_nfe, writer );

                // autXML is written only when a contact document is configured; otherwise this
                // call adds nothing.
                writeAutXML( writer );

                // Items are passed by zero-based index; writeItem adds 1 so the nItem attribute
                // starts at 1.
                for (int nItem = 0; nItem < objNFe.ObjItems.Count; nItem++)
                    writeItem(objNFe, nItem, writer);

                // Totals come after every det group, and the total methods read the same item list
                // again to sum values.
                writeTotal( objNFe, writer );

                writeTransportadora( objNFe.ObjTransp, writer );

                // Billing (cobr) is written only for NF-e, and only when a destination with a
                // non-null title list exists; writeCobranca itself also skips an empty list.
                if ((!this.nfce) && (objNFe.ObjDest != null) && (objNFe.ObjDest.ObjTitulos != null))
                    writeCobranca( objNFe.ObjDest.ObjTitulos, writer );

                // pag is always written, even when getPagamentos returns nothing, because
                // writePagamentos opens the element unconditionally.
                writePagamentos( objNFe, writer );

                writeInformacaoIntermediador( objNFe, writer );

                writeInformacaoAdicional( objNFe, writer );

                writeExporta( objNFe, writer );

                writeResponsavelTecnico( objNFe, writer );

                // These two closes must match the two elements opened above; any write* method
                // that leaves an element open would shift them.
                writer.WriteEndElement(); //infNFe
                writer.WriteEndElement(); //root

                writer.WriteEndDocument();

                // Closing the writer flushes its buffer into ms; without it streamToDocument could
                // read a partial document.
                writer.Close();

                // The stream is read while still inside the using block, before it is disposed.
                return streamToDocument( ms );
            }
        }

        /// <summary>
        /// Método que completa a o XML da NFe de consumidor para adicionar as informações do QRCode e do endereço da URL da consulta de NFCe.
        /// </summary>
        /// <param name="objXml">XML que está se construindo a NFe.</param>
        /// <param name="qrCode">QRCode que será adicionado no XML.</param>
        /// <param name="urlChave">URL do endereço de consulta da NFCe.</param>
        public void NFCe(XmlDocument objXml, String qrCode, String urlChave)
        {
            // All three new elements use the NF-e namespace so they match the root element written
            // by GeraNFe.
            XmlElement objNFCe = objXml.CreateElement("infNFeSupl", NFeXML.nameSpaceInfNFe);
            XmlElement objQRCode = objXml.CreateElement("qrCode", NFeXML.nameSpaceInfNFe);
            // The QR code text goes into a CDATA section, so characters such as & in its query
            // string are kept as written instead of escaped.
            objQRCode.AppendChild(objXml.CreateCDataSection(qrCode));
            objNFCe.AppendChild(objQRCode);
            XmlElement objUrlChave = objXml.CreateElement("urlChave", NFeXML.nameSpaceInfNFe);
            objUrlChave.InnerText = urlChave;
            objNFCe.AppendChild(objUrlChave);
            // Only the first infNFe found is used; calling this on a document without infNFe makes
            // Item(0) null and the next line throws.
            XmlNode objInfNFe = objXml.GetElementsByTagName("infNFe").Item(0);
            // infNFeSupl becomes the next sibling of infNFe inside the NFe root, so this must run
            // after GeraNFe has produced the document.
            objInfNFe.ParentNode.InsertAfter(objNFCe, objInfNFe);
        }

        /// <summary>
        /// Método que gera o grupo <ide> no XML da NFe.
        /// </summary>
        /// <param name="objNFe">Objeto da NFe que utiliza para gerar esse grupo</param>
        /// <param name="objXmlWriter">Objeto que esta gerando o XML</param>
        protected void writeIdentificacao(BLL.nfe objNFe, XmlWriter objXmlWriter)
        {
            // ide
            objXmlWriter.WriteStartElement( "ide" );
            // The ide fields are copied as strings from ObjIdent without conversion; only natOp
            // and the dates pass through a formatter.
            objXmlWriter.WriteElementString( "cUF",     objNFe.ObjIdent.CUF );
            objXmlWriter.WriteElementString( "cNF",     objNFe.ObjIdent.CNF );            
            // natOp goes through formataString with a limit of 60, as most free-text fields in
            // this class do.
            objXmlWriter.WriteElementString( "natOp",   formataString( objNFe.ObjIdent.NatOp, 60 ) );
            objXmlWriter.WriteElementString( "mod",     objNFe.ObjIdent.Mod );
            objXmlWriter.WriteElementString( "serie",   objNFe.ObjIdent.Serie );
            objXmlWriter.WriteElementString( "nNF",     objNFe.ObjIdent.NNF );
            // Data formatada no formato UTC = AAAA-MM-DDTHH:MM:SSTZD
            // Data sem os milisegundos pois estava dando erro na rejeicao 200 na sefaz
            objXmlWriter.WriteElementString( "dhEmi",   formataDataFuso( objNFe.ObjIdent.DhEmi ) );
            
            // The exit/entry date is left out of consumer notes; NF-e always gets it.
            if (!this.nfce)
                objXmlWriter.WriteElementString( "dhSaiEnt", formataDataFuso( objNFe.ObjIdent.DhSaiEnt ) );
            
            objXmlWriter.WriteElementString( "tpNF",    objNFe.ObjIdent.TpNF );
            objXmlWriter.WriteElementString( "idDest",    objNFe.ObjIdent.IdDest );
            // cMunFG is taken from the emitter's municipality code, not from the identification
            // object.
            objXmlWriter.WriteElementString( "cMunFG",  objNFe.ObjForn.Cod_municipio_cli);
            objXmlWriter.WriteElementString( "tpImp",   objNFe.ObjIdent.TpImp );
            objXmlWriter.WriteElementString( "tpEmis",  objNFe.ObjIdent.TpEmis );
            objXmlWriter.WriteElementString( "cDV",     objNFe.ObjIdent.CDV );
            objXmlWriter.WriteElementString( "tpAmb",   objNFe.ObjIdent.TpAmb );
            objXmlWriter.WriteElementString( "finNFe",  objNFe.ObjIdent.FinNFe );
            objXmlWriter.WriteElementString( "indFinal", objNFe.ObjIdent.IndFinal );
            objXmlWriter.WriteElementString("indPres", objNFe.ObjIdent.IndPres);      
            // indIntermed is derived from the same ObjIntermediador check as
            // writeInformacaoIntermediador, so "1" here always comes with an infIntermed group
            // later.
            objXmlWriter.WriteElementString("indIntermed", objNFe.ObjIntermediador == null ? "0" : "1");
            // procEmi is fixed at "0" for every note.
            objXmlWriter.WriteElementString( "procEmi", "0" );
            objXmlWriter.WriteElementString( "verProc", objNFe.ObjIdent.VerProc );

            // Contingency time and a fixed justification are added only for consumer notes built
            // while Online is false.
            if(this.nfce && !objNFe.Online)
            {
                objXmlWriter.WriteElementString("dhCont", formataDataFuso(objNFe.DhCont));
                objXmlWriter.WriteElementString("xJust", "INSTABILIDADE NA INTERNET");
            }

            // RefNFe is read as a pipe-separated list whose first segment is skipped; for "|K1|K2"
            // the split gives ["", "K1", "K2"] and two NFref groups are written, one per key.
            if( util.containsData( objNFe.ObjIdent.RefNFe ) )
            {
                String[] infRefNFe = objNFe.ObjIdent.RefNFe.Split('|');
                // Starting at 1 means a value with no leading pipe loses its first key; a value
                // with a single segment writes no NFref.
                for (int i = 1; i < infRefNFe.Length; i++ )
                {
                    objXmlWriter.WriteStartElement( "NFref" );
                        objXmlWriter.WriteElementString( "refNFe", infRefNFe[i] );
                    objXmlWriter.WriteEndElement();
                }
            }

            objXmlWriter.WriteEndElement();
            //ide
        }

        /// <summary>
        /// Método que gera grupo <emit> do XML que será gerado.
        /// </summary>
        /// <param name="CNPJ">Int que representa o CNPJ do emitente.</param>
        /// <param name="xNome">String que representa o Nome do emitente.</param>
        /// <param name="xFrant">String que representa o Nome de fantasia do emitente.</param>
        /// <param name="IE">String que representa a Insdição Estadual do emitente.</param>
        /// <param name="IM">String que representa a Insdição Estadual do emitente.</param>
        /// <param name="CNAE">String que representa o CNAE do emitente.</param>
        /// <param name="CRT">String que representa o Código Regimefiscal Tributário do emitente.</param>
        /// <param name="xLgr">String que representa o Logadouro do emitente.</param>
        /// <param name="nro">String que representa o Número do emitente.</param>
        /// <param name="xCpl">String que representa o complemento do emitente.</param>
        /// <param name="xBairro">String que representa o Bairro do emitente</param>
        /// <param name="cMun">Inte que representa o código do município.</param>
        /// <param name="xMun">String que representa o município do emitente.</param>
        /// <param name="UF">String que representa UF do estado do emitente.</param>
        /// <param name="CEP">String que representa o CEP.</param>
        /// <param name="cPais">String que representa o código do pais.</param>
        /// <param name="xPais">String que representa o nome do pais.</param>
        /// <param name="fone">String que representa o telefone de contato.</param>
        /// <param name="objXmlWriter">Objeto que está me criando o documento</param>
        protected void writeEmitente( String CNPJ, String xNome, String xFrant, String IE, String IM, String CNAE, String CRT, String xLgr, String nro, String xCpl, String xBairro, String cMun, String xMun, String UF, String CEP, String cPais, String xPais, String fone, XmlWriter objXmlWriter )
        {
            // emit
            objXmlWriter.WriteStartElement( "emit" );
                // The emitter key is always written under CNPJ, unlike the destination and
                // carrier, which pick the tag with tagCNPJ_CPF.
                objXmlWriter.WriteElementString( "CNPJ", CNPJ );
                objXmlWriter.WriteElementString("xNome", formataString(xNome, 60));
                // xFant passes through WriteElementStringNotEmpty, unlike xNome, which is written
                // unconditionally.
                this.WriteElementStringNotEmpty( objXmlWriter, "xFant", formataString( xFrant, 60) );

                // enderEmit
                writeEndereco(true, xLgr, nro, xCpl, xBairro, cMun, xMun, UF, CEP, cPais, xPais, fone, objXmlWriter);

                // IE and CRT come after enderEmit; the Im and Cnae parameters are received but not
                // written by this method.
                objXmlWriter.WriteElementString( "IE", IE );
                objXmlWriter.WriteElementString( "CRT", CRT );
            objXmlWriter.WriteEndElement();
            //emit
        }

        /// <summary>
        /// Método que gera grupo <dest> do XML que será gerado.
        /// </summary>
        /// <param name="objNFe">Objeto da NFe</param>
        /// <param name="objDest">Objeto que representa o destinatário da NFe.</param>
        /// <param name="objXmlWriter">Objeto que está me criando o documento</param>
        /// <param name="indIEDest">Indicador da IE do destinatário.</param>
        protected void writeDestinatario(BLL.nfe objNFe, BLL.cliente objDest, String indIEDest, XmlWriter objXmlWriter)
        {
            // No dest group is written when there is no destination, or when a consumer note's
            // destination has an empty CPF/CNPJ.
            if (objDest == null || (nfce && String.IsNullOrEmpty(objDest.Cpf_cli)))
                return;

            // dest
            objXmlWriter.WriteStartElement( "dest" );
            // quando for nota de exportação deve ser utilizado idEstrangeiro
            if(objNFe.operacaoExterior())
            {
                objXmlWriter.WriteElementString ("idEstrangeiro", String.Empty); //Não preencher, irá dar rejeição 669 caso for preenchido
            }
            else
                objXmlWriter.WriteElementString(tagCNPJ_CPF(objDest), objDest.Cpf_cli);
            
            // The name comes from getNFeNome rather than a raw field and is written only through
            // WriteElementStringNotEmpty.
            this.WriteElementStringNotEmpty( objXmlWriter, "xNome", formataString( objDest.getNFeNome(), 60) );
            //enderDest
            if (objDest.PreencheEnderecoNFe) //para as notas de exportação não preenche o endereço e pesquisas junto ao banco de dados mostram que o prórpio siscomex ignora essa informação
                writeEndereco(false, (objDest.Endereco_cli), (objDest.Num_end_cli), (objDest.Comp_cli), (objDest.Bairro_cli), (objDest.Cod_municipio_cli), (objDest.Cidade_cli), (objDest.Estado_cli), (objDest.Cep_cli), null, null, objDest.Tel_cli, objXmlWriter);

            // indIEDest is always written, and its value also controls whether the IE element
            // follows.
            objXmlWriter.WriteElementString("indIEDest", indIEDest);

            if (!nfce)
            {
                // IE is written only for NF-e with indicator "1", and it is taken from Rg_cli.
                if (indIEDest == "1")
                    objXmlWriter.WriteElementString("IE", objDest.Rg_cli);

                if (!String.IsNullOrEmpty(objDest.Suframa))
                    objXmlWriter.WriteElementString("ISUF", objDest.Suframa);
            }

            // The outer check skips null or empty e-mail before formataString is called with a
            // limit of 60.
            if (!String.IsNullOrEmpty(objDest.Email_cli))
                this.WriteElementStringNotEmpty( objXmlWriter, "email", formataString( objDest.Email_cli, 60 ) );

            objXmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Método que gera grupo <enderEmit> ou <enderDest> do XML que será gerado.
        /// </summary>
        /// <param name="emitende">Booleano que representa se o endereço é referente ao emitente ou ao destinatário.</param>
        /// <param name="xLgr">String que representa o Logadouro.</param>
        /// <param name="nro">String que representa o Número.</param>
        /// <param name="xCpl">String que representa o complemento.</param>
        /// <param name="xBairro">String que representa o Bairro</param>
        /// <param name="cMun">Inte que representa o código do município.</param>
        /// <param name="xMun">String que representa o município.</param>
        /// <param name="UF">String que representa UF do estado.</param>
        /// <param name="CEP">String que representa o CEP.</param>
        /// <param name="cPais">String que representa o código do pais.</param>
        /// <param name="xPais">String que representa o nome do pais.</param>
        /// <param name="fone">String que representa o telefone de contato.</param>
        /// <param name="objXmlWriter">Objeto que está me criando o documento</param>
        protected void writeEndereco(Boolean emitende, String xLgr, String nro, String xCpl, String xBairro, String cMun, String xMun, String UF, String CEP, String cPais, String xPais, String fone, XmlWriter objXmlWriter)
        {
            // The flag picks only the element name; the field list written afterward is the same
            // for emitter and destination.
            if (emitende)
            {
                objXmlWriter.WriteStartElement("enderEmit");
            }
            else
            {
                objXmlWriter.WriteStartElement("enderDest");

                // A destination with UF "EX" is foreign: its cMun field is expected to hold the
                // country code, which is turned into cPais and xPais, and the municipality is
                // replaced by fixed foreign values.
                if (UF == "EX")
                {
                    try
                    {
                        int ccPais;
                        // If cMun is not numeric, TryParse leaves ccPais at 0 and that 0 is cast
                        // to the Pais enum; the cast itself does not throw for undefined values.
                        Int32.TryParse(cMun, out ccPais);

                        // The enum value supplies both the code string (through getValueToString)
                        // and the name (through ToString) of the country.
                        BLL.NFeTags.Pais objPais = (BLL.NFeTags.Pais)ccPais;
                        cPais = BLL.NFeTags.getValueToString(objPais);
                        xPais = objPais.ToString();
                        // After this, cMun and xMun no longer hold the country data; the fixed
                        // 9999999 and EXTERIOR values are what get written below.
                        cMun = "9999999";
                        xMun = "EXTERIOR";
                    }
                    catch (Exception e)
                    {
                        // Any failure while resolving the country is rethrown with a message
                        // telling the user to put the destination country's code in the
                        // municipality field, keeping the original exception as inner.
                        throw new Exception("Erro no preenchimento do endereço extrangeiro. Verifique se o campo código de município está com o código do país de destino.", e);
                    }
                }
            }

            objXmlWriter.WriteElementString("xLgr", formataString(xLgr, 60));
            objXmlWriter.WriteElementString("nro", formataString(nro, 60));
            this.WriteElementStringNotEmpty( objXmlWriter, "xCpl", formataString( xCpl, 60 ) );
            objXmlWriter.WriteElementString("xBairro", formataString(xBairro, 60));
            // Length limits follow each field: 7 for the municipality code, 2 for UF, 8 for CEP, 4
            // for the country code.
            objXmlWriter.WriteElementString("cMun", formataString(cMun, 7));
            objXmlWriter.WriteElementString("xMun", formataString(xMun, 60));
            objXmlWriter.WriteElementString("UF", formataString(UF, 2));
            this.WriteElementStringNotEmpty( objXmlWriter, "CEP", formataString( CEP, 8 ) );

            // Country fields are written only when set; for the emitter GeraNFe always passes 1058
            // and Brasil, and for a domestic destination both stay null.
            if(!String.IsNullOrEmpty(cPais))
                this.WriteElementStringNotEmpty( objXmlWriter, "cPais", formataString( cPais, 4 ));

            if( !String.IsNullOrEmpty(xPais) )
                this.WriteElementStringNotEmpty( objXmlWriter, "xPais", formataString( xPais, 60 ) );
            
            // Spaces are removed before the length limit of 14 is applied; fone must not be null,
            // because Replace is called on it directly.
            this.WriteElementStringNotEmpty( objXmlWriter, "fone", formataString( fone.Replace( " ", "" ), 14 ) );
            objXmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes an autXML group naming the configured accountant; nothing is written when the
        /// configured document is null or empty.
        /// </summary>
        protected void writeAutXML(XmlWriter objXmlWriter)
        {
            if (String.IsNullOrEmpty(Configuracao.nfeCNPJContador))
                return;

            // Validar.CNPJ decides the tag: a value it accepts as CNPJ is written as CNPJ,
            // anything else as CPF.
            Boolean IsCNPJ = Validar.CNPJ(Configuracao.nfeCNPJContador);
            String tag = IsCNPJ ? "CNPJ" : "CPF";

            objXmlWriter.WriteStartElement("autXML");
            objXmlWriter.WriteElementString(tag, Configuracao.nfeCNPJContador);
            objXmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Método que gera o grupo <det> do XML de um produto específico.
        /// </summary>
        /// <param name="objNFe">Objeto NFe que será montado o XML de um item </param>
        /// <param name="nItem">Inteiro representando o número do item que está sendo montado o XML.</param>
        /// <param name="objXmlWriter">Objeto que está me criando o documento</param>
        protected void writeItem(BLL.nfe objNFe, int nItem, XmlWriter objXmlWriter)
        {
            objXmlWriter.WriteStartElement( "det" );
                // The attribute is 1-based: index 0 becomes nItem="1", index 4 becomes "5".
                objXmlWriter.WriteAttributeString( "nItem", (nItem + 1).ToString() );
                itemNFe objItem = objNFe.getItem(nItem);
                // prod must come before imposto inside det, so the order of these two calls
                // matters.
                writeProduto(objItem, objNFe, objXmlWriter);
                writeProdutoImposto(objXmlWriter, objNFe, objItem);
                // vItem, the item total including IBS/CBS, is written only when the configuration
                // enables showing those taxes.
                if (Configuracao.destacaIBSCBS())
                    objXmlWriter.WriteElementString("vItem", formataDecimal(objItem.getTotal_IBS_CBS()));
            objXmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Método que gera o grupo <prod> do XML de um produto específico.
        /// </summary>
        /// <param name="objItem">Itam da NFe que será montado o XML de um item </param>
        /// <param name="objXmlWriter">Objeto que está me criando o documento</param>
        protected void writeProduto(itemNFe objItem, BLL.nfe objNFe, XmlWriter objXmlWriter)
        {
            // prod
            objXmlWriter.WriteStartElement( "prod" );

            objXmlWriter.WriteElementString( "cProd",    objItem.CodigoProd );
            // The same EAN is written for both the commercial and the tax unit (cEAN and
            // cEANTrib).
            objXmlWriter.WriteElementString( "cEAN",     objItem.getEAN() );
            objXmlWriter.WriteElementString( "xProd",    formataString( objItem.Desc_prod, 120 ) );
            objXmlWriter.WriteElementString( "NCM", objItem.ObjFisco.ObjNCM.Codigo);

            // CEST is written only when it has non-blank text, left-padded with zeros to seven
            // digits, so "123" becomes "0000123"; a null Cest would throw on Trim.
            if (objItem.ObjFisco.ObjICMS.Cest.Trim() != String.Empty)
                objXmlWriter.WriteElementString ("CEST", objItem.ObjFisco.ObjICMS.Cest.PadLeft (7, '0'));

            if(objItem.ObjFisco.Ind_escala.Trim() != String.Empty)
            {
                // Only the first character of Ind_escala is used; the manufacturer CNPJ is added
                // only when it is "N".
                String indEscala = objItem.ObjFisco.Ind_escala.Substring(0, 1);
                objXmlWriter.WriteElementString ("indEscala", indEscala);
                if (indEscala == "N")
                    objXmlWriter.WriteElementString ("CNPJFab", objItem.ObjFisco.Cnpj_fab);
            }

            // Unlike CEST, this check compares to String.Empty without trimming, so a
            // blank-but-not-empty code is still written.
            if (objItem.ObjFisco.Codigo_beneficio != String.Empty)
                objXmlWriter.WriteElementString ("cBenef", objItem.ObjFisco.Codigo_beneficio);

            objXmlWriter.WriteElementString( "CFOP", objItem.getCFOP() );
            objXmlWriter.WriteElementString( "uCom",     objItem.Unidade_it );
            // Quantity and unit value are written twice, for commercial and tax units, with the
            // same values and unit.
            objXmlWriter.WriteElementString( "qCom",     formataDecimal( objItem.Qtd_it ) );
            objXmlWriter.WriteElementString( "vUnCom",   formataDecimal( objItem.getValorUnitario() ) );
            objXmlWriter.WriteElementString( "vProd",    formataDecimal( objItem.getValorTotalBruto() ) );
            objXmlWriter.WriteElementString( "cEANTrib", objItem.getEAN() );
            objXmlWriter.WriteElementString( "uTrib",    objItem.Unidade_it );
            objXmlWriter.WriteElementString( "qTrib",    formataDecimal( objItem.Qtd_it ) );
            objXmlWriter.WriteElementString( "vUnTrib",  formataDecimal( objItem.getValorUnitario() ) );

            //preenchimento do frete, seguro despesas acessorias e desconto referente a item
            WriteElementStringNotZero (objXmlWriter, "vFrete", formataDecimal (objItem.VFrete));
            WriteElementStringNotZero (objXmlWriter, "vDesc", formataDecimal (objItem.VDesc));
            WriteElementStringNotZero (objXmlWriter, "vOutro", formataDecimal (objItem.VOutro));

            // indTot is fixed at "1" for every item.
            objXmlWriter.WriteElementString("indTot", "1");

            if (!String.IsNullOrEmpty (objItem.PedidoCompra))
                objXmlWriter.WriteElementString ("xPed", objItem.PedidoCompra);

            // The purchase-order item number is written only when positive.
            if(objItem.PedidoCompraItem > 0)
                objXmlWriter.WriteElementString ("nItemPed", objItem.PedidoCompraItem.ToString());

            // A fuel group is written only when the item has an ANP code.
            if(!String.IsNullOrEmpty(objItem.ObjFisco.Codigo_anp))
            {
                objXmlWriter.WriteStartElement("comb");

                // Codigo_anp is a semicolon list: either just the ANP code, or the code followed
                // by pGLP, pGNn, pGNi and vPart, five fields in all.
                String[] dadosComb = objItem.ObjFisco.Codigo_anp.Split(';');
                objXmlWriter.WriteElementString("cProdANP", dadosComb[0]);
                objXmlWriter.WriteElementString("descANP", formataString(controlerANP.getDesc(dadosComb[0])));

                // Any other field count writes only the code and description; the percentages and
                // vPart need exactly five fields.
                if(dadosComb.Length == 5)
                {
                    Decimal pGLP, pGNn, pGNi, vPart;
                    // A field that fails to parse stays 0, so that percentage is skipped and vPart
                    // is written as zero.
                    Decimal.TryParse(dadosComb[1], out pGLP);
                    Decimal.TryParse(dadosComb[2], out pGNn);
                    Decimal.TryParse(dadosComb[3], out pGNi);
                    Decimal.TryParse(dadosComb[4], out vPart);
                    if (pGLP > 0)
                        objXmlWriter.WriteElementString("pGLP", formataDecimal(pGLP));

                    if (pGNn > 0)
                        objXmlWriter.WriteElementString("pGNn", formataDecimal(pGNn));

                    if (pGNi > 0)
                        objXmlWriter.WriteElementString("pGNi", formataDecimal(pGNi));
                    objXmlWriter.WriteElementString("vPart", formataDecimal(vPart));
                }

                // The consumption state is the emitter's state for consumer notes and the
                // destination's state otherwise, so NF-e fuel items need a non-null ObjDest.
                objXmlWriter.WriteElementString("UFCons", nfce ? objNFe.ObjForn.Estado_cli : objNFe.ObjDest.Estado_cli);

                objXmlWriter.WriteEndElement();
            }

            objXmlWriter.WriteEndElement();
            // prod
        }

        /// <summary>
        /// Método que gera o grupo <total> do XML que será gerado.
        /// </summary>
        /// <param name="objNFe">Objeto que representa a NFe que serão utilizados os parâmetros.</param>
        /// <param name="objXmlWriter">Objeto que está me criando o documento</param>
        protected void writeTotal( BLL.nfe objNFe, XmlWriter objXmlWriter )
        {
            // total holds ICMSTot and, when every item has CBS data, IBSCBSTot plus vNFTot, in
            // that order.
            objXmlWriter.WriteStartElement( "total" );

            writeTotal_ICMS( objNFe, objXmlWriter );
            writeTotal_IBSCBS(objNFe, objXmlWriter);

            objXmlWriter.WriteEndElement();
            //total
        }

        /// <summary>
        /// Writes the ICMSTot group; most values come from getTotal* methods on the note, while
        /// freight, insurance, discount and other costs come from note-level fields.
        /// </summary>
        protected void writeTotal_ICMS(BLL.nfe objNFe, XmlWriter objXmlWriter)
        {
            // ICMSTot
            objXmlWriter.WriteStartElement( "ICMSTot" );
            objXmlWriter.WriteElementString( "vBC",   formataDecimal( objNFe.getTotalvBC() ) );
            objXmlWriter.WriteElementString( "vICMS", formataDecimal( objNFe.getTotalvICMS() ) );
            // vICMSDeson is always written here, even when zero, while the per-item value in
            // writeImpostoICMS appears only when positive.
            objXmlWriter.WriteElementString("vICMSDeson", formataDecimal(objNFe.getTotalvICMSDeson()));

            // The three destination-state sharing totals appear only when partilhaICMS reports
            // sharing for the note.
            if (objNFe.partilhaICMS())
            {
                objXmlWriter.WriteElementString("vFCPUFDest", formataDecimal(objNFe.getTotalvFCPUFDest()));
                objXmlWriter.WriteElementString("vICMSUFDest", formataDecimal(objNFe.getTotalvICMSUFDest()));
                objXmlWriter.WriteElementString("vICMSUFRemet", formataDecimal(objNFe.getTotalvICMSUFRemet()));
            }

            objXmlWriter.WriteElementString("vFCP", formataDecimal(objNFe.getTotalvFCP()));
            objXmlWriter.WriteElementString( "vBCST", formataDecimal( objNFe.getTotalvBCST() ) );
            objXmlWriter.WriteElementString( "vST", formataDecimal( objNFe.getTotalvICMSST() ) );
            objXmlWriter.WriteElementString("vFCPST", formataDecimal(objNFe.getTotalvFCPST()));

            // vFCPSTRet is fixed at 0.00 regardless of the items.
            objXmlWriter.WriteElementString("vFCPSTRet", "0.00");

            // Sums the retained monophasic base over all items; for items with 10.5 and 4.5 the
            // element gets 15 formatted by formataDecimal, and a total of 0 omits it.
            Decimal qBCMonoRet = objNFe.ObjItems.Sum(x => x.ObjFisco.ObjICMS.QBCMonoRet);
            if(qBCMonoRet > 0)
                objXmlWriter.WriteElementString("qBCMonoRet", formataDecimal(qBCMonoRet));

            Decimal vICMSMonoRet = objNFe.ObjItems.Sum(x => x.ObjFisco.ObjICMS.VICMSMonoRet);
            if(vICMSMonoRet > 0)
                objXmlWriter.WriteElementString("vICMSMonoRet", formataDecimal(vICMSMonoRet));

            // vProd, vFrete, vSeg, vDesc and vOutro are written even when zero.
            objXmlWriter.WriteElementString( "vProd", formataDecimal( objNFe.getTotalvProd() ) );



            //CUSTOMIZAÇÃO
            objXmlWriter.WriteElementString( "vFrete", formataDecimal( objNFe.Frete_nfe ) );
            objXmlWriter.WriteElementString( "vSeg",   formataDecimal( objNFe.Seguro_nfe ) );
            objXmlWriter.WriteElementString( "vDesc",  formataDecimal( objNFe.Desconto_nfe ) );
            // vII, the import tax total, is fixed at 0.00.
            objXmlWriter.WriteElementString( "vII",    "0.00" );
            objXmlWriter.WriteElementString( "vIPI",   formataDecimal( objNFe.getTotalvIPI() ) );
            objXmlWriter.WriteElementString("vIPIDevol", formataDecimal(objNFe.getTotalvIPIDevol()));
            objXmlWriter.WriteElementString( "vPIS",   formataDecimal( objNFe.getTotalvPIS() ) );
            objXmlWriter.WriteElementString( "vCOFINS", formataDecimal(objNFe.getTotalvCOFINS()) );
            objXmlWriter.WriteElementString( "vOutro", formataDecimal( objNFe.Outras_despesas_nfe ) );
            // vNF comes from getTotalNFe, computed apart from the values written above.
            objXmlWriter.WriteElementString( "vNF",    formataDecimal( objNFe.getTotalNFe() ) );
            objXmlWriter.WriteElementString("vTotTrib", formataDecimal(objNFe.getTotalTributos()));

            objXmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes the IBS/CBS totals, followed by vNFTot, which sits outside IBSCBSTot but still
        /// inside total.
        /// </summary>
        protected void writeTotal_IBSCBS(BLL.nfe objNFe, XmlWriter objXmlWriter)
        {
            // If even one item has no CBS object, the whole IBS/CBS total and vNFTot are skipped;
            // an empty item list passes this check and writes the group.
            if (objNFe.ObjItems.Any(i => i.ObjFisco.ObjCBS == null))
                return;

            objXmlWriter.WriteStartElement("IBSCBSTot");
            {
                // The nested blocks only mirror the element nesting; each Start call is paired
                // with the End call right after its block.
                objXmlWriter.WriteElementString("vBCIBSCBS", formataDecimal(objNFe.getTotal_vBCIBSCBS()));

                objXmlWriter.WriteStartElement("gIBS");
                {
                    objXmlWriter.WriteStartElement("gIBSUF");
                    {
                        objXmlWriter.WriteElementString("vDif", formataDecimal(objNFe.getTotal_IBSUF_vDif()));
                        objXmlWriter.WriteElementString("vDevTrib", formataDecimal(objNFe.getTotal_IBSUF_vDevTrib()));
                        objXmlWriter.WriteElementString("vIBSUF", formataDecimal(objNFe.getTotal_IBSUF_vIBSUF()));
                    }
                    objXmlWriter.WriteEndElement ();

                    objXmlWriter.WriteStartElement("gIBSMun");
                    {
                        objXmlWriter.WriteElementString("vDif", formataDecimal(objNFe.getTotal_IBSMun_vDif()));
                        objXmlWriter.WriteElementString("vDevTrib", formataDecimal(objNFe.getTotal_IBSMun_vDevTrib()));
                        objXmlWriter.WriteElementString("vIBSMun", formataDecimal(objNFe.getTotal_IBSMun_vIBSMun()));
                    }
                    objXmlWriter.WriteEndElement();

                    objXmlWriter.WriteElementString("vIBS", formataDecimal(objNFe.getTotal_vIBS()));
                    // Presumed credit values are always written as zero, in both gIBS and gCBS.
                    objXmlWriter.WriteElementString("vCredPres", formataDecimal(0));
                    objXmlWriter.WriteElementString("vCredPresCondSus", formataDecimal(0));
                }
                objXmlWriter.WriteEndElement ();

                objXmlWriter.WriteStartElement("gCBS");
                {
                    objXmlWriter.WriteElementString("vDif", formataDecimal(objNFe.getTotal_CBS_vDif()));
                    objXmlWriter.WriteElementString("vDevTrib", formataDecimal(objNFe.getTotal_CBS_vDevTrib()));
                    objXmlWriter.WriteElementString("vCBS", formataDecimal(objNFe.getTotal_CBS_vCBS()));
                    objXmlWriter.WriteElementString("vCredPres", formataDecimal(0));
                    objXmlWriter.WriteElementString("vCredPresCondSus", formataDecimal(0));
                }
                objXmlWriter.WriteEndElement();

                // Every monophasic total in gMono is written as zero.
                objXmlWriter.WriteStartElement("gMono");
                {
                    objXmlWriter.WriteElementString("vIBSMono", formataDecimal(0));
                    objXmlWriter.WriteElementString("vCBSMono", formataDecimal(0));
                    objXmlWriter.WriteElementString("vIBSMonoReten", formataDecimal(0));
                    objXmlWriter.WriteElementString("vCBSMonoReten", formataDecimal(0));
                    objXmlWriter.WriteElementString("vIBSMonoRet", formataDecimal(0));
                    objXmlWriter.WriteElementString("vCBSMonoRet", formataDecimal(0));
                }
                objXmlWriter.WriteEndElement();
            }
            objXmlWriter.WriteEndElement();

            // vNFTot comes from getTotalNFe_IBS_CBS, separate from the vNF written in ICMSTot.
            objXmlWriter.WriteElementString("vNFTot", formataDecimal(objNFe.getTotalNFe_IBS_CBS()));
        }

        /// <summary>
        /// Método que gera o grupo <transp> do XML que será gerado.
        /// </summary>
        /// <param name="objTransp">Objeto que representa a transportadora.</param>
        /// <param name="objXmlWriter">Objeto que está me criando o documento</param>
        protected void writeTransportadora(BLL.transp objTransp, XmlWriter objXmlWriter)
        {
            // transp
            objXmlWriter.WriteStartElement( "transp" );
                // The freight mode enum is written through ToString.
                objXmlWriter.WriteElementString( "modFrete", objTransp.ModFrete.ToString() );

                // The carrier block appears only when a carrier client is linked; the transp
                // element itself is always written.
                if (objTransp.ObjTransp != null)
                {
                    // transporta
                    objXmlWriter.WriteStartElement("transporta");
                        objXmlWriter.WriteElementString( tagCNPJ_CPF(objTransp.ObjTransp), objTransp.ObjTransp.Cpf_cli );
                        objXmlWriter.WriteElementString( "xNome", formataString( objTransp.ObjTransp.getNFeNome(), 60 ) );

                        //CUSTOMIZAÇÃO
                        // se for MEI não pode enviar o I.E.
                        if (objTransp.ObjTransp.Juridica_cli && objTransp.ObjTransp.Rg_cli != string.Empty)
                            objXmlWriter.WriteElementString("IE", objTransp.ObjTransp.Rg_cli);

                        // The street line is built as district, a space, street, a comma and
                        // number, and passed through formataString with a limit of 60.
                        objXmlWriter.WriteElementString("xEnder", formataString(objTransp.ObjTransp.Bairro_cli + " " + objTransp.ObjTransp.Endereco_cli + ", " + objTransp.ObjTransp.Num_end_cli, 60));
                        objXmlWriter.WriteElementString("xMun", formataString(objTransp.ObjTransp.Cidade_cli, 60));
                        objXmlWriter.WriteElementString("UF", objTransp.ObjTransp.Estado_cli);
                    // transporta
                    objXmlWriter.WriteEndElement();
                }

                // The volume group is written only when QVol is positive; its other fields go
                // through WriteElementStringNotEmpty.
                if (objTransp.QVol > 0)
                {
                    // vol
                    objXmlWriter.WriteStartElement("vol");
                        this.WriteElementStringNotEmpty (objXmlWriter, "qVol", objTransp.QVol.ToString());
                        //CUSTOMIZAÇÃO
                        this.WriteElementStringNotEmpty (objXmlWriter, "esp", objTransp.Esp);
                        this.WriteElementStringNotEmpty (objXmlWriter, "marca", objTransp.Marca);
                        this.WriteElementStringNotEmpty (objXmlWriter, "nVol", objTransp.NVol);
                        // Weights are formatted with three decimal places, unlike the monetary
                        // values elsewhere.
                        this.WriteElementStringNotEmpty (objXmlWriter, "pesoL", formataDecimal (objTransp.PesoL, 3));
                        this.WriteElementStringNotEmpty (objXmlWriter, "pesoB", formataDecimal (objTransp.PesoB, 3));
                    // vol
                    objXmlWriter.WriteEndElement();
                }
            objXmlWriter.WriteEndElement();
            //transp
        }

        /// <summary>
        /// Método que gera o grupo <cobr> do XML que será gerado.
        /// </summary>
        /// <param name="objTitulos">Lista de títulos que representam a cobrança da NFe.</param>
        /// <param name="objXmlWriter">Objeto que está me criando o documento</param>
        protected void writeCobranca( List<titulo> objTitulos, XmlWriter objXmlWriter)
        {
            // "cobr"
            if( objTitulos.Count > 0)
            {
                objXmlWriter.WriteStartElement( "cobr" );
                    objXmlWriter.WriteStartElement("fat");
                        // nFat joins every title code with spaces, so titles 10 and 11 give "10
                        // 11".
                        objXmlWriter.WriteElementString( "nFat",  String.Join(" ", objTitulos.Select(t => t.Cod_t.ToString()).ToArray() ) );
                        // vOrig and vLiq both sum Vlr_alterado_t with vDesc fixed at 0.00, so they
                        // are always equal; two titles of 100.00 and 50.00 give 150.00 for both.
                        objXmlWriter.WriteElementString( "vOrig", formataDecimal( objTitulos.Sum( t => t.Vlr_alterado_t ) ) );
                        objXmlWriter.WriteElementString( "vDesc", "0.00" );
                        objXmlWriter.WriteElementString( "vLiq",  formataDecimal( objTitulos.Sum( t => t.Vlr_alterado_t ) ) );
                    objXmlWriter.WriteEndElement();

                    for (int i = 0; i < objTitulos.Count; i++)
                    {
                        objXmlWriter.WriteStartElement("dup");
                            // Installment numbers are sequential from 1 and padded to three
                            // digits: the first is "001", the twelfth "012".
                            objXmlWriter.WriteElementString("nDup", (i + 1).ToString("000"));
                            objXmlWriter.WriteElementString("dVenc", formataData(objTitulos[i].Dt_vencimento_t));
                            objXmlWriter.WriteElementString("vDup", formataDecimal(objTitulos[i].Vlr_alterado_t));
                        objXmlWriter.WriteEndElement();
                    }
                // "cobr"
                objXmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Método que gera o grupo <pag> do XML que será gerado.
        /// </summary>
        /// <param name="objNFe"></param>
        /// <param name="objXmlWriter"></param>
        protected void writePagamentos( BLL.nfe objNFe, XmlWriter objXmlWriter )
        {
            objXmlWriter.WriteStartElement("pag");
            {
                // Each payment gets its own detPag, written in the order getPagamentos returns
                // them.
                foreach (nfePagamento pagamento in objNFe.getPagamentos())
                    writePagamento(pagamento, objXmlWriter);

                // Change (vTroco) follows all detPag groups and is written only when getTroco is
                // positive.
                Decimal troco = objNFe.getTroco();
                if (troco > 0)
                    objXmlWriter.WriteElementString("vTroco", formataDecimal(troco));
                
            }objXmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes one detPag for a payment, adding a card group when card data exists or when the
        /// payment code needs one.
        /// </summary>
        protected void writePagamento(nfePagamento p, XmlWriter objXmlWriter)
        {
            // Only the first two characters of TPag are used as the payment code, so "03 -
            // description" gives "03"; a value shorter than two characters makes Substring throw.
            String tPag = p.TPag.Substring(0, 2);

            objXmlWriter.WriteStartElement("detPag");
            {
                
                objXmlWriter.WriteElementString("tPag", tPag);
                // xPag, the description, is written only for payments flagged as Outros.
                if (p.Outros)
                    objXmlWriter.WriteElementString("xPag", p.XPag);
                objXmlWriter.WriteElementString("vPag", formataDecimal(p.VPag));

                if (p.Card != null)
                {
                    objXmlWriter.WriteStartElement("card");
                    {
                        // tpIntegra is always written from the card data; CNPJ, tBand and cAut are
                        // each skipped when empty.
                        objXmlWriter.WriteElementString("tpIntegra", p.Card.TpIntegra);
                        if (!String.IsNullOrEmpty(p.Card.CNPJ))
                            objXmlWriter.WriteElementString("CNPJ", p.Card.CNPJ);
                        if (!String.IsNullOrEmpty(p.Card.TBand))
                            objXmlWriter.WriteElementString("tBand", p.Card.TBand);
                        if (!String.IsNullOrEmpty(p.Card.CAut))
                            objXmlWriter.WriteElementString("cAut", p.Card.CAut);
                    }
                    objXmlWriter.WriteEndElement();
                }
                else if (tPag == "03" || tPag == "04" || tPag == "10" || tPag == "11" || tPag == "17")//para os meios de pagamentos que exigem grupo card de informações e elas não foram informadas vai ser gerado o mínimo necessário
                {
                    objXmlWriter.WriteStartElement("card");
                        //para os tipos de pagamento que exigem o card é necessário o preenchimento desse tpIntegra
                        objXmlWriter.WriteElementString("tpIntegra", "2");
                    objXmlWriter.WriteEndElement();
                }
            }objXmlWriter.WriteEndElement();
        }    
        
        /// <summary>
        /// Método que gera o grupo <infIntermed> do XML que será gerado.
        /// </summary>
        /// <param name="objNFe"></param>
        /// <param name="objXmlWriter"></param>
        protected void writeInformacaoIntermediador( BLL.nfe objNFe, XmlWriter objXmlWriter)
        {
            // Writes infIntermed only when an intermediary is set, the same condition that made
            // indIntermed "1" in ide.
            if (objNFe.ObjIntermediador != null)
            {
                objXmlWriter.WriteStartElement("infIntermed");
                    objXmlWriter.WriteElementString("CNPJ", objNFe.ObjIntermediador.Cpf_cli);
                    // idCadIntTran is taken from the intermediary's Nome_responsavel, limited to
                    // 60 through formataString.
                    objXmlWriter.WriteElementString("idCadIntTran", formataString(objNFe.ObjIntermediador.Nome_responsavel, 60));
                objXmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Método que gera o grupo <infAdic> do XML que será gerado.
        /// </summary>
        /// <param name="objNFe"></param>
        /// <param name="objXmlWriter"></param>
        protected void writeInformacaoAdicional( BLL.nfe objNFe, XmlWriter objXmlWriter )
        {
            // infAdic is written only when there is free text or observation data, so an empty
            // group never appears.
            if ( !String.IsNullOrEmpty(objNFe.Info_add_nfe) || util.containsData( objNFe.ObsCont ) )
            {
                objXmlWriter.WriteStartElement( "infAdic" );

                if (!String.IsNullOrEmpty(objNFe.Info_add_nfe))
                    objXmlWriter.WriteElementString( "infCpl",  formataString( objNFe.Info_add_nfe, 5000 ) ); // limite de 5000 caracteres no infAdFisco + InfCpl

                if( util.containsData( objNFe.ObsCont ) ) //elementos utilizados para quem tem clientes integrados com esse tipo de recurso
                {
                    // ObsCont is read as "|xCampo|xTexto|xCampo|xTexto": the leading segment is
                    // skipped and the rest is taken in name/text pairs.
                    String[] obsCont = objNFe.ObsCont.Split('|');

                    // Stepping by two pairs each name with the following text; "|Pedido|123"
                    // yields one obsCont with xCampo Pedido and xTexto 123.
                    for (int i = 1; i < obsCont.Length; i += 2)
                    {
                        objXmlWriter.WriteStartElement( "obsCont" );
                            // The field name is limited to 20 characters and the text to 60.
                            objXmlWriter.WriteAttributeString( "xCampo", formataString( obsCont[i], 20 ) );
                            objXmlWriter.WriteElementString  ( "xTexto", formataString( obsCont[i+1], 60 ) );
                        objXmlWriter.WriteEndElement();
                    }
                }

                objXmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Método que gera o grupo <exporta> do XML que será gerado.
        /// </summary>
        /// <param name="objNFe"></param>
        /// <param name="objXmlWriter"></param>
        protected void writeExporta(BLL.nfe objNFe, XmlWriter objXmlWriter)
        {
            // Any foreign operation gets the same fixed exit state and place in exporta.
            if (objNFe.operacaoExterior())
            {
                objXmlWriter.WriteStartElement( "exporta" );
                    objXmlWriter.WriteElementString( "UFSaidaPais", "SP" );
                    objXmlWriter.WriteElementString( "xLocExporta", "SAO PAULO" );
                objXmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Método que gera o grupo <infRespTec> do XML que será gerado.
        /// </summary>
        /// <param name="objNFe"></param>
        /// <param name="objXmlWriter"></param>
        protected void writeResponsavelTecnico(BLL.nfe objNFe, XmlWriter objXmlWriter)
        {
            objXmlWriter.WriteStartElement("infRespTec");
            // The technical contact group is the same for every note: a configured CNPJ plus fixed
            // contact name, e-mail and phone.
            objXmlWriter.WriteElementString("CNPJ", Configuracao.CNPJ_WELTALOR);
            objXmlWriter.WriteElementString("xContato", "Suporte");
            objXmlWriter.WriteElementString("email", "suporte@software.example");
            objXmlWriter.WriteElementString("fone", "11900000000");
            objXmlWriter.WriteEndElement();
        }

        #region Imposto dos Produtos
        
        /// <summary>
        /// Método que gera o grupo <imposto> do XML que será gerado.
        /// </summary>
        /// <param name="objXmlWriter"></param>
        /// <param name="objNFe"></param>
        /// <param name="objItem"></param>
        protected void writeProdutoImposto(XmlWriter objXmlWriter, BLL.nfe objNFe, itemNFe objItem)
        {
            // imposto
            objXmlWriter.WriteStartElement( "imposto" );
                // vTotTrib for the item is written first inside imposto, before any tax group.
                objXmlWriter.WriteElementString("vTotTrib", formataDecimal(objItem.getTributosTotais()));
                // Only one of the next two calls writes output for an item: ISSQN when the ICMS
                // CST is "ISSQN", the ICMS group otherwise.
                writeImpostoISSQN(objXmlWriter, objItem.ObjFisco.ObjICMS, objNFe.ObjForn);
                writeImpostoICMS(objXmlWriter, objItem.ObjFisco.ObjICMS);
                // deve ser preenchido o IPI da venda caso não seja uma nota de consumidor, pois esta dando rejeição
                if (!objNFe.NFCe)
                    writeImpostoIPI( objXmlWriter, objItem.ObjFisco.ObjIPI );
                writeImpostoPIS( objXmlWriter, objItem.ObjFisco.ObjPIS );
                writeImpostoCOFINS( objXmlWriter, objItem.ObjFisco.ObjCOFINS );
                // ICMSUFDest follows COFINS and comes before the IBS/CBS group.
                writeImpostoICMS_Partilha(objXmlWriter, objItem.ObjFisco.ObjICMS);

                // The IBS/CBS group is written only when all three CBS objects exist and
                // fisco.CClassTrib is set.
                writeImpostoCBSIBS(objXmlWriter, objItem.ObjFisco.ObjIBSUF, objItem.ObjFisco.ObjIBSMun, objItem.ObjFisco.ObjCBS);
            objXmlWriter.WriteEndElement();


            //CUSTOMIZAÇÃO deve ter no layout uma informação de imposto devolvido caso tenha algum item como diferente de normal
            if (objItem.VIPIDevol > 0)
            {
                objXmlWriter.WriteStartElement("impostoDevol");
                // The returned percentage is always written as 100.
                objXmlWriter.WriteElementString("pDevol", "100");
                objXmlWriter.WriteStartElement("IPI");
                objXmlWriter.WriteElementString("vIPIDevol", formataDecimal(objItem.VIPIDevol));
                objXmlWriter.WriteEndElement();
                objXmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the IBSCBS group of an item from the three CBS objects: state IBS, municipal IBS
        /// and CBS.
        /// </summary>
        private void writeImpostoCBSIBS(XmlWriter objXmlWriter, CBS objIBSUF, CBS objIBSMun, CBS objCBS)
        {
            if (fisco.CClassTrib == null || objIBSUF == null || objIBSMun == null || objCBS == null)
                return;

            // CST and classification code come from fisco.CClassTrib, not from the item passed in.
            ClassificacoesTributarias infClsTrib = fisco.CClassTrib;

            objXmlWriter.WriteStartElement("IBSCBS");
            {
                objXmlWriter.WriteElementString("CST", infClsTrib.Cst);
                objXmlWriter.WriteElementString("cClassTrib", infClsTrib.CodClassTrib);

                objXmlWriter.WriteStartElement("gIBSCBS");
                {
                    // The shared base vBC is taken from the CBS object only.
                    objXmlWriter.WriteElementString("vBC", formataDecimal(objCBS.VBC_IBS_CBS));
                    writeImposto_gCBSIBS(objXmlWriter, "gIBSUF", objIBSUF);
                    writeImposto_gCBSIBS(objXmlWriter, "gIBSMun", objIBSMun);
                    // vIBS is the sum of state and municipal values: 3.00 for the state and 0.50
                    // for the municipality give 3.50.
                    objXmlWriter.WriteElementString("vIBS", formataDecimal(objIBSUF.VCBS + objIBSMun.VCBS));
                    writeImposto_gCBSIBS(objXmlWriter, "gCBS", objCBS);
                }
                objXmlWriter.WriteEndElement();
            }
            objXmlWriter.WriteEndElement();
        }

        private void writeImposto_gCBSIBS(XmlWriter objXmlWriter, String gTag, BLL.CBS objCBS)
        {
            // The rate and value tags come from the group tag by swapping its leading letter:
            // "gIBSUF" gives pIBSUF and vIBSUF, "gCBS" gives pCBS and vCBS.
            String pTag = "p" + gTag.Substring(1);
            String vTag = "v" + gTag.Substring(1);

            objXmlWriter.WriteStartElement(gTag);
            {
                // Every group, whatever its name, reads the rate from PCBS and the value from
                // VCBS, since all three use the CBS type.
                objXmlWriter.WriteElementString(pTag, formataDecimal(objCBS.PCBS));
                
                // Deferral, tax return and rate reduction subgroups appear only when their driving
                // value is positive, and always in this order before the value tag.
                if(objCBS.PDif > 0)
                {
                    objXmlWriter.WriteStartElement("gDif");
                    {
                        objXmlWriter.WriteElementString("pDif", formataDecimal(objCBS.PDif));
                        objXmlWriter.WriteElementString("vDif", formataDecimal(objCBS.VDif));
                    }
                    objXmlWriter.WriteEndElement();
                }
                if(objCBS.VDevTrib > 0)
                {
                    objXmlWriter.WriteStartElement("gDevTrib");
                    {
                        objXmlWriter.WriteElementString("vDevTrib", formataDecimal(objCBS.VDevTrib));
                    }
                    objXmlWriter.WriteEndElement();
                }
                if(objCBS.PRedAliq > 0)
                {
                    objXmlWriter.WriteStartElement("gRed");
                    {
                        objXmlWriter.WriteElementString("pRedAliq", formataDecimal(objCBS.PRedAliq));
                        objXmlWriter.WriteElementString("pAliqEfet", formataDecimal(objCBS.PAliqEfet));
                    }
                    objXmlWriter.WriteEndElement();
                }
                    
                objXmlWriter.WriteElementString(vTag, formataDecimal(objCBS.VCBS));
            }
            objXmlWriter.WriteEndElement();
        }


        /// <summary>
        /// Método que gera o grupo ISSQN do XML que será gerado.
        /// </summary>
        /// <param name="objXmlWriter"></param>
        /// <param name="objICMS"></param>
        /// <param name="objForn"></param>
        private void writeImpostoISSQN(XmlWriter objXmlWriter, ICMS objICMS, cliente objForn)
        {
            // Only items whose ICMS CST holds the text "ISSQN" get this group; all other items
            // return immediately.
            if (objICMS.CST != "ISSQN")
                return;

            objXmlWriter.WriteStartElement("ISSQN");
            // Base, rate and ISSQN value are always written as zero, with a fixed service-list
            // item.
            objXmlWriter.WriteElementString("vBC", formataDecimal(0));
            objXmlWriter.WriteElementString("vAliq", formataDecimal(0));
            objXmlWriter.WriteElementString("vISSQN", formataDecimal(0));
            // The generating municipality comes from the emitter.
            objXmlWriter.WriteElementString("cMunFG", objForn.Cod_municipio_cli);
            objXmlWriter.WriteElementString("cListServ", "09.01");
            objXmlWriter.WriteElementString("indISS", "2"); //não incidente
            objXmlWriter.WriteElementString("indIncentivo", "2"); //não tem
            objXmlWriter.WriteEndElement();
        }
        /// <summary>
        /// Método que gera o grupo <ICMS> do XML que será gerado.
        /// </summary>
        /// <param name="objXmlWriter"></param>
        /// <param name="objICMS"></param>
        private void writeImpostoICMS(XmlWriter objXmlWriter, ICMS objICMS)
        {
            if (objICMS.CST == "ISSQN") //nesse caso as informações vão apenas pra issqn e não para ICMS
                return;

            // CST 61 has its own layout with only the monophasic fields, so it is written by a
            // separate method.
            if (objICMS.CST == "61")
                writeImpostoICMS_61(objXmlWriter, objICMS);
            else
            {
                objXmlWriter.WriteStartElement("ICMS");
                {
                    // The group tag and the CST/CSOSN tag name both come from the ICMS object, so
                    // one code path serves all regimes.
                    objXmlWriter.WriteStartElement(objICMS.getTagGrupo());
                    {
                        objXmlWriter.WriteElementString("orig", objICMS.Origem);
                        objXmlWriter.WriteElementString(objICMS.getTagCST_CSOSN(), objICMS.CST);

                        //CUSTOMIZAÇÃO
                        if (objICMS.getTagICMSST_RET())
                        {
                            objXmlWriter.WriteElementString("vBCSTRet", formataDecimal(objICMS.VBCSTRet));
                            objXmlWriter.WriteElementString("pST", formataDecimal(objICMS.PST));
                            objXmlWriter.WriteElementString("vICMSSubstituto", formataDecimal(objICMS.VICMSSubstituto));
                            objXmlWriter.WriteElementString("vICMSSTRet", formataDecimal(objICMS.VICMSSTRet));
                        }

                        if (objICMS.getTagICMSST())
                        {
                            objXmlWriter.WriteElementString("vBCSTRet", formataDecimal(objICMS.VBCSTRet));
                            objXmlWriter.WriteElementString("vICMSSTRet", formataDecimal(objICMS.VICMSSTRet));
                            objXmlWriter.WriteElementString("vBCSTDest", formataDecimal(0));
                            objXmlWriter.WriteElementString("vICMSSTDest", formataDecimal(0));
                        }

                        //CUSTOMIZAÇÃO
                        if (objICMS.xml_destaca_Normal()) //regime normal
                        {
                            objXmlWriter.WriteElementString("modBC", "3"); // modBC: 3-Valor da Operação

                            // The two predicates choose where pRedBC lands relative to vBC, before
                            // or after it.
                            if(objICMS.xml_destaca_pRedBC_ANTES())
                                objXmlWriter.WriteElementString("pRedBC", formataDecimal(objICMS.PRedBC));

                            objXmlWriter.WriteElementString("vBC", formataDecimal(objICMS.VBC));

                            if(objICMS.xml_destaca_pRedBC_DEPOIS())
                                objXmlWriter.WriteElementString("pRedBC", formataDecimal(objICMS.PRedBC));

                            objXmlWriter.WriteElementString("pICMS", formataDecimal(objICMS.PICMS));
                            objXmlWriter.WriteElementString("vICMS", formataDecimal(objICMS.VICMS));

                            if (objICMS.xml_destaca_FCP())
                            {
                                // vBCFCP is written only when xml_destaca_VBCFCP allows it, while
                                // pFCP and vFCP always follow once FCP applies.
                                if(objICMS.xml_destaca_VBCFCP()) //CUSTOMIZAÇÃO algumas empresas pedem para não colocar esse grupo na nota pois não Dominam o Sistema e para saber o ST. Então deixei formalizado como no layout de baixo passar ou não o vBCFCP
                                    objXmlWriter.WriteElementString("vBCFCP", formataDecimal(objICMS.VBCFCP));

                                objXmlWriter.WriteElementString("pFCP", formataDecimal(objICMS.PFCP));
                                objXmlWriter.WriteElementString("vFCP", formataDecimal(objICMS.VFCP));
                            }
                        }

                        if (objICMS.xml_destaca_ST())  //ST
                        {
                            objXmlWriter.WriteElementString("modBCST", "4"); // modBCST: 4-Margem Valor Agregado (%)
                            objXmlWriter.WriteElementString("pMVAST", formataDecimal(objICMS.PMVA));

                            objXmlWriter.WriteElementString("vBCST", formataDecimal(objICMS.VBCST));
                            objXmlWriter.WriteElementString("pICMSST", formataDecimal(objICMS.PICMSST));
                            objXmlWriter.WriteElementString("vICMSST", formataDecimal(objICMS.VICMSST));

                            // FCP-ST fields are nested under the ST condition, so they never
                            // appear without the ST block.
                            if (objICMS.form_destaca_FCPST())
                            {
                                objXmlWriter.WriteElementString("vBCFCPST", formataDecimal(objICMS.VBCFCPST));
                                objXmlWriter.WriteElementString("pFCPST", formataDecimal(objICMS.PFCPST));
                                objXmlWriter.WriteElementString("vFCPST", formataDecimal(objICMS.VFCPST));
                            }
                        }

                        // The exemption value and its reason are written only when the exempted
                        // amount is positive.
                        if(objICMS.VICMSDeson > 0)
                        {
                            objXmlWriter.WriteElementString("vICMSDeson", formataDecimal(objICMS.VICMSDeson));
                            objXmlWriter.WriteElementString("motDesICMS", objICMS.MotDesICMS);
                        }

                        //CUSTOMIZAÇÃO - CREDSN
                        if (objICMS.xml_destaca_Credito_SN()) //SIMPLES NACIONAL
                        {
                            objXmlWriter.WriteElementString("pCredSN", formataDecimal(objICMS.PCredSN));
                            objXmlWriter.WriteElementString("vCredICMSSN", formataDecimal(objICMS.VCredICMSSN));
                        }
                    }
                    objXmlWriter.WriteEndElement();
                }
                objXmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Método que gera o grupo <ICMS> do XML que será gerado para o CST 61.
        /// </summary>
        /// <param name="objXmlWriter"></param>
        /// <param name="objICMS"></param>
        private void writeImpostoICMS_61(XmlWriter objXmlWriter, ICMS objICMS)
        {
            // Same two-level structure as the general ICMS writer, but only origin, CST and the
            // three monophasic fields.
            objXmlWriter.WriteStartElement("ICMS");
            {
                objXmlWriter.WriteStartElement(objICMS.getTagGrupo());
                {
                    objXmlWriter.WriteElementString("orig", objICMS.Origem);
                    objXmlWriter.WriteElementString(objICMS.getTagCST_CSOSN(), objICMS.CST);
                    // These values are the same per-item fields that writeTotal_ICMS sums into
                    // qBCMonoRet and vICMSMonoRet.
                    objXmlWriter.WriteElementString("qBCMonoRet", formataDecimal(objICMS.QBCMonoRet));
                    objXmlWriter.WriteElementString("adRemICMSRet", formataDecimal(objICMS.AdRemICMSRet));
                    objXmlWriter.WriteElementString("vICMSMonoRet", formataDecimal(objICMS.VICMSMonoRet));
                }
                objXmlWriter.WriteEndElement();
            }
            objXmlWriter.WriteEndElement();
        }



        /// <summary>
        /// Método que gera o grupo <ICMS> do XML que será gerado referente a partilha.
        /// </summary>
        /// <param name="objXmlWriter"></param>
        /// <param name="objICMS"></param>
        private void writeImpostoICMS_Partilha(XmlWriter objXmlWriter, ICMS objICMS)
        {
            // The sharing group is written only when xml_destaca_Partilha reports it for the item.
            if(objICMS.xml_destaca_Partilha())
            {
                objXmlWriter.WriteStartElement("ICMSUFDest");
                {
                    objXmlWriter.WriteElementString("vBCUFDest", formataDecimal(objICMS.VBCUFDest));
                    objXmlWriter.WriteElementString("vBCFCPUFDest", formataDecimal(objICMS.VBCFCPUFDest));
                    objXmlWriter.WriteElementString("pFCPUFDest", formataDecimal(objICMS.PFCPUFDest));
                    // pICMSUFDest is read from the ST rate field and pICMSInter from the ordinary
                    // ICMS rate field of the same object.
                    objXmlWriter.WriteElementString("pICMSUFDest", formataDecimal(objICMS.PICMSST));
                    objXmlWriter.WriteElementString("pICMSInter", formataDecimal(objICMS.PICMS));
                    objXmlWriter.WriteElementString("pICMSInterPart", formataDecimal(objICMS.PICMSInterPart));
                    objXmlWriter.WriteElementString("vFCPUFDest", formataDecimal(objICMS.VFCPUFDest));
                    objXmlWriter.WriteElementString("vICMSUFDest", formataDecimal(objICMS.VICMSUFDest));
                    objXmlWriter.WriteElementString("vICMSUFRemet", formataDecimal(objICMS.VICMSUFRemet));
                }
                objXmlWriter.WriteEndElement();
            }
        }


        /// <summary>
        /// Método que gera o grupo <IPI> do XML que será gerado.
        /// </summary>
        /// <param name="objXmlWriter"></param>
        /// <param name="objIPI"></param>
        private void writeImpostoIPI(XmlWriter objXmlWriter, IPI objIPI)
        {
            // A blank IPI CST skips the group; a null CST would throw on Trim.
            if (objIPI.CST.Trim() == String.Empty)
                return;

            objXmlWriter.WriteStartElement("IPI");
            // The enquadramento code is fixed at 999 for every IPI group.
            objXmlWriter.WriteElementString("cEnq", "999"); // 999 – Outros, quando não há outro código de classe de enquadramento para o IPI.

            // CST/Tag - Sempre veerificar a NT na hora da escrita, pois os grupos podem alterar conforme a nota técnica atual
            switch(objIPI.CST)
            {
                // These CSTs carry base, rate and value (IPITrib); the next list carries only the
                // CST (IPINT).
                case "00":
                case "49":
                case "50":
                case "99": //Entrada com Recuperação de Crédito
                    writeIPITtrib(objXmlWriter, objIPI);
                    break;
                case "01":
                case "02":
                case "03":
                case "04":
                case "05":
                case "51":
                case "52":
                case "53":
                case "54":
                case "55":
                    writeIPINT(objXmlWriter, objIPI);
                    break;
                default:
                    // Any other CST throws, which aborts GeraNFe for the whole note.
                    throw new Exception("IPI "+ objIPI.CST +" não suportado pela NFe");
            }

            objXmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Método que gera o grupo <IPITrib> do XML que será gerado.
        /// </summary>
        /// <param name="objXmlWriter"></param>
        /// <param name="objIPI"></param>
        private void writeIPITtrib(XmlWriter objXmlWriter, IPI objIPI)
        {
            objXmlWriter.WriteStartElement( "IPITrib" );
            objXmlWriter.WriteElementString("CST", objIPI.CST);
            objXmlWriter.WriteElementString("vBC", formataDecimal(objIPI.VBC));
            // The IPI rate uses util.FormtaBD with four decimal places, unlike the two-place
            // formatting of base and value.
            objXmlWriter.WriteElementString("pIPI", util.FormtaBD(objIPI.PIPI, "0.0000"));
            objXmlWriter.WriteElementString("vIPI", formataDecimal(objIPI.VIPI));
            objXmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Método que gera o grupo <IPINT> do XML que será gerado.
        /// </summary>
        /// <param name="objXmlWriter"></param>
        /// <param name="objIPI"></param>
        private void writeIPINT(XmlWriter objXmlWriter, IPI objIPI)
        {
            objXmlWriter.WriteStartElement( "IPINT" );
            objXmlWriter.WriteElementString("CST", objIPI.CST);
            objXmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Método que gera o grupo <PIS> do XML que será gerado.
        /// </summary>
        /// <param name="objXmlWriter"></param>
        /// <param name="objPIS"></param>
        private void writeImpostoPIS(XmlWriter objXmlWriter, PIS objPIS)
        {
            // The PIS wrapper is always written; its content is chosen by CST, and unknown CSTs
            // throw.
            objXmlWriter.WriteStartElement( "PIS" );
            switch(objPIS.CST)
            {
                case "01":
                case "02":
                    // Only for CST 01 and 02 is the rate formatted with four decimals; the PISOutr
                    // branch passes it through formataDecimal.
                    writePISAliq(objXmlWriter, objPIS.CST, formataDecimal(objPIS.VBC), util.FormtaBD(objPIS.PPIS, "0.0000"), formataDecimal(objPIS.VPIS));
                    break;
                case "04":
                case "05":
                case "06":
                case "07":
                case "08":
                case "09":
                    // Non-taxed CSTs write only the CST inside PISNT.
                    writePISNT(objXmlWriter, objPIS.CST);
                    break;
                case "49":
                case "50":
                case "52":
                case "53":
                case "54":
                case "55":
                case "56":
                case "60":
                case "61":
                case "62":
                case "63":
                case "64":
                case "65":
                case "66":
                case "67":
                case "70":
                case "71":
                case "72":
                case "73":
                case "74":
                case "75":
                case "98":
                case "99":
                    // Every remaining listed CST goes to PISOutr with base, rate and value.
                    writePISOutr(objXmlWriter, objPIS.CST, formataDecimal(objPIS.VBC), formataDecimal(objPIS.PPIS), formataDecimal(objPIS.VPIS));
                    break;
                default:
                    throw new Exception("PIS " + objPIS.CST + " não suportado pela NFe");
            }
            objXmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes the four PISAliq fields from strings already formatted by the caller.
        /// </summary>
        private void writePISAliq(XmlWriter objXmlWriter, String CST, String vBC, String pPIS, String vPIS)
        {
            objXmlWriter.WriteStartElement("PISAliq");
            objXmlWriter.WriteElementString( "CST",  CST);
            objXmlWriter.WriteElementString( "vBC",  vBC);
            objXmlWriter.WriteElementString( "pPIS", pPIS);
            objXmlWriter.WriteElementString( "vPIS", vPIS);
            objXmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes PISNT holding only the CST.
        /// </summary>
        private void writePISNT(XmlWriter objXmlWriter, String CST)
        {
            objXmlWriter.WriteStartElement("PISNT");
            objXmlWriter.WriteElementString("CST", CST);
            objXmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Same fields as PISAliq under the PISOutr tag.
        /// </summary>
        private void writePISOutr(XmlWriter objXmlWriter, String CST, String vBC, String pPIS, String vPIS)
        {
            objXmlWriter.WriteStartElement("PISOutr");
            objXmlWriter.WriteElementString( "CST",  CST);
            objXmlWriter.WriteElementString( "vBC",  vBC);
            objXmlWriter.WriteElementString( "pPIS", pPIS);
            objXmlWriter.WriteElementString( "vPIS", vPIS);
            objXmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Método que gera o grupo <COFINS> do XML que será gerado.
        /// </summary>
        /// <param name="objXmlWriter"></param>
        /// <param name="objCOFINS"></param>
        private void writeImpostoCOFINS(XmlWriter objXmlWriter, COFINS objCOFINS)
        {
            // Mirrors writeImpostoPIS exactly: same CST lists, the same three groups and the same
            // throw for unknown codes.
            objXmlWriter.WriteStartElement( "COFINS" );
            switch (objCOFINS.CST)
            {
                case "01":
                case "02":
                    // As with PIS, only this branch formats the rate with four decimals.
                    writeCOFINSAliq(objXmlWriter, objCOFINS.CST, formataDecimal(objCOFINS.VBC), util.FormtaBD(objCOFINS.PCOFINS, "0.0000"), formataDecimal(objCOFINS.VCOFINS));
                    break;
                case "04":
                case "05":
                case "06":
                case "07":
                case "08":
                case "09":
                    writeCOFINSNT(objXmlWriter, objCOFINS.CST);
                    break;
                case "49":
                case "50":
                case "52":
                case "53":
                case "54":
                case "55":
                case "56":
                case "60":
                case "61":
                case "62":
                case "63":
                case "64":
                case "65":
                case "66":
                case "67":
                case "70":
                case "71":
                case "72":
                case "73":
                case "74":
                case "75":
                case "98":
                case "99":
                    writeCOFINSOutr(objXmlWriter, objCOFINS.CST, formataDecimal(objCOFINS.VBC), formataDecimal(objCOFINS.PCOFINS), formataDecimal(objCOFINS.VCOFINS));
                    break;
                default:
                    throw new Exception("COFINS " + objCOFINS.CST + " não suportado pela NFe");
            }
            objXmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes COFINSAliq from strings already formatted by the caller.
        /// </summary>
        private void writeCOFINSAliq(XmlWriter objXmlWriter, String CST, String vBC, String pCOFINS, String vCOFINS)
        {
            objXmlWriter.WriteStartElement("COFINSAliq");
                objXmlWriter.WriteElementString( "CST",  CST);
                objXmlWriter.WriteElementString( "vBC",  vBC);
                objXmlWriter.WriteElementString( "pCOFINS", pCOFINS);
                objXmlWriter.WriteElementString( "vCOFINS", vCOFINS);
            objXmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes COFINSNT holding only the CST.
        /// </summary>
        private void writeCOFINSNT(XmlWriter objXmlWriter, String CST)
        {
            objXmlWriter.WriteStartElement("COFINSNT");
                objXmlWriter.WriteElementString("CST", CST);
            objXmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Same fields as COFINSAliq under the COFINSOutr tag.
        /// </summary>
        private void writeCOFINSOutr(XmlWriter objXmlWriter, String CST, String vBC, String pCOFINS, String vCOFINS)
        {
            objXmlWriter.WriteStartElement("COFINSOutr");
                objXmlWriter.WriteElementString( "CST",  CST);
                objXmlWriter.WriteElementString( "vBC",  vBC);
                objXmlWriter.WriteElementString( "pCOFINS", pCOFINS);
                objXmlWriter.WriteElementString( "vCOFINS", vCOFINS);
            objXmlWriter.WriteEndElement();
        }

        #endregion

        /// <summary>
        /// Builds a taxpayer registry query (ConsCad) for the given state and CNPJ; the version is
        /// taken from the caller, not from an identification object.
        /// </summary>
        public XmlDocument ConsultaCadastro( String versao, String estado, String cnpj )
        {
            using ( MemoryStream ms = new MemoryStream() )
            {
                XmlWriter writer = XmlWriter.Create( ms );
                writer.WriteStartDocument( true );

                // Root
                writer.WriteStartElement( "ConsCad", NFeXML.nameSpaceInfNFe );
                writer.WriteAttributeString( "versao", versao );

                    // infCons
                    writer.WriteStartElement( "infCons" );
                    // The service name is fixed as CONS-CAD.
                    writer.WriteElementString( "xServ", "CONS-CAD" );
                    writer.WriteElementString( "UF", estado );
                    writer.WriteElementString( "CNPJ", cnpj );
                    writer.WriteEndElement();

                writer.WriteEndElement();

                writer.WriteEndDocument();
                writer.Close();

                return streamToDocument( ms );
            }
        }

        /// <summary>
        /// Builds a consSitNFe protocol query for the note's access key, using VerProc as the
        /// version attribute.
        /// </summary>
        public XmlDocument ConsultaProtocolo( BLL.nfe objNFe )
        {
            using ( MemoryStream ms = new MemoryStream() )
            {
                XmlWriter writer = XmlWriter.Create( ms );
                writer.WriteStartDocument( true );

                // Root
                writer.WriteStartElement( "consSitNFe", NFeXML.nameSpaceInfNFe );
                writer.WriteAttributeString( "versao", objNFe.ObjIdent.VerProc );

                // Unlike the other roots, consSitNFe holds its fields directly with no inner info
                // element.
                writer.WriteElementString( "tpAmb", objNFe.ObjIdent.TpAmb );
                writer.WriteElementString( "xServ", "CONSULTAR" );
                writer.WriteElementString( "chNFe", objNFe.ObjIdent.ChaveAcesso );

                writer.WriteEndElement();

                writer.WriteEndDocument();
                writer.Close();

                return streamToDocument( ms );
            }
        }

        /// <summary>
        /// Builds the inutNFe request that voids the range of numbers from nNFIni to nNFFin for the
        /// emitter.
        /// </summary>
        public XmlDocument GeraInutilizacao(BLL.NFeIdent objIdent, BLL.cliente objEmit, String nNFIni, String nNFFin, String xJust)
        {
            // This must run first: it builds objIdent.Id, which is written as the infInut Id
            // attribute further down.
            objIdent.montaIDInutilizacao(objEmit, nNFIni, nNFFin);

            using ( MemoryStream ms = new MemoryStream() )
            {
                XmlWriter writer = XmlWriter.Create( ms );
                writer.WriteStartDocument( true );

                writer.WriteStartElement( "inutNFe", NFeXML.nameSpaceInfNFe );
                writer.WriteAttributeString( "versao", objIdent.VerProc );
                    
                    writer.WriteStartElement( "infInut" );
                        writer.WriteAttributeString( "Id", objIdent.Id ); // Id do elemento recebe tudo sem o informar o label do rederi a ser assinado

                        writer.WriteElementString( "tpAmb",     objIdent.TpAmb);
                        writer.WriteElementString( "xServ",     "INUTILIZAR" );
                        writer.WriteElementString( "cUF",       objIdent.CUF );
                        // The year element is the two-digit year of DhEmi in the identification
                        // object.
                        writer.WriteElementString( "ano",       objIdent.DhEmi.ToString("yy")); //Ano de emissão
                        // The emitter's Cpf_cli is always written under CNPJ.
                        writer.WriteElementString( "CNPJ",      objEmit.Cpf_cli);
                        writer.WriteElementString( "mod",       objIdent.Mod);
                        writer.WriteElementString( "serie",     objIdent.Serie);
                        writer.WriteElementString( "nNFIni",    nNFIni);
                        writer.WriteElementString( "nNFFin",    nNFFin);
                        writer.WriteElementString( "xJust",     xJust);
                    writer.WriteEndElement();
                
                writer.WriteEndElement();

                writer.WriteEndDocument();
                writer.Close();

                return streamToDocument ( ms );
            }

        }

        #region Lote

        /// <summary>
        /// Wraps an already signed NFe document in an enviNFe batch with the batch id.
        /// </summary>
        public XmlDocument GeraLote( XmlDocument objXmlAssinado, BLL.NFeIdent objIdent )
        {
            using ( MemoryStream ms = new MemoryStream() )
            {
                XmlWriter writer = XmlWriter.Create( ms );
                writer.WriteStartDocument( true );

                // Root
                writer.WriteStartElement( "enviNFe", NFeXML.nameSpaceInfNFe );
                writer.WriteAttributeString( "versao", objIdent.VerProc );

                    writer.WriteElementString( "idLote", objIdent.IdLote );
                    // indSinc is fixed at "1", so every batch built here is sent in synchronous
                    // mode.
                    writer.WriteElementString( "indSinc", "1" ); // Obs : Apenas um Lote pode ser enviado por ves, ou 1 consumidor, ou 1 a 50 nfe no caso de devoluções

                    // Adiciona nfe assinada ao documento atual
                    writer.WriteNode( objXmlAssinado.CreateNavigator(), true );

                writer.WriteEndElement();

                writer.WriteEndDocument();
                writer.Close();

                return streamToDocument( ms );
            }
        }

        /// <summary>
        /// Builds consReciNFe, which asks for the processing result of the receipt number stored in
        /// NRec.
        /// </summary>
        public XmlDocument GeraConsultaProcessamentoLote( BLL.NFeIdent objIdent )
        {
            using ( MemoryStream ms = new MemoryStream() )
            {
                XmlWriter writer = XmlWriter.Create( ms );
                writer.WriteStartDocument( true );

                // Root
                writer.WriteStartElement( "consReciNFe", NFeXML.nameSpaceInfNFe );
                writer.WriteAttributeString( "versao", objIdent.VerProc );

                    writer.WriteElementString( "tpAmb", objIdent.TpAmb );
                    writer.WriteElementString( "nRec", objIdent.NRec );
                
                writer.WriteEndElement();

                writer.WriteEndDocument();
                writer.Close();

                return streamToDocument( ms );
            }
        }

        /// <summary>
        /// Builds consStatServ, the service status query for the state in CUF.
        /// </summary>
        public XmlDocument GeraConsultaStatus( BLL.NFeIdent objIdent )
        {
            using ( MemoryStream ms = new MemoryStream() )
            {
                XmlWriter writer = XmlWriter.Create( ms );
                writer.WriteStartDocument( true );

                // Root
                writer.WriteStartElement( "consStatServ", NFeXML.nameSpaceInfNFe );
                writer.WriteAttributeString( "versao", objIdent.VerProc );

                    writer.WriteElementString( "tpAmb", objIdent.TpAmb );
                    writer.WriteElementString( "cUF", objIdent.CUF );
					writer.WriteElementString( "xServ", "STATUS" );

                writer.WriteEndElement();

                writer.WriteEndDocument();
                writer.Close();

                return streamToDocument( ms );
            }
        }

        #endregion

        #region Evento

        /// <summary>
        /// Cancellation always uses sequence 1; the detEvento content depends on objIdent.Evento,
        /// which must already say Cancelamento.
        /// </summary>
        public XmlDocument GeraCancelamento( BLL.nfe objNFe, String xJust )
        {
            return GeraEvento(objNFe.ObjIdent, objNFe.ObjForn, 1, xJust);
        }

        /// <summary>
        /// Correction letters pass the caller's sequence number, so each new letter for the same
        /// note needs a higher number.
        /// </summary>
        public XmlDocument GeraCCe( BLL.nfe objNFe, Int32 nSeqEvento, String xCorrecao)
        {
            return GeraEvento( objNFe.ObjIdent, objNFe.ObjForn, nSeqEvento, xCorrecao );
        }

        /// <summary>
        /// Manifestation uses sequence 1 and no text; its detEvento holds only descEvento.
        /// </summary>
        public XmlDocument GeraManifestacao(BLL.NFeIdent objIdent, BLL.cliente objForn)
        {
            return GeraEvento( objIdent, objForn, 1, String.Empty );
        }

        /// <summary>
        /// Builds one evento document; the caller must set Evento, TpEvento and, for cancellations,
        /// NProt on objIdent beforehand.
        /// </summary>
        private XmlDocument GeraEvento( BLL.NFeIdent objIdent, BLL.cliente objEmit, Int32 nSeqEvento, String xJustxCorrecao)
        {
            // montaIDEvento must run before the Id attribute is written below, since the Id
            // depends on the sequence number.
            objIdent.montaIDEvento(nSeqEvento);

            using ( MemoryStream ms = new MemoryStream() )
            {
                XmlWriter writer = XmlWriter.Create( ms );
                writer.WriteStartDocument( true );

                    writer.WriteStartElement( "evento", NFeXML.nameSpaceInfNFe );
                    writer.WriteAttributeString( "versao", objIdent.VerProc );

                        writer.WriteStartElement( "infEvento" );
                        writer.WriteAttributeString( "Id", objIdent.Id );
                            writer.WriteElementString( "cOrgao",    objIdent.CUF);
                            writer.WriteElementString( "tpAmb",     objIdent.TpAmb );
                            writer.WriteElementString( "CNPJ",      objEmit.Cpf_cli);
                            writer.WriteElementString( "chNFe",     objIdent.ChaveAcesso);
                            // dhEvento is the local machine's current time passed through
                            // formataDataFuso, not a value from the note.
                            writer.WriteElementString( "dhEvento",  formataDataFuso(DateTime.Now) ); //data e hora formatada UTC AAAA-MM-DDTHH:MM:SSTZD
                            writer.WriteElementString( "tpEvento",  objIdent.TpEvento );
                            writer.WriteElementString( "nSeqEvento", nSeqEvento.ToString());
                            writer.WriteElementString( "verEvento", objIdent.VerProc );

                            writer.WriteStartElement( "detEvento" );
                            writer.WriteAttributeString( "versao", objIdent.VerProc );
                            // Evento values with no case here leave detEvento holding only its
                            // versao attribute and no fields.
                            switch(objIdent.Evento)
                            {
                                case BLL.NFeTags.TipoEvento.CCe:
                                    writer.WriteElementString( "descEvento", "Carta de Correcao" );
                                    writer.WriteElementString( "xCorrecao", xJustxCorrecao );
                                    // The usage condition is fixed text written on every
                                    // correction letter.
                                    writer.WriteElementString( "xCondUso", "A Carta de Correcao e disciplinada pelo paragrafo 1o-A do art. 7o do Convenio S/N, de 15 de dezembro de 1970 e pode ser utilizada para regularizacao de erro ocorrido na emissao de documento fiscal, desde que o erro nao esteja relacionado com: I - as variaveis que determinam o valor do imposto tais como: base de calculo, aliquota, diferenca de preco, quantidade, valor da operacao ou da prestacao; II - a correcao de dados cadastrais que implique mudanca do remetente ou do destinatario; III - a data de emissao ou de saida.");
                                    break;
                                case BLL.NFeTags.TipoEvento.Cancelamento:
                                    writer.WriteElementString( "descEvento", "Cancelamento" );
                                    writer.WriteElementString("nProt", objIdent.NProt);
                                    writer.WriteElementString("xJust", xJustxCorrecao);
                                    break;
                                case BLL.NFeTags.TipoEvento.CancelamentoPorSubstituicao:
                                    writer.WriteElementString( "descEvento", "Cancelamento por substituicao" );
                                    writer.WriteElementString( "cOrgaoAutor", objIdent.CUF);
                                    // tpAutor is fixed at "1", and verAplic comes from
                                    // configuration.
                                    writer.WriteElementString( "tpAutor" , "1"); // elementor 1 por enqunato, é o emitente
                                    writer.WriteElementString( "verAplic", Configuracao.versaoWeltalor);
                                    writer.WriteElementString( "nProt" ,objIdent.NProt);
                                    writer.WriteElementString( "xJust", xJustxCorrecao);
                                    // chNFeRef reuses RefNFe, which for a normal note holds the
                                    // pipe-separated reference list read by writeIdentificacao.
                                    writer.WriteElementString( "chNFeRef", objIdent.RefNFe);
                                    break;
                                case BLL.NFeTags.TipoEvento.Manifestacao:
                                    writer.WriteElementString( "descEvento", "Confirmacao da Operacao" );
                                    break;
                            }
                            writer.WriteEndElement();

                        writer.WriteEndElement();


                    writer.WriteEndElement();

                writer.WriteEndDocument();
                writer.Close();

                return streamToDocument( ms );
            }
        }

        /// <summary>
        /// Builds a distDFeInt request for one access key on behalf of the destination's CNPJ.
        /// </summary>
        public XmlDocument GeraDistribuicao(BLL.NFeIdent objIdent, BLL.cliente objDest)
        {
            using ( MemoryStream ms = new MemoryStream() )
            {
                XmlWriter writer = XmlWriter.Create( ms );
                writer.WriteStartDocument( true );

                // Root
                writer.WriteStartElement( "distDFeInt", NFeXML.nameSpaceInfNFe );
                // The version attribute still comes from VerProc despite the fixed-text comment.
                writer.WriteAttributeString( "versao", objIdent.VerProc ); // texto fixo

                    writer.WriteElementString("tpAmb", objIdent.TpAmb);
                    writer.WriteElementString("cUFAutor", objIdent.CUF);
                    writer.WriteElementString("CNPJ", objDest.Cpf_cli);

                    writer.WriteStartElement("consChNFe");

                        writer.WriteElementString("chNFe", objIdent.ChaveAcesso);

                    writer.WriteEndElement();

                // The distDFeInt root has no matching WriteEndElement; WriteEndDocument closes any
                // still-open elements, so the output is still well formed.
                writer.WriteEndDocument();
                writer.Close();

                return streamToDocument ( ms );
            }
        }

        /// <summary>
        /// Builds a downloadNFe request for one key; like GeraDistribuicao, its root is closed by
        /// WriteEndDocument.
        /// </summary>
        public XmlDocument GeraDownload(BLL.NFeIdent objIdent, BLL.cliente objDest)
        {
            using ( MemoryStream ms = new MemoryStream() )
            {
                XmlWriter writer = XmlWriter.Create( ms );
                writer.WriteStartDocument( true );

                writer.WriteStartElement( "downloadNFe", NFeXML.nameSpaceInfNFe );
                writer.WriteAttributeString( "versao", objIdent.VerProc ); // texto fixo

                    writer.WriteElementString( "tpAmb",     objIdent.TpAmb );
                    writer.WriteElementString( "xServ",     "DOWNLOAD NFE" );
                    writer.WriteElementString( "CNPJ",      objDest.Cpf_cli);
                    writer.WriteElementString( "chNFe",     objIdent.ChaveAcesso);

                writer.WriteEndDocument();
                writer.Close();

                return streamToDocument ( ms );
            }
        }

        /// <summary>
        /// Wraps a signed event in an envEvento batch, in the same way GeraLote wraps a signed
        /// note.
        /// </summary>
        public XmlDocument GeraLoteEvento( XmlDocument objEventoAssinado, BLL.NFeIdent objIdent )
        {
            using ( MemoryStream ms = new MemoryStream() )
            {
                XmlWriter writer = XmlWriter.Create( ms );
                writer.WriteStartDocument( true );

                // Root
                writer.WriteStartElement( "envEvento", NFeXML.nameSpaceInfNFe );
                writer.WriteAttributeString( "versao", objIdent.VerProc );

                    writer.WriteElementString( "idLote", objIdent.IdLote );

                    // Adiciona evento ao Lote de Envio
                    writer.WriteNode( objEventoAssinado.CreateNavigator(), true );

                // This closes envEvento; the trailing comment names a different tag.
                writer.WriteEndElement(); // envLoteEvento

                writer.WriteEndDocument();
                writer.Close();

                return streamToDocument( ms );
            }
        }

        #endregion

        #region XMLS Finais
        /// <summary>
        /// The signed event and the authority's reply become a procEventoNFe envelope.
        /// </summary>
        public XmlDocument GeraProcEvento(XmlDocument objXmlAssinado, XmlDocument objProcCanc, BLL.NFeIdent objIdent)
        {
            return GeraProc(objXmlAssinado, objProcCanc, objIdent, "procEventoNFe");
        }

        /// <summary>
        /// The signed note and its authorization reply become the nfeProc envelope.
        /// </summary>
        public XmlDocument GeraProcNFe(XmlDocument objXmlAssinado, XmlDocument objProcNFe, BLL.NFeIdent objIdent)
        {
            return GeraProc(objXmlAssinado, objProcNFe, objIdent, "nfeProc");
        }

        /// <summary>
        /// The signed voiding request and its reply become a ProcInutNFe envelope.
        /// </summary>
        public XmlDocument GeraProcInutilizacao (XmlDocument objXmlAssinado, XmlDocument objRetorno, BLL.NFeIdent objIdent)
        {
            return GeraProc (objXmlAssinado, objRetorno, objIdent, "ProcInutNFe");
        }

        private XmlDocument GeraProc(XmlDocument objXmlAssinado, XmlDocument objRetorno, BLL.NFeIdent objIdent, String root)
        {
            // Every dhRecbto whose text contains this offset gets it replaced by -03:00 before the
            // reply is copied.
            String horaChange = "+00:44";

            // local-name() finds dhRecbto in any namespace and at any depth of the reply.
            XmlNodeList nos = objRetorno.SelectNodes("//*[local-name()='dhRecbto']");
            foreach (XmlNode no in nos)
                if (no.InnerText.Contains(horaChange))
                    no.InnerText = no.InnerText.Replace(horaChange, "-03:00");

            using ( MemoryStream ms = new MemoryStream() )
            {
                XmlWriter writer = XmlWriter.Create( ms );
                writer.WriteStartDocument( true );

                writer.WriteStartElement( root, NFeXML.nameSpaceInfNFe );
                writer.WriteAttributeString( "versao", objIdent.VerProc );

                // The signed document goes in first and the reply second, both as children of the
                // chosen root and both copied whole.
                writer.WriteNode( objXmlAssinado.CreateNavigator(), true );
                writer.WriteNode( objRetorno.CreateNavigator(), true );

                writer.WriteEndElement();

                writer.WriteEndDocument();
                writer.Close();

                return streamToDocument( ms );
            }
        }
        #endregion
    }
}
