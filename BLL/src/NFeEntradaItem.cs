/*
 * Models one item of an incoming NF-e: it holds the product, quantity and tax values read from the
 * invoice XML and a link to a system produto, and from these it derives a new unit cost and sale
 * price. Callers fill the properties and may pass the ICMS and IPI XML groups to setICMS and
 * setIPI. They then set QPorEmbalagem and ObjProduto and call setCalculos, which recomputes
 * qFinal, fills tax values missing when no ICMS group was parsed, and sets Custo_novo and
 * Venda_nova. Margem_nova is derived from custo_novo and venda_nova. The get* display helpers read
 * objProduto, or return fixed labels while automatic registration is on.
 */
using System;
using System.Xml;
using System.Xml.Linq;

namespace BLL
{
    public class NFeEntradaItem
    {
        string cProd; //dCodItem no XML / ItemCodigo no banco
        string cEmbalagemSistema;
        long cEANTrib; // dCodBarEanTrib / CodigoDeBarrasTributavel /
        long cEAN; // dCodBarEan */
        decimal qCom; // dQtdeEntrada */
        decimal vUnCom; // dBaseCalculoICMS */
        decimal vProd; // dValorProduto no xml / nvalorProdutoItem no banco */
        /// <summary>
        /// Package size; multiplied by qCom to give qFinal, the quantity that divides the item
        /// total in setCalculos.
        /// </summary>
        decimal qPorEmbalagem;
        /// <summary>
        /// Has no setter of its own; only the QPorEmbalagem setter and setCalculos write it.
        /// </summary>
        decimal qFinal;
        decimal vDesc;
        decimal vUn_sistema;
        /// <summary>
        /// custo_novo and venda_nova are the two stored values behind Margem_nova, which is
        /// computed from them and never stored.
        /// </summary>
        decimal custo_novo;
        decimal venda_nova;
        //dados para salvar
        decimal qTrib; // qTributavel no XML / QuantidadeTributavel no banco
        string xProd; // dDescItem no XML / DescricaoItem no banco
        string ncm; // dCodNCM no XML / CodigoNCM no banco
        string cfop;// dCodCFOP no XML / CodigoCFOP no banco
        string uCom;// dTipoUnMedida no XML / UnidadeMedida no banco
        string cest;
        bool cadastrado;
        bool sempreVincula;
        string uTrib;

        //--- Dados de Impostos
        decimal vOutro;

        // Cod | Nome
        //---------------
        // 00  | Tributada integralmente 
        // 20  | Redução BC  
        // 40  | Isenta 
        // 41  | Com Redução BC 
        // 30  | ICMS ST 
        // 60  | ICMS ST 
        // 90  | ICMS ST
        string cstICMS;
        decimal vBC;
        decimal pICMS;
        decimal vICMS;
        decimal vBCST;
        decimal pICMSST;
        decimal vICMSST;
        decimal vICMSDeson;
        decimal vFCPST;
        /// <summary>
        /// Set to true only by setICMS; when true, setCalculos keeps the XML tax values and allows
        /// the vICMSDeson deduction.
        /// </summary>
        bool valorsXML = false;
        /// <summary>
        /// Has effect only together with valorsXML: setCalculos subtracts vICMSDeson from the cost
        /// only when both are true.
        /// </summary>
        bool subtraiICMSDeson = false;

        decimal vIPI;
        decimal alqIPI;

        /// <summary>
        /// Set when no existing produto was linked; while true, the display getters show
        /// placeholder text instead of product data.
        /// </summary>
        bool cadastroAutomatico;
        produto objProduto;

        public string CEmbalagemSistema
        {
            get
            {
                return cEmbalagemSistema;
            }

            set
            {
                cEmbalagemSistema = value;
            }
        }

        /// <summary>
        /// Prefers the taxable-unit barcode and falls back to cEAN when cEANTrib is zero or
        /// negative; e.g. cEANTrib 0 and cEAN 7891 returns 7891.
        /// </summary>
        public long getENAProd()
        {
            return cEANTrib > 0 ? cEANTrib : cEAN;
        }

        public long CEANTrib
        {
            get
            {
                return cEANTrib;
            }

            set
            {
                cEANTrib = value;
            }
        }

        public long CEAN
        {
            get
            {
                return cEAN;
            }

            set
            {
                cEAN = value;
            }
        }

        public string CProd
        {
            get
            {
                return cProd;
            }

            set
            {
                cProd = value;
            }
        }

        #region Calculadas

        public decimal Venda_nova
        {
            get
            {
                return venda_nova;
            }

            set
            {
                venda_nova = value;
            }
        }

        /// <summary>
        /// Markup of sale price over cost, as a percent rounded to two places; e.g. cost 10 and
        /// sale 13 give ((13/10)-1)*100 = 30. A zero cost returns 0 so the getter never divides by
        /// zero.
        /// </summary>
        public decimal Margem_nova
        {
            get
            {
                return custo_novo == 0 ? 0 : Math.Round(((venda_nova / custo_novo) - 1) * 100, 2);
            }
            set
            {
                // Setting a margin rewrites venda_nova from the current custo_novo, so Custo_novo
                // must be set first; e.g. cost 10 and margin 30 give 10 + 10*0.30 = 13.00.
                venda_nova = Math.Round(custo_novo + (custo_novo * (value / 100)), 2);
            }
        }

        public decimal Custo_novo
        {
            get
            {
                return custo_novo;
            }

            set
            {
                custo_novo = value;
            }
        }

        public decimal VUn_sistema
        {
            get
            {
                return vUn_sistema;
            }

            set
            {
                vUn_sistema = value;
            }
        }

        public decimal VDesc
        {
            get
            {
                return vDesc;
            }

            set
            {
                vDesc = value;
            }
        }

        public decimal QFinal
        {
            get
            {
                return qFinal;
            }
        }

        public decimal QPorEmbalagem
        {
            get
            {
                return qPorEmbalagem;
            }

            set
            {
                qPorEmbalagem = value;
                // Keeps qFinal in step with the package size; e.g. 12 per package and qCom 10 give
                // 120. Changing QCom later does not refresh it, so setCalculos recomputes it.
                qFinal = qPorEmbalagem * qCom;
            }
        }

        public decimal VProd
        {
            get
            {
                return vProd;
            }

            set
            {
                vProd = value;
            }
        }

        public decimal VUnCom
        {
            get
            {
                return vUnCom;
            }

            set
            {
                vUnCom = value;
            }
        }
        public decimal QCom
        {
            get
            {
                return qCom;
            }

            set
            {
                qCom = value;
            }
        }

        public string Cest
        {
            get
            {
                return cest;
            }

            set
            {
                cest = value;
            }
        }
        #endregion

        #region Nacionais
        public string UCom
        {
            get
            {
                return uCom;
            }

            set
            {
                uCom = value;
            }
        }

        public string Cfop
        {
            get
            {
                return cfop;
            }

            set
            {
                cfop = value;
            }
        }

        public string Ncm
        {
            get
            {
                return ncm;
            }

            set
            {
                ncm = value;
            }
        }

        public string XProd
        {
            get
            {
                return xProd;
            }

            set
            {
                xProd = value;
            }
        }

        public decimal VOutro
        {
            get
            {
                return vOutro;
            }

            set
            {
                vOutro = value;
            }
        }
        #endregion

        #region ICMS
        public string CstICMS
        {
            get
            {
                return cstICMS;
            }

            set
            {
                cstICMS = value;
            }
        }

        public decimal VBC
        {
            get
            {
                return vBC;
            }

            set
            {
                vBC = value;
            }
        }

        public decimal PICMS
        {
            get
            {
                return pICMS;
            }

            set
            {
                pICMS = value;
            }
        }

        public decimal VICMS
        {
            get
            {
                return vICMS;
            }

            set
            {
                vICMS = value;
            }
        }

        public decimal VBCST
        {
            get
            {
                return vBCST;
            }

            set
            {
                vBCST = value;
            }
        }

        public decimal PICMSST
        {
            get
            {
                return pICMSST;
            }

            set
            {
                pICMSST = value;
            }
        }

        public decimal VICMSST
        {
            get
            {
                return vICMSST;
            }

            set
            {
                vICMSST = value;
            }
        }

        public decimal VICMSDeson
        {
            get
            {
                return vICMSDeson;
            }

            set
            {
                vICMSDeson = value;
            }
        }

        /// <summary>
        /// Walks every element under the given ICMS group and copies the known tags into the
        /// fields. Unknown tags are ignored, so the same method accepts any ICMS or CSOSN variant
        /// group. A null node leaves everything unchanged and valorsXML false.
        /// </summary>
        public void setICMS(XElement node)
        {
            if (node == null) return;
            XmlReader reader = node.CreateReader();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        // CST and CSOSN share the cstICMS field, so whichever one appears in the
                        // group is stored.
                        case "CST":
                        case "CSOSN":
                            // The extra Read moves from the element start to its text node, whose
                            // Value holds the tag content.
                            reader.Read(); cstICMS = reader.Value; break;
                        // Commas are dropped and dots become commas before Convert.ToDecimal,
                        // which parses with the current culture, so a culture that uses comma
                        // decimals is expected; e.g. "1234.56" becomes "1234,56".
                        case "vBC": reader.Read(); VBC = Convert.ToDecimal(reader.Value.Replace(",", "").Replace(".", ",")); break;
                        case "pICMS": reader.Read(); PICMS = Convert.ToDecimal(reader.Value.Replace(",", "").Replace(".", ",")); break;
                        case "vICMS": reader.Read(); VICMS = Convert.ToDecimal(reader.Value.Replace(",", "").Replace(".", ",")); break;
                        case "vBCST": reader.Read(); VBCST = Convert.ToDecimal(reader.Value.Replace(",", "").Replace(".", ",")); break;
                        case "pICMSST": reader.Read(); PICMSST = Convert.ToDecimal(reader.Value.Replace(",", "").Replace(".", ",")); break;
                        case "vICMSST": reader.Read(); VICMSST = Convert.ToDecimal(reader.Value.Replace(",", "").Replace(".", ",")); break;
                        case "vFCPST": reader.Read(); VFCPST = Convert.ToDecimal(reader.Value.Replace(",", "").Replace(".", ",")); break;
                        case "vICMSDeson": reader.Read(); VICMSDeson = Convert.ToDecimal(reader.Value.Replace(",", "").Replace(".", ",")); break;
                        default: break;
                    }
                }
            }
            // Marks the tax values as coming from the XML, so setCalculos will not overwrite them
            // with derived ones.
            valorsXML = true;
        }

        #endregion

        #region IPI

        public decimal AlqIPI
        {
            get
            {
                return alqIPI;
            }
            set
            {
                alqIPI = value;
            }
        }

        public decimal VIPI
        {
            get
            {
                return vIPI;
            }
            set
            {
                vIPI = value;
            }
        }

        /// <summary>
        /// Reads only the vIPI tag from the IPI group and converts it as setICMS does. It leaves
        /// valorsXML unchanged, so parsing IPI alone does not stop setCalculos from deriving
        /// values.
        /// </summary>
        public void setIPI(XElement node)
        {
            if (node == null) return;
            XmlReader reader = node.CreateReader();
            reader = node.CreateReader();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "vIPI")
                    {
                        reader.Read();
                        VIPI = Convert.ToDecimal(reader.Value.Replace(",", "").Replace(".", ","));
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Must run after the quantities, values, tax fields and ObjProduto are set, since it reads
        /// all of them and ends by reading objProduto.
        /// </summary>
        public void setCalculos()
        {
            // Recomputed here because setting QCom does not update qFinal.
            qFinal = QCom * QPorEmbalagem;

            // Derives a missing unit price from the item total; e.g. VProd 100 and QCom 8 give
            // 12.50. A zero QCom leaves VUnCom at 0.
            if (VUnCom == 0 && QCom > 0)
            {
                VUnCom = Math.Round(VProd / QCom, 2);
            }

            // Tax values are derived only when setICMS did not parse an ICMS group.
            if (!valorsXML)
            {
                // Each side of the IPI pair fills the other: with no value, VIPI = VProd * AlqIPI
                // / 100 (100 at 5% gives 5.00); with a value, AlqIPI = VIPI / VProd * 100 (5 on
                // 100 gives 5.00).
                if (VIPI == 0)
                {
                    VIPI = Math.Round(VProd * AlqIPI / 100, 2);
                }
                else
                {
                    AlqIPI = Math.Round(VIPI / VProd * 100, 2);
                }
                // ICMS is derived only when absent, with halves rounded away from zero; e.g. base
                // 100 at 12% gives 12.00.
                if (VICMS == 0)
                {
                    VICMS = Math.Round(VBC * PICMS / 100, 2, MidpointRounding.AwayFromZero);
                }
                // The stored ST amount is the gross ST tax minus the item's own ICMS; e.g. base
                // 100 at 18% gives 18.00, and with VICMS 12.00, VICMSST becomes 6.00. The product
                // test skips this when either the base or the rate is zero.
                if (VICMSST == 0 && (VBCST * PICMSST) > 0)
                {
                    decimal vST = Math.Round(VBCST * PICMSST / 100, 2, MidpointRounding.AwayFromZero);
                    if (vST > 0)
                    {
                        VICMSST = vST - VICMS;
                    }
                }
            }

            // Unit cost is the total plus IPI, ICMS ST, FCP ST and other charges, minus the
            // discount and, optionally, ICMS deson. That sum is divided by qFinal, rounded to four
            // places and kept at 0.0001 or more; e.g. (100 + 5 + 6 - 1) / 120 = 0.9167. A zero
            // qFinal gives 0.
            Custo_novo = qFinal == 0 ? 0 : Math.Max(0.0001M, Math.Round((VProd + VIPI + VICMSST + VFCPST + VOutro - VDesc
                - (valorsXML && subtraiICMSDeson ? VICMSDeson : 0)) / qFinal, 4));
            // Starts the new sale price from the product's current price, so Margem_nova then
            // compares that price with the new cost.
            Venda_nova = objProduto.Preco_vnd_prod;
        }

        public bool CadastroAutomatico
        {
            get
            {
                return cadastroAutomatico;
            }

            set
            {
                cadastroAutomatico = value;
            }
        }

        public produto ObjProduto
        {
            get
            {
                return objProduto;
            }

            set
            {
                // A null assignment switches to automatic registration with an empty new produto,
                // but only once; if automatic registration is already on, the existing objProduto
                // is kept.
                if (value == null)
                {
                    if (!cadastroAutomatico)
                    {
                        cadastroAutomatico = true;
                        objProduto = new produto();
                    }
                }
                else
                {
                    // Linking a real product always turns automatic registration off.
                    cadastroAutomatico = false;
                    objProduto = value;
                }
            }
        }

        public decimal VFCPST
        {
            get
            {
                return vFCPST;
            }

            set
            {
                vFCPST = value;
            }
        }

        public decimal QTrib
        {
            get
            {
                return qTrib;
            }

            set
            {
                qTrib = value;
            }
        }

        public string UTrib
        {
            get
            {
                return uTrib;
            }

            set
            {
                uTrib = value;
            }
        }

        public bool Cadastrado
        {
            get
            {
                return cadastrado;
            }

            set
            {
                cadastrado = value;
            }
        }

        public bool SempreVincula
        {
            get
            {
                return sempreVincula;
            }

            set
            {
                sempreVincula = value;
            }
        }

        public bool SubtraiICMSDeson
        {
            get
            {
                return subtraiICMSDeson;
            }
            set
            {
                subtraiICMSDeson = value;
            }
        }

        public string getCodigo()
        {
            // Shows a placeholder while an automatically registered product has no code yet;
            // otherwise returns the product code as text.
            return cadastroAutomatico && objProduto.Cod_prod == 0 ? "Próximo código" : objProduto.Cod_prod.ToString();
        }

        public string getCodAux()
        {
            return objProduto.Cod_aux;
        }

        public string getDescricao()
        {
            // This getter and getUnidade ignore objProduto while cadastroAutomatico is true and
            // return fixed labels; getCodAux always reads objProduto.
            return cadastroAutomatico ? "Cadastro automático" : objProduto.Desc_final_prod;
        }

        public string getUnidade()
        {
            return cadastroAutomatico ? "Un" : objProduto.Uni_prod;
        }
    }
}
