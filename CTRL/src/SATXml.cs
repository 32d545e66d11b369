using BLL;
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using CustomControls;
using System.Text;

namespace CTRL {
    /// <summary>
    /// Builds the XML sent to the fiscal device for a sale and for cancelling the last sale. The
    /// layout version passed to the constructor decides whether version-specific tags such as CEST
    /// are written.
    /// </summary>
    public class SATXml : NFXml {
        public const string V008 = "0.08";
        public const string V007 = "0.07";
        string versao;
        string desenvolvedorCNPJ, signAC, numeroCaixa, emitCNPJ, emitIE, emitIM;
        XmlWriterSettings xmlWriterSettings;

        public SATXml(string versao, string signAC, string numeroCaixa, cliente objEmit) {
            // In development mode with SATDesenvolvedor.txt present, the issuer and developer data
            // come from that file instead of the registered client. The file must hold at least
            // four lines, in the order CNPJ, IE, IM, developer CNPJ, or indexing throws.
            if(Configuracao.DESENVOLVIMENTO && File.Exists("SATDesenvolvedor.txt")) {
                // Splitting on '\r' leaves the '\n' of CRLF line endings at the start of the next
                // entry, so every value read below is trimmed.
                string[] dados = File.ReadAllText("SATDesenvolvedor.txt").Split('\r');
 
                this.emitCNPJ = dados[0].Trim();
                this.emitIE = dados[1].Trim();
                this.emitIM = dados[2].Trim();

                this.desenvolvedorCNPJ = dados[3].Trim();
                this.signAC = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT";
            }
            else {
                this.emitCNPJ = objEmit.Cpf_cli;
                this.emitIE = objEmit.Rg_cli;
                this.emitIM = objEmit.Im_cli;
                // The developer CNPJ sent in the ide block depends on the configuration flag, not
                // on the client record.
                this.desenvolvedorCNPJ = Configuracao.caixaSATCNPJWeltalor ? Configuracao.CNPJ_WELTALOR : Configuracao.CNPJ_DORBELIA;
                this.signAC = signAC.Trim();
            }
            
            // Checked after both branches, so an empty signature read from configuration stops
            // construction before any XML is built.
            if(string.IsNullOrEmpty(this.signAC))
                throw new Exception("Assinatura digital do SAT não está preenchida.");
            
            this.versao = versao;
            //O menor numero de caixa é o 001
            this.numeroCaixa = numeroCaixa.PadLeft(3, '0');

            // No indentation, so the XML carries no whitespace between tags, and it is encoded as
            // UTF-8.
            this.xmlWriterSettings = new XmlWriterSettings();
            this.xmlWriterSettings.Indent = false;
            this.xmlWriterSettings.Encoding = Encoding.UTF8;
        }
        #region Gera XML
        /// <summary>
        /// Gera XML de solicitação de envio de dados de venda - EnviarDadosVenda()
        /// </summary>
        /// <param name="objMov">Controle de movimento principal do SAT</param>
        /// <returns>XML conforme Anexo V - Layout dos arquivos válidos para envio ao SAT na versão 007</returns>
        public XmlDocument venda(movimento objMov) {
            // Written into memory and then loaded back as an XmlDocument. The writer is closed
            // before the stream is read so that all buffered output reaches the stream.
            using(var ms = new MemoryStream()) {
                XmlWriter objXmlWriter = XmlWriter.Create(ms, xmlWriterSettings);

                objXmlWriter.WriteStartDocument();
                objXmlWriter.WriteStartElement("CFe");

                //Schema: CFe
                objXmlWriter.WriteStartElement("infCFe");
                // The versao passed to the constructor goes into versaoDadosEnt and also controls
                // whether CEST is written for each item.
                objXmlWriter.WriteAttributeString("versaoDadosEnt", versao);

                writeIdentificacao(objXmlWriter);

                //Schema: emit
                writeEmitente(objXmlWriter);

                //Schema: dest
                writeDestinatario(objMov.ObjPedido, objMov.ObjCliente, objXmlWriter, true);

                //Schema: entrega
                if(objMov.ObjCliente != null && objMov.ObjCliente.PreencheEnderecoNFe)
                    writeEnderecoEntrega(objMov.ObjCliente, objXmlWriter);

                //Schema: det
                writeItens(objMov.ObjPedido, objXmlWriter);

                //Schema: total
                writeTotal(objMov.ObjPedido, objXmlWriter);

                //Schema: pgto
                writePagamentos(objMov.getPagamentosNotaFiscal(), objXmlWriter);

                //Schema: infAdic
                writeInformacoesAdicionais(objMov, objXmlWriter);

                // Elements are closed in reverse order of opening, infCFe first and then CFe.
                objXmlWriter.WriteEndElement(); //</infCFe>
                objXmlWriter.WriteEndElement(); //</CFe>
                objXmlWriter.WriteEndDocument();

                objXmlWriter.Close();

                return streamToDocument(ms);
            }
        }

        /// <summary>
        /// Gera XML de solicitação de cancelamento de dados de venda - CancelarUltimaVenda()
        /// </summary>
        /// <param name="objMov">Controle de movimento principal do SAT</param>
        /// <returns>XML conforme Anexo I - Anexo II Layout dos arquivos válidos para cancelamento na versão 005</returns>
        public XmlDocument cancelamento(movimento objMov) {
            // This writer uses the default settings instead of xmlWriterSettings, so the
            // cancellation XML may differ from the sale XML in encoding and indentation.
            using(var ms = new MemoryStream()) {
                XmlWriter objXmlWriter = XmlWriter.Create(ms);

                objXmlWriter.WriteStartDocument();
                objXmlWriter.WriteStartElement("CFeCanc");

                //Schema: infCFe
                objXmlWriter.WriteStartElement("infCFe");
                // The access key of the sale being cancelled goes in chCanc, so the order must
                // already carry its CFe data.
                objXmlWriter.WriteAttributeString("chCanc", objMov.ObjPedido.ObjCFe.ChaveConsulta);

                writeIdentificacao(objXmlWriter);

                // emit, total and infAdic are written as empty elements. The cancellation layout
                // expects these elements to be present even though they have no content.
                objXmlWriter.WriteStartElement("emit"); //node vazia
                objXmlWriter.WriteEndElement(); //</emit>

                //Schema: dest
                writeDestinatario(objMov.ObjPedido, objMov.ObjCliente, objXmlWriter, false);

                objXmlWriter.WriteStartElement("total"); //node vazia
                objXmlWriter.WriteEndElement(); //</total>

                //Schema: infAdic
                objXmlWriter.WriteStartElement("infAdic"); //node vazia
                objXmlWriter.WriteEndElement(); //</infAdic>

                objXmlWriter.WriteEndElement(); //</infCFe>
                objXmlWriter.WriteEndElement(); //</CFeCanc>
                objXmlWriter.WriteEndDocument();

                objXmlWriter.Close();

                return streamToDocument(ms);
            }
        }

        /// <summary>
        /// Builds a test sale: five lines of the given product at price 1, with quantities from
        /// 0.124 to 0.1252. Fractional quantities like these exercise how quantity times price is
        /// rounded. The product passed in has its sale price changed to 1.
        /// </summary>
        public XmlDocument testeFimAFim(produto objProd) {
            decimal[] valores = new decimal[] { 0.124M, 0.187M, 0.175M, 0.165M, 0.1252M };
            var objMov = new movimento(1, string.Empty);

            objMov.ObjPedido = new pedido();
            
            objProd.Preco_vnd_prod = 1;

            for(int i = 0; i < valores.Length; i++)
                objMov.ObjPedido.setAddItem(new item(objProd, null, valores[i], 0, string.Empty, false, 1, null));

            // A single cash payment covers the whole order total, so payments match the total.
            objMov.addPagamento(new movimento_moeda(new moeda("1", "Dinheiro", "01"), objMov.getTotalConta()));

            return venda(objMov);
        }

        /// <summary>
        /// Solução de contorno para poder colocar as informações de desenvolvimento no XML no momento
        /// de venda na SAT
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public string vendaDesenvolvimento(string xml) {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);

            xmlDoc.SelectSingleNode("CFe/infCFe/ide/CNPJ").InnerText = "11222333000181";
            xmlDoc.SelectSingleNode("CFe/infCFe/ide/signAC").InnerText = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT";

            xmlDoc.SelectSingleNode("CFe/infCFe/emit/CNPJ").InnerText = "99888777000166";
            XmlNode node = xmlDoc.SelectSingleNode("CFe/infCFe/emit/IE");
            node.InnerText = "123456789012";

            XmlNode im = xmlDoc.CreateNode(XmlNodeType.Element, "IM", null);
            im.InnerText = "123123";
            // IM is placed right after IE to keep the element order of emit, the same order
            // writeEmitente produces.
            xmlDoc.SelectSingleNode("CFe/infCFe/emit").InsertAfter(im, node);

            using(var sw = new StringWriter()) {
                using(var xw = XmlWriter.Create(sw)) {
                    xmlDoc.WriteTo(xw);
                    xw.Flush();
                    return sw.GetStringBuilder().ToString();
                }
            }
        }
        #endregion

        #region Funções Gerais
        protected void writeIdentificacao(XmlWriter objXmlWriter) {
            objXmlWriter.WriteStartElement("ide");
            // The order CNPJ, signAC, numeroCaixa inside ide follows the layout.
            objXmlWriter.WriteElementString("CNPJ", this.desenvolvedorCNPJ); //CNPJ do desenvolvedor da aplicação
            objXmlWriter.WriteElementString("signAC", this.signAC);
            objXmlWriter.WriteElementString("numeroCaixa", this.numeroCaixa);
            objXmlWriter.WriteEndElement();
        }

        protected void writeEmitente(XmlWriter objXmlWriter) {
            objXmlWriter.WriteStartElement("emit");
            objXmlWriter.WriteElementString("CNPJ", emitCNPJ);
            objXmlWriter.WriteElementString("IE", emitIE);

            // IM is optional and is left out entirely when empty, rather than written as an empty
            // tag.
            if(!string.IsNullOrEmpty(emitIM))
                objXmlWriter.WriteElementString("IM", emitIM);

            objXmlWriter.WriteElementString("cRegTribISSQN", "1"); //1 - Microempresa Municipal
            objXmlWriter.WriteElementString("indRatISSQN", "N"); //S - Sim, N - Não
            objXmlWriter.WriteEndElement();
        }

        protected void writeDestinatario(pedido objPedido, cliente objCliente, XmlWriter objXmlWriter, bool venda) {
            objXmlWriter.WriteStartElement("dest");

            // The buyer is identified only on a sale and only when a document number exists.
            // Otherwise dest is written empty.
            if(venda && !string.IsNullOrEmpty(objPedido.Cpf_cnpj)) {
                // Values shorter than 13 characters go out as CPF, others as CNPJ. For example, an
                // 11-digit number is a CPF and a 14-digit number is a CNPJ. Formatted values with
                // punctuation are measured by their full length.
                if(objPedido.Cpf_cnpj.Length < 13)
                    objXmlWriter.WriteElementString("CPF", objPedido.Cpf_cnpj);
                else
                    objXmlWriter.WriteElementString("CNPJ", objPedido.Cpf_cnpj);

                if(objCliente != null)
                    objXmlWriter.WriteElementString("xNome", formataString(objCliente.Nome_cli));
            }

            objXmlWriter.WriteEndElement();
        }

        protected void writeEnderecoEntrega(cliente objCliente, XmlWriter objXmlWriter) {
            writeEndereco(objCliente.Endereco_cli, objCliente.Num_end_cli, objCliente.Comp_cli, objCliente.Bairro_cli, objCliente.Cidade_cli, objCliente.Estado_cli, objXmlWriter);
        }

        protected void writeEndereco(string xLgr, string nro, string xCpl, string xBairro, string xMun, string UF, XmlWriter objXmlWriter) {
            //Schema: entrega
            objXmlWriter.WriteStartElement("entrega");
            // Each field is cut to the layout's maximum length and padded with spaces up to a
            // minimum length. For example, a street name "Av" becomes "Av   ".
            objXmlWriter.WriteElementString("xLgr", formataString(xLgr, 60).PadRight(5));
            objXmlWriter.WriteElementString("nro", formataString(nro, 60).PadRight(3));
            // xCpl is skipped only for an exact empty string. A null value still reaches
            // formataString.
            if(xCpl != string.Empty)
                objXmlWriter.WriteElementString("xCpl", formataString(xCpl, 60).PadRight(5));
            objXmlWriter.WriteElementString("xBairro", formataString(xBairro, 60).PadRight(5));
            objXmlWriter.WriteElementString("xMun", formataString(xMun, 60).PadRight(5));
            objXmlWriter.WriteElementString("UF", formataString(UF, 2).PadRight(2));

            objXmlWriter.WriteEndElement(); //</entrega>
        }

        /// <summary>
        /// Itens de venda
        /// </summary>
        /// <param name="objPedido">Pedido do movimento do SAT</param>
        /// <param name="objXmlWriter"></param>
        protected void writeItens(pedido objPedido, XmlWriter objXmlWriter) {
            // When the order has a service charge, it is added as an extra "Gorjeta" item with
            // code 0 and its own tax setup. This adds it to the list returned by getItens_NF.
            List<item> itens = objPedido.getItens_NF();
            decimal servico = objPedido.getServico();
            if(servico > 0) {
                item itemServico = new item();

                itemServico.Cod_prod = 0;
                itemServico.Desc_prod = "Gorjeta";
                itemServico.Unidade_it = "Un";
                itemServico.Valor_venda_it = servico;
                itemServico.ObjFisco = Configuracao.getFiscoGorjetaSAT();
                itemServico.setQuantidade(1);
                itens.Add(itemServico);
            }

            for(int i = 0; i < itens.Count; i++) { //itens
                item objItem = itens[i];
                objXmlWriter.WriteStartElement("det");
                //Schema: det
                objXmlWriter.WriteAttributeString("nItem", (i + 1).ToString());

                writeProduto(objItem, objXmlWriter);

                //Schema: imposto
                writeProdutoImposto(objXmlWriter, objItem);

                objXmlWriter.WriteEndElement(); //</det>
            }
        }

        /// <summary>
        /// Produto
        /// </summary>
        /// <param name="objItem"></param>
        /// <param name="objXmlWriter"></param>
        protected void writeProduto(item objItem, XmlWriter objXmlWriter) {
            //Schema: prod
            objXmlWriter.WriteStartElement("prod");
            objXmlWriter.WriteElementString("cProd", objItem.Cod_prod.ToString());

            string getEAN = objItem.getEAN();
            // No cEAN is written when the barcode is empty or is the "SEM GTIN" marker.
            if(!getEAN.Equals(string.Empty) && !getEAN.Equals("SEM GTIN"))
                objXmlWriter.WriteElementString("cEAN", getEAN);

            objXmlWriter.WriteElementString("xProd", formataString(objItem.Desc_prod, 120));
            objXmlWriter.WriteElementString("NCM", objItem.ObjFisco.ObjNCM.Codigo);

            //CEST - Apenas XMLs 008+
            if(this.versao == V008 && !string.IsNullOrEmpty(objItem.ObjFisco.ObjICMS.Cest))
                objXmlWriter.WriteElementString("CEST", objItem.ObjFisco.ObjICMS.Cest);

            objXmlWriter.WriteElementString("CFOP", objItem.ObjFisco.Cfop_estadual);
            objXmlWriter.WriteElementString("uCom", objItem.Unidade_it);
            // Quantity is written with four decimals and the unit price with two, for example
            // 0.1252 and 1.00.
            objXmlWriter.WriteElementString("qCom", util.FormtaBD(objItem.Qtd_it, "0.0000"));
            objXmlWriter.WriteElementString("vUnCom", util.FormtaBD(objItem.getValorUnitario(), "0.00"));
            objXmlWriter.WriteElementString("indRegra", "A");

            // A negative item adjustment becomes vDesc and a positive one becomes vOutro. When one
            // tag is present, its counterpart is written as 0.00. Nothing is written when the
            // adjustment is zero.
            if(objItem.Valor_alt_it != 0) {
                if(objItem.Valor_alt_it < 0) {
                    objXmlWriter.WriteElementString("vDesc", util.FormtaBD(-objItem.Valor_alt_it));
                    objXmlWriter.WriteElementString("vOutro", "0.00");
                }
                else {
                    objXmlWriter.WriteElementString("vDesc", "0.00");
                    objXmlWriter.WriteElementString("vOutro", util.FormtaBD(objItem.Valor_alt_it));
                }
            }

            List<KeyValuePair<string, string>> detalhes = new List<KeyValuePair<string, string>>();
            if(!string.IsNullOrEmpty(objItem.ObjFisco.Codigo_anp)) {
                // Only the first field of a ';'-separated ANP code is reported.
                string[] vetAnp = objItem.ObjFisco.Codigo_anp.Split(';');
                detalhes.Add(new KeyValuePair<string, string>("Cod. Produto ANP", vetAnp[0]));
            }
            
            // Items with ICMS CST 61 are tagged in obsFiscoDet, because writeICMS61 reports them
            // under a different group.
            if(objItem.ObjFisco.ObjICMS.CST == "61") {
                detalhes.Add(new KeyValuePair<string, string>("CST", "61"));
            }

            foreach(KeyValuePair<string, string> detalhe in detalhes) {
                objXmlWriter.WriteStartElement("obsFiscoDet");
                objXmlWriter.WriteAttributeString("xCampoDet", detalhe.Key);
                objXmlWriter.WriteElementString("xTextoDet", detalhe.Value);
                objXmlWriter.WriteEndElement();
            }
            
            objXmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Totais da NF
        /// </summary>
        /// <param name="objPed">Pedido do movimento do SAT</param>
        /// <param name="objXmlWriter"></param>
        protected void writeTotal(pedido objPed, XmlWriter objXmlWriter) {
            //Schema: total
            objXmlWriter.WriteStartElement("total");

            //Lista o valor do desconto/acréscimo na tag de descAcrEntr conforme normativa do CFop na nota:
            //(http://www.fazenda.pr.gov.br/arquivos/File/VersCFOP_JAN_2015.pdf)
            writeDescontoAcrescimo(objPed, objXmlWriter);

            objXmlWriter.WriteElementString("vCFeLei12741", util.FormtaBD(objPed.getTotalTributos()));

            objXmlWriter.WriteEndElement(); //</total>
        }

        /// <summary>
        /// Valores de desconto e acréscimo no momento da venda
        /// </summary>
        /// <param name="objPed">Pedido</param>
        /// <param name="objXmlWriter"></param>
        protected void writeDescontoAcrescimo(pedido objPed, XmlWriter objXmlWriter) {
            // A negative order adjustment is a subtotal discount, written as a positive amount. A
            // positive one is a surcharge. No DescAcrEntr block is written when the adjustment is
            // zero.
            if(objPed.Valor_alt_ped != 0) {
                objXmlWriter.WriteStartElement("DescAcrEntr");

                if(objPed.Valor_alt_ped < 0)
                    objXmlWriter.WriteElementString("vDescSubtot", util.FormtaBD(-objPed.Valor_alt_ped));
                else
                    objXmlWriter.WriteElementString("vAcresSubtot", util.FormtaBD(objPed.Valor_alt_ped));

                objXmlWriter.WriteEndElement(); //</descAcrEntr>
            }
        }

        /// <summary>
        /// Lista de pagamentos
        /// </summary>
        /// <param name="objListPagamento">Lista de pagamentos</param>
        /// <param name="objXmlWriter"></param>
        protected void writePagamentos(List<movimento_moeda> objListPagamento, XmlWriter objXmlWriter) {
            objXmlWriter.WriteStartElement("pgto");

            // The pgto block is written even when the payment list is empty.
            foreach(movimento_moeda objMm in objListPagamento) {
                writePagamento(objMm, objXmlWriter);
            }

            objXmlWriter.WriteEndElement(); //</pgto>
        }

        /// <summary>
        /// Pagamento
        /// </summary>
        /// <param name="objPagamento"></param>
        /// <param name="objXmlWriter"></param>
        protected void writePagamento(movimento_moeda objPagamento, XmlWriter objXmlWriter) {
            //Schema: MP
            objXmlWriter.WriteStartElement("MP");
            objXmlWriter.WriteElementString("cMP", objPagamento.ObjMoeda.Cod_sat);
            objXmlWriter.WriteElementString("vMP", util.FormtaBD(objPagamento.Valor));
            objXmlWriter.WriteEndElement(); //</MP>
        }

        /// <summary>
        /// Informações adicionais da venda - Para controle é gerado um resumo com a soma de quantidades e valores de produtos
        /// </summary>
        /// <param name="objMov">Controle de movimento do SAT</param>
        /// <param name="objXmlWriter"></param>
        protected void writeInformacoesAdicionais(movimento objMov, XmlWriter objXmlWriter) {
            //Schema: infAdic
            objXmlWriter.WriteStartElement("infAdic");
            objXmlWriter.WriteElementString("infCpl", Configuracao.getInfoSAT(objMov));
            objXmlWriter.WriteEndElement(); //</infAdic>
        }
        #endregion

        #region Impostos
        protected void writeProdutoImposto(XmlWriter objXmlWriter, item objItem) {
            //Schema: imposto
            objXmlWriter.WriteStartElement("imposto");
            // The approximate tax total goes in first, before the ICMS, PIS and COFINS groups.
            objXmlWriter.WriteElementString("vItem12741", util.FormtaBD(objItem.getTributosTotais()));

            try {
                // The tax base must be set before the groups are written, because PIS and COFINS
                // read VBC from it.
                objItem.ObjFisco.setVBC(objItem.Total_alt_it, objItem, null);

                writeImpostoICMS(objXmlWriter, objItem);
                writeImpostoPIS(objXmlWriter, objItem);
                writeImpostoCOFINS(objXmlWriter, objItem);
            }
            catch(Exception ex) {
                // Rethrown with the product code and description so a cadastral error can be
                // found. The original exception type and stack trace are not kept.
                throw new Exception("Código: " + objItem.Cod_prod.ToString() + "\r\n" + objItem.Desc_prod + "\r\n" + ex.Message);
            }

            objXmlWriter.WriteEndElement(); //</imposto>
        }

        private void writeImpostoICMS(XmlWriter objXmlWriter, item objItem) {
            ICMS objICMS = objItem.ObjFisco.ObjICMS;

            //Schema: ICMS
            objXmlWriter.WriteStartElement("ICMS");
            switch(objICMS.CST) {
               case "00":
               case "90":
                   this.writeICMS00(objXmlWriter, objICMS.Origem, objICMS.CST, util.FormtaBD(objICMS.PICMS));
                   break;
                case "20":
                   // CST 20 is written in the ICMS00 group using the effective rate, not the
                   // nominal PICMS.
                   this.writeICMS00(objXmlWriter, objICMS.Origem, objICMS.CST, util.FormtaBD(objICMS.SAT_AliquotaEfetiva()));
                   break;
                case "40":
                case "41":
                case "60":
                    writeICMS40(objXmlWriter, objICMS.Origem, objICMS.CST);
                    break;
                case "61":
                    writeICMS61(objXmlWriter, objICMS.Origem);
                    break;
                case "102":
                case "300":
                case "400":
                case "500":
                    writeICMSSN102(objXmlWriter, objICMS.Origem, objICMS.CST);
                    break;
                    
                case "900":
                    writeICMSSN900(objXmlWriter, objICMS.Origem, objICMS.CST, util.FormtaBD(objICMS.PICMS));
                    break;

                default:
                    // Any CST not listed here stops the whole sale XML.
                    throw new Exception("ICMS '" + objICMS.CST + "' não suportado pelo SAT");
            }

            objXmlWriter.WriteEndElement(); //</ICMS>
        }

        private void writeICMS00(XmlWriter objXmlWriter, string origem, string CST, string pICMS) {
            objXmlWriter.WriteStartElement("ICMS00");
            objXmlWriter.WriteElementString("Orig", origem);
            objXmlWriter.WriteElementString("CST", CST);
            objXmlWriter.WriteElementString("pICMS", pICMS);
            objXmlWriter.WriteEndElement(); //</ICMS00>
        }

        private void writeICMS40(XmlWriter objXmlWriter, string origem, string CST) {
            objXmlWriter.WriteStartElement("ICMS40");
            objXmlWriter.WriteElementString("Orig", origem);
            objXmlWriter.WriteElementString("CST", CST);
            objXmlWriter.WriteEndElement(); //</ICMS40>
        }

        private void writeICMS61(XmlWriter objXmlWriter, string origem) {
            // CST 61 is reported with a zero rate, as ICMS00/90 under the normal tax regime or as
            // ICMSSN900/900 otherwise.
            if(Configuracao.objUser.getRegimeNormal())
                this.writeICMS00(objXmlWriter, origem, "90", "0.00");
            else
                this.writeICMSSN900(objXmlWriter, origem, "900", "0.00");
        }

        private void writeICMSSN102(XmlWriter objXmlWriter, string origem, string CSOSN) {
            objXmlWriter.WriteStartElement("ICMSSN102");
            objXmlWriter.WriteElementString("Orig", origem);
            objXmlWriter.WriteElementString("CSOSN", CSOSN);
            objXmlWriter.WriteEndElement(); //</ICMSSN102>
        }

        private void writeICMSSN900(XmlWriter objXmlWriter, string origem, string CSOSN, string pICMS) {
            objXmlWriter.WriteStartElement("ICMSSN900");
            objXmlWriter.WriteElementString("Orig", origem);
            objXmlWriter.WriteElementString("CSOSN", CSOSN);
            objXmlWriter.WriteElementString("pICMS", pICMS);
            objXmlWriter.WriteEndElement(); //</ICMSSN900>
        }

        private void writeImpostoPIS(XmlWriter objXmlWriter, item objItem) {
            PIS objPIS = objItem.ObjFisco.ObjPIS;

            //Schema: PIS
            objXmlWriter.WriteStartElement("PIS");
            switch(objPIS.CST) {
                case "01":
                case "02":
                case "05":
                    // The rate is stored as a percentage and written as a fraction with four
                    // decimals. For example, 1.65 becomes 0.0165.
                    writePISAliq(objXmlWriter, objPIS.CST, util.FormtaBD(objPIS.VBC), util.FormtaBD(objPIS.PPIS / 100, "0.0000"));
                    break;
                case "04":
                case "06":
                case "07":
                case "08":
                case "09":
                    writePISNT(objXmlWriter, objPIS.CST);
                    break;
                case "49":
                    writePISSN(objXmlWriter, objPIS.CST);
                    break;
                case "99":
                    writePISOutr(objXmlWriter, objPIS.CST, util.FormtaBD(objPIS.VBC), util.FormtaBD(objPIS.PPIS / 100, "0.0000"));
                    break;

                default:
                    throw new Exception("PIS '" + objPIS.CST + "' não suportado pelo SAT");
            }

            objXmlWriter.WriteEndElement(); //</PIS>
        }

        private void writePISAliq(XmlWriter objXmlWriter, string CST, string vBC, string pPIS) {
            objXmlWriter.WriteStartElement("PISAliq");
            objXmlWriter.WriteElementString("CST", CST);
            objXmlWriter.WriteElementString("vBC", vBC);
            objXmlWriter.WriteElementString("pPIS", pPIS);
            objXmlWriter.WriteEndElement(); //</PISAliq>
        }

        private void writePISNT(XmlWriter objXmlWriter, string CST) {
            objXmlWriter.WriteStartElement("PISNT");
            objXmlWriter.WriteElementString("CST", CST);
            objXmlWriter.WriteEndElement(); //</PISNT>
        }

        private void writePISSN(XmlWriter objXmlWriter, string CST) {
            //Eba, CST do PIS Simples Nacional é identico ao de PISNT S2
            objXmlWriter.WriteStartElement("PISSN");
            objXmlWriter.WriteElementString("CST", CST);
            objXmlWriter.WriteEndElement(); //</PISSN>
        }

        private void writePISOutr(XmlWriter objXmlWriter, string CST, string vBC, string pPIS) {
            objXmlWriter.WriteStartElement("PISOutr");
            objXmlWriter.WriteElementString("CST", CST);
            objXmlWriter.WriteElementString("vBC", vBC);
            objXmlWriter.WriteElementString("pPIS", pPIS);
            objXmlWriter.WriteEndElement(); //</PISOutr>
        }

        private void writeImpostoCOFINS(XmlWriter objXmlWriter, item objItem) {
            COFINS objCOFINS = objItem.ObjFisco.ObjCOFINS;

            //Schema: COFINS
            objXmlWriter.WriteStartElement("COFINS");

            switch(objCOFINS.CST) {
                case "01":
                case "02":
                case "05":
                    // As with PIS, 7.6 percent is written as 0.0760.
                    writeCOFINSAliq(objXmlWriter, objCOFINS.CST, util.FormtaBD(objCOFINS.VBC), util.FormtaBD(objCOFINS.PCOFINS / 100, "0.0000"));
                    break;
                case "04":
                case "06":
                case "07":
                case "08":
                case "09":
                    writeCOFINSNT(objXmlWriter, objCOFINS.CST);
                    break;
                case "49":
                    writeCOFINSSN(objXmlWriter, objCOFINS.CST);
                    break;
                case "99":
                    writeCOFINSOutr(objXmlWriter, objCOFINS.CST, util.FormtaBD(objCOFINS.VBC), util.FormtaBD(objCOFINS.PCOFINS / 100, "0.0000"));
                    break;

                default:
                    throw new Exception("COFINS '" + objCOFINS.CST + "' não suportado pelo SAT");
            }

            objXmlWriter.WriteEndElement(); //</COFINS>
        }

        private void writeCOFINSAliq(XmlWriter objXmlWriter, string CST, string vBC, string pCOFINS) {
            objXmlWriter.WriteStartElement("COFINSAliq");
            objXmlWriter.WriteElementString("CST", CST);
            objXmlWriter.WriteElementString("vBC", vBC);
            objXmlWriter.WriteElementString("pCOFINS", pCOFINS);
            objXmlWriter.WriteEndElement(); //</COFINSAliq>
        }

        private void writeCOFINSNT(XmlWriter objXmlWriter, string CST) {
            objXmlWriter.WriteStartElement("COFINSNT");
            objXmlWriter.WriteElementString("CST", CST);
            objXmlWriter.WriteEndElement(); //</COFINSNT>
        }

        private void writeCOFINSSN(XmlWriter objXmlWriter, string CST) {
            //Eba, CST do COFINS Simples Nacional é identico ao de COFINSNT S2
            objXmlWriter.WriteStartElement("COFINSSN");
            objXmlWriter.WriteElementString("CST", CST);
            objXmlWriter.WriteEndElement(); //</COFINSSN>
        }

        private void writeCOFINSOutr(XmlWriter objXmlWriter, string CST, string vBC, string pCOFINS) {
            objXmlWriter.WriteStartElement("COFINSOutr");
            objXmlWriter.WriteElementString("CST", CST);
            objXmlWriter.WriteElementString("vBC", vBC);
            objXmlWriter.WriteElementString("pCOFINS", pCOFINS);
            objXmlWriter.WriteEndElement(); //</COFINSOutr>
        }

        
        #endregion
    }
}
