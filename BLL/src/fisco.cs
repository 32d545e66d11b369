/*
 * Holds the tax settings of one invoice item (NCM rates, ICMS, IPI, PIS and COFINS data, fiscal
 * operation codes and item codes) and computes the item's taxes from them. An instance is built
 * from loose strings or a database row, and can also take manually entered values through
 * destacaManual; normalizaImposto fills in missing codes. Insert, getInsertNFe and getUpdate turn
 * the current state into SQL fragments. setVBC stores the base value and links every fiscoCalc
 * calculator back to this instance, and each link runs that calculator's destaca. The static
 * CClassTrib is shared by every instance and decides at construction time whether the three CBS
 * calculators exist.
 */
namespace BLL
{
    using System;
    using System.Data;

    /// <summary>
    /// Contém informações fiscais e calcula impostos da NF-e
    /// </summary>
    public class fisco
    {
        /// <summary>
        /// Shared across all instances; the constructor reads it once, so changing it affects only
        /// fisco objects created afterwards, and a null value leaves the three CBS calculators null
        /// for those objects.
        /// </summary>
        static ClassificacoesTributarias cClassTrib = null;

        /// <summary>
        /// Referência a NF-e que faz parte
        /// </summary>
        private nfe objNFe;

        /// <summary>
        /// Referência ao item que faz parte
        /// </summary>
        private item objItem;

        /// <summary>
        /// NCM code and its state and federal rates; Insert and getUpdate read ObjNCM without a
        /// null check, so it must be set before either is called.
        /// </summary>
        private ncm objNCM;

        /// <summary>
        /// Indica se o sistema deverá calcular impostos
        /// </summary>
        private bool automatico;

        /// <summary>
        /// Valor da Base de Calculo
        /// </summary>
        private decimal vBC;

        /// <summary>
        /// The three calculators share the CBS class and differ only in the PCBS and PRedAliq
        /// values the constructor gives them; they are null unless CClassTrib was set before
        /// construction.
        /// </summary>
        private CBS objIBSUF;
        private CBS objIBSMun;
        private CBS objCBS;

        /// <summary>
        /// ICMS propriamente dito da CST
        /// </summary>
        private ICMS objICMS;

        /// <summary>
        /// IPI propriamente dito da CST
        /// </summary>
        private IPI objIPI;

        /// <summary>
        /// PIS propriamente dito da CST
        /// </summary>
        private PIS objPIS;

        /// <summary>
        /// COFINS propriamente dito da CST
        /// </summary>
        private COFINS objCOFINS;

        /// <summary>
        /// codigo cfop estadual
        /// </summary>
        private string cfop_estadual;

        /// <summary>
        /// codigo cfop federal
        /// </summary>
        private string cfop_federal;

        /// <summary>
        /// Codigo de produto para venda de combustível
        /// </summary>
        private string codigo_anp;

        /// <summary>
        /// Código de Benefício Fiscal na UF aplicado ao item
        /// </summary>
        private string codigo_beneficio;

        /// <summary>
        /// Indica se o item foi produzido em escala relevante
        /// </summary>
        private string ind_escala;

        /// <summary>
        /// CNPJ do Fabricante
        /// </summary>
        private string cnpj_fab;

        /// <summary>
        /// INFORMAÇÕES INDISPENSÁVEIS
        /// </summary>
        public static ClassificacoesTributarias CClassTrib
        {
            // Static, so the value is process-wide rather than per invoice; setting it does not
            // change instances already built.
            get { return fisco.cClassTrib; }

            set { fisco.cClassTrib = value; }
        }

        /// <summary>
        /// Retorna a NF-e a qual a instancia de fisco esta ligada
        /// </summary>
        /// <value>nfe na qual a instancia de fisco esta ligada</value>
        public nfe ObjNFe
        {
            // Null until setVBC stores the invoice.
            get { return this.objNFe; }
        }

        /// <summary>
        /// Retorna o item a qual a instacia de fisco esta ligada
        /// </summary>
        public item ObjItem
        {
            // Null until setVBC stores the item.
            get { return this.objItem; }
        }

        public ncm ObjNCM
        {
            get { return this.objNCM; }
            set { this.objNCM = value; }
        }

        /// <summary>
        /// True unless destacaManual sets it false; when false, setVBC keeps the base already
        /// parsed by destacaManual instead of overwriting it.
        /// </summary>
        public bool Automatico
        {
            get { return this.automatico; }
            set { this.automatico = value; }
        }

        /// <summary>
        /// Base de Calculo da CST
        /// </summary>
        public decimal VBC
        {
            // Stays 0 until setVBC runs in automatic mode or destacaManual parses a value;
            // CBS.VBC_IBS_CBS and fiscoCalc.VBC both start from it.
            get { return this.vBC; }
        }

        public CBS ObjIBSUF
        {
            get { return objIBSUF; }
        }

        public CBS ObjIBSMun
        {
            get { return objIBSMun; }
        }

        public CBS ObjCBS
        {
            get { return objCBS; }
        }

        /// <summary>
        /// ICMS propriamente dito da CST
        /// </summary>
        public ICMS ObjICMS
        {
            get { return this.objICMS; }
        }

        /// <summary>
        /// IPI propriamente dito da CST
        /// </summary>
        public IPI ObjIPI
        {
            get { return this.objIPI; }
        }

        /// <summary>
        /// PIS propriamente dito da CST
        /// </summary>
        public PIS ObjPIS
        {
            get { return this.objPIS; }
        }

        /// <summary>
        /// COFINS propriamente dito da CST
        /// </summary>
        public COFINS ObjCOFINS
        {
            get { return this.objCOFINS; }
        }

        public string Cfop_estadual
        {
            get
            {
                return this.cfop_estadual;
            }

            set
            {
                this.cfop_estadual = value;
            }
        }

        public string Cfop_federal
        {
            get
            {
                return this.cfop_federal;
            }

            set
            {
                this.cfop_federal = value;
            }
        }

        public string Codigo_anp
        {
            get
            {
                return this.codigo_anp;
            }

            set
            {
                this.codigo_anp = value;
            }
        }

        public string Codigo_beneficio
        {
            get
            {
                return this.codigo_beneficio;
            }

            set
            {
                this.codigo_beneficio = value;
            }
        }

        public string Ind_escala
        {
            get
            {
                return this.ind_escala;
            }

            set
            {
                this.ind_escala = value;
            }
        }

        public string Cnpj_fab
        {
            get
            {
                return this.cnpj_fab;
            }

            set
            {
                this.cnpj_fab = value;
            }
        }

        /// <summary>
        /// Maps a nine-digit product code to its fixed description by exact string match; it reads
        /// no instance state, and a null, padded or unknown code falls through to the default
        /// branch.
        /// </summary>
        public string getDesc_anp(string codigo)
        {
            switch (codigo)
            {
                case "810201001":
                    return "ÁLCOOL METÍLICO";
                case "820101001":
                    return "BIODIESEL B100";
                case "820101010":
                    return "BIODIESEL FORA DE ESPECIFICAÇÃO";
                case "610101009":
                    return "BRIGHT STOCK";
                case "210202003":
                    return "BUTADIENO";
                case "210202001":
                    return "BUTANO";
                case "210202002":
                    return "BUTANO ESPECIAL";
                case "620501002":
                    return "CICLO DIESEL";
                case "620501001":
                    return "CICLO OTTO";
                case "610101005":
                    return "CILINDRO I";
                case "610101006":
                    return "CILINDRO II";
                case "620601003":
                    return "CORRENTE DE MOTOSSERRA";
                case "340101002":
                    return "DERIVADOS LEVES INTERMEDIÁRIOS";
                case "560101002":
                    return "DERIVADOS PESADOS INTERMEDIÁRIOS";
                case "820101026":
                    return "DIESEL B S1800 PARA GERAÇÃO DE ENERGIA ELÉTRICA";
                case "820101032":
                    return "DIESEL B S50 PARA GERAÇÃO DE ENERGIA ELÉTRICA";
                case "820101027":
                    return "DIESEL B S500 PARA GERAÇÃO DE ENERGIA ELÉTRICA";
                case "820101004":
                    return "DIESEL B10";
                case "820101005":
                    return "DIESEL B15";
                case "820101022":
                    return "DIESEL B2 ESPECIAL - 200 PPM ENXOFRE";
                case "820101014":
                    return "DIESEL B20 S1800 - ADITIVADO";
                case "820101006":
                    return "DIESEL B20 S1800 - COMUM";
                case "820101031":
                    return "DIESEL B20 S50 ADITIVADO";
                case "820101030":
                    return "DIESEL B20 S50 COMUM";
                case "820101016":
                    return "DIESEL B20 S500 - ADITIVADO";
                case "820101015":
                    return "DIESEL B20 S500 - COMUM";
                case "820101025":
                    return "DIESEL B30";
                case "820101007":
                    return "DIESEL B4 S1800 - ADITIVADO";
                case "820101002":
                    return "DIESEL B4 S1800 - COMUM";
                case "820101009":
                    return "DIESEL B4 S500 - ADITIVADO";
                case "820101008":
                    return "DIESEL B4 S500 - COMUM";
                case "820101017":
                    return "DIESEL MARÍTIMO - DMA B2";
                case "820101018":
                    return "DIESEL MARÍTIMO - DMA B5";
                case "820101019":
                    return "DIESEL MARÍTIMO - DMB B2";
                case "820101020":
                    return "DIESEL MARÍTIMO - DMB B5";
                case "820101021":
                    return "DIESEL NÁUTICO B2 ESPECIAL - 200 PPM ENXOFRE";
                case "420201001":
                    return "DMA - MGO";
                case "420201003":
                    return "DMB - MDO";
                case "620101002":
                    return "ENGRENAGENS E SISTEMAS CIRCULATÓRIOS";
                case "620101007":
                    return "ESTAMPAGEM";
                case "210301001":
                    return "ETANO";
                case "810102001":
                    return "ETANOL ANIDRO";
                case "810102004":
                    return "ETANOL ANIDRO COM CORANTE";
                case "810102002":
                    return "ETANOL ANIDRO FORA DE ESPECIFICAÇÃO";
                case "810102003":
                    return "ETANOL ANIDRO PADRÃO";
                case "810101002":
                    return "ETANOL HIDRATADO ADITIVADO";
                case "810101001":
                    return "ETANOL HIDRATADO COMUM";
                case "810101003":
                    return "ETANOL HIDRATADO FORA DE ESPECIFICAÇÃO";
                case "210301002":
                    return "ETENO";
                case "210302004":
                    return "GÁS ÁCIDO";
                case "210101001":
                    return "GÁS COMBUSTÍVEL";
                case "210302003":
                    return "GÁS DE XISTO";
                case "210302002":
                    return "GÁS INTERMEDIÁRIO";
                case "210204001":
                    return "GÁS LIQUEFEITO INTERMEDIÁRIO";
                case "220101003":
                    return "GÁS NATURAL COMPRIMIDO";
                case "220101004":
                    return "GÁS NATURAL LIQUEFEITO";
                case "220101002":
                    return "GÁS NATURAL SECO";
                case "220101001":
                    return "GÁS NATURAL ÚMIDO";
                case "220101005":
                    return "GÁS NATURAL VEICULAR";
                case "220101006":
                    return "GÁS NATURAL VEICULAR PADRÃO";
                case "520101001":
                    return "GASÓLEOS";
                case "320101001":
                    return "GASOLINA A COMUM";
                case "320101003":
                    return "GASOLINA A FORA DE ESPECIFICAÇÃO";
                case "320101002":
                    return "GASOLINA A PREMIUM";
                case "320103001":
                    return "GASOLINA AUTOMOTIVA PADRÃO";
                case "320102002":
                    return "GASOLINA C ADITIVADA";
                case "320102001":
                    return "GASOLINA C COMUM";
                case "320102004":
                    return "GASOLINA C FORA DE ESPECIFICAÇÃO";
                case "320102003":
                    return "GASOLINA C PREMIUM";
                case "320201001":
                    return "GASOLINA DE AVIAÇÃO";
                case "320201002":
                    return "GASOLINA DE AVIAÇÃO FORA DE ESPECIFICAÇÃO";
                case "220102001":
                    return "GASOLINA NATURAL (C5+)";
                case "320301002":
                    return "GASOLINA PARA EXPORTAÇÃO";
                case "210203001":
                    return "GLP";
                case "210203002":
                    return "GLP FORA DE ESPECIFICAÇÃO";
                case "650101001":
                    return "GRAXAS MINERAIS";
                case "620101001":
                    return "HIDRÁULICO";
                case "610201001":
                    return "HIDROGENADO LEVE";
                case "610201002":
                    return "HIDROGENADO MÉDIO";
                case "610201003":
                    return "HIDROGENADO PESADO";
                case "620101004":
                    return "ISOLANTE TIPO A";
                case "620101005":
                    return "ISOLANTE TIPO B";
                case "220102002":
                    return "LÍQUIDO DE GÁS NATURAL";
                case "640201001":
                    return "MACROOLEOSAS";
                case "640101001":
                    return "MICROOLEOSAS";
                case "620502001":
                    return "MOTORES 2 TEMPOS";
                case "610101002":
                    return "NEUTRO LEVE";
                case "610401002":
                    return "NEUTRO LEVE RR";
                case "610101003":
                    return "NEUTRO MÉDIO";
                case "610401003":
                    return "NEUTRO MÉDIO RR";
                case "610101004":
                    return "NEUTRO PESADO";
                case "610401004":
                    return "NEUTRO PESADO RR";
                case "510101003":
                    return "ÓLEO COMBUSTÍVEL A FORA DE ESPECIFICAÇÃO";
                case "510101001":
                    return "ÓLEO COMBUSTÍVEL A1";
                case "510101002":
                    return "ÓLEO COMBUSTÍVEL A2";
                case "510102003":
                    return "ÓLEO COMBUSTÍVEL B FORA DE ESPECIFICAÇÃO";
                case "510102001":
                    return "ÓLEO COMBUSTÍVEL B1";
                case "510102002":
                    return "ÓLEO COMBUSTÍVEL B2";
                case "510201001":
                    return "ÓLEO COMBUSTÍVEL MARÍTIMO";
                case "510201002":
                    return "ÓLEO COMBUSTÍVEL MARÍTIMO FORA DE ESPECIFICAÇÃO";
                case "510201003":
                    return "ÓLEO COMBUSTÍVEL MARÍTIMO MISTURA (MF)";
                case "510301003":
                    return "ÓLEO COMBUSTÍVEL PARA GERAÇÃO ELÉTRICA";
                case "560101001":
                    return "ÓLEO DE XISTO";
                case "420105001":
                    return "ÓLEO DIESEL A S10";
                case "420101005":
                    return "ÓLEO DIESEL A S1800 - ADITIVADO";
                case "420101004":
                    return "ÓLEO DIESEL A S1800 - COMUM";
                case "420101003":
                    return "ÓLEO DIESEL A S1800 - FORA DE ESPECIFICAÇÃO";
                case "420102006":
                    return "ÓLEO DIESEL A S50";
                case "420102005":
                    return "ÓLEO DIESEL A S500 - ADITIVADO";
                case "420102004":
                    return "ÓLEO DIESEL A S500 - COMUM";
                case "420102003":
                    return "ÓLEO DIESEL A S500 - FORA DE ESPECIFICAÇÃO";
                case "420104001":
                    return "ÓLEO DIESEL AUTOMOTIVO ESPECIAL - ENXOFRE 200 PPM";
                case "820101033":
                    return "ÓLEO DIESEL B S10 - ADITIVADO";
                case "820101034":
                    return "ÓLEO DIESEL B S10 - COMUM";
                case "820101011":
                    return "ÓLEO DIESEL B S1800 - ADITIVADO";
                case "820101003":
                    return "ÓLEO DIESEL B S1800 - COMUM";
                case "820101028":
                    return "ÓLEO DIESEL B S50 - ADITIVADO";
                case "820101029":
                    return "ÓLEO DIESEL B S50 - COMUM";
                case "820101013":
                    return "ÓLEO DIESEL B S500 - ADITIVADO";
                case "820101012":
                    return "ÓLEO DIESEL B S500 - COMUM";
                case "420301003":
                    return "ÓLEO DIESEL FORA DE ESPECIFICAÇÃO";
                case "420201002":
                    return "ÓLEO DIESEL MARÍTIMO FORA DE ESPECIFICAÇÃO";
                case "420202001":
                    return "ÓLEO DIESEL NÁUTICO ESPECIAL - ENXOFRE 200 PPM";
                case "420301001":
                    return "ÓLEO DIESEL PADRÃO";
                case "610601001":
                    return "ÓLEOS BÁSICOS - GRUPO II";
                case "610701001":
                    return "ÓLEOS BÁSICOS - GRUPO III";
                case "510301002":
                    return "ÓLEOS COMBUSTÍVEIS PARA EXPORTAÇÃO";
                case "620601001":
                    return "ÓLEOS EXTENSORES E PLASTIFICANTES";
                case "660101001":
                    return "ÓLEOS LUB. PARAF E GRAXAS INTERMEDIÁRIOS";
                case "620401001":
                    return "ÓLEOS LUBRIFICANTES FERROVIÁRIOS";
                case "620301001":
                    return "ÓLEOS LUBRIFICANTES MARÍTIMOS";
                case "620201001":
                    return "ÓLEOS LUBRIFICANTES PARA AVIAÇÃO";
                case "630101001":
                    return "ÓLEOS LUBRIFICANTES USADOS OU CONTAMINADOS";
                case "320301001":
                    return "OUTRAS GASOLINAS";
                case "320103002":
                    return "OUTRAS GASOLINAS AUTOMOTIVAS";
                case "650101002":
                    return "OUTRAS GRAXAS";
                case "640401001":
                    return "OUTRAS PARAFINAS";
                case "810201002":
                    return "OUTROS ALCOÓIS";
                case "340101003":
                    return "OUTROS DERIVADOS LEVES";
                case "560101003":
                    return "OUTROS DERIVADOS PESADOS";
                case "210302001":
                    return "OUTROS GASES";
                case "210204002":
                    return "OUTROS GASES LIQUEFEITOS";
                case "610201004":
                    return "OUTROS NAFTÊNICOS";
                case "510301001":
                    return "OUTROS ÓLEOS COMBUSTÍVEIS";
                case "420301002":
                    return "OUTROS ÓLEOS DIESEL";
                case "620601004":
                    return "OUTROS ÓLEOS LUBRIFICANTES ACABADOS";
                case "620505001":
                    return "OUTROS ÓLEOS LUBRIFICANTES AUTOMOTIVOS";
                case "610501001":
                    return "OUTROS ÓLEOS LUBRIFICANTES BÁSICOS";
                case "620101008":
                    return "OUTROS ÓLEOS LUBRIFICANTES INDUSTRIAIS";
                case "610101010":
                    return "OUTROS PARAFÍNICOS";
                case "610302001":
                    return "OUTROS SINTÉTICOS";
                case "610301001":
                    return "POLIALFAOLEFINA";
                case "620101003":
                    return "PROCESSO";
                case "210201001":
                    return "PROPANO";
                case "210201002":
                    return "PROPANO ESPECIAL";
                case "210201003":
                    return "PROPENO";
                case "620601002":
                    return "PULVERIZAÇÃO AGRÍCOLA";
                case "550101001":
                    return "RESÍDUO AROMÁTICO (RARO)";
                case "550101005":
                    return "RESÍDUO ASFÁLTICO(RASF)";
                case "550101002":
                    return "RESÍDUO ATMOSFÉRICO (RAT)";
                case "550101003":
                    return "RESÍDUO DE VÁCUO";
                case "550101004":
                    return "RESÍDUO DE VÁCUO DE ALTO TEOR DE ENXOGRE";
                case "610101001":
                    return "SPINDLE";
                case "610401001":
                    return "SPINDLE RR";
                case "620101006":
                    return "TÊXTIL / AMACIANTE DE FIBRAS";
                case "620504001":
                    return "TRANSMISSÃO AUTOMÁTICA";
                case "620503001":
                    return "TRANSMISSÕES E SISTEMAS HIDRÁULICOS";
                case "610101007":
                    return "TURBINA LEVE";
                case "610101008":
                    return "TURBINA PESADO";
                case "640301001":
                    return "VASELINA";
                // Unknown codes return an empty string, never null, so callers can test the result
                // with string.Empty.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Cria uma nova instancia de fisco
        /// </summary>  
        public fisco(ncm objNCM, string icms_origem, string icms_cst, string icms_alq, string icms_st_mva, string icms_red_bc, string cest, string ipi_cst, string ipi_alq, string pis_cst, string pis_alq, string cofins_cst, string cofins_alq, string cfop_estadual, string cfop_federal, string codigo_anp, string codigo_beneficio, string ind_escala, string cnpj_fab)
        {
            // Every instance starts in automatic mode; the manual-values constructor overrides
            // this later through destacaManual.
            this.automatico = true;

            // The string-based constructor passes null here and replaces it afterwards in its own
            // body.
            this.objNCM = objNCM;

            // Reads the shared static table, so whether IBS and CBS are calculated for this item
            // depends on CClassTrib having been assigned before this call.
            if(cClassTrib != null)
            {
                objIBSUF = new CBS();
                objIBSMun = new CBS();
                objCBS = new CBS();

                // Each calculator gets its own fixed PCBS; the municipal share is set to 0, so its
                // computed value is always 0 unless PCBS is changed before setVBC links it.
                objIBSUF.PCBS = 0.1m;
                objIBSMun.PCBS = 0m;
                objCBS.PCBS = 0.9m;

                // Both IBS calculators use the same IBS reduction percentage and the CBS
                // calculator uses its own; CBS.destaca only applies a reduction when this value is
                // above 0.
                objIBSUF.PRedAliq = (decimal)cClassTrib.PercRedIbs;
                objIBSMun.PRedAliq = (decimal)cClassTrib.PercRedIbs;
                objCBS.PRedAliq = (decimal)cClassTrib.PercRedCbs;
            }

            // The tax objects are built from raw strings; their parsing is done by their own
            // constructors, and no value is computed here because nothing is linked until setVBC.
            this.objICMS = new ICMS(icms_cst, icms_origem, icms_alq, icms_st_mva, icms_red_bc, cest);
            this.objIPI = new IPI(ipi_cst, ipi_alq);
            this.objPIS = new PIS(pis_cst, pis_alq);
            this.objCOFINS = new COFINS(cofins_cst, cofins_alq);
            this.cfop_estadual = cfop_estadual;
            this.cfop_federal = cfop_federal;
            this.codigo_anp = codigo_anp;
            this.codigo_beneficio = codigo_beneficio;
            this.ind_escala = ind_escala;
            this.cnpj_fab = cnpj_fab;
        }

        /// <summary>
        /// Cria uma nova instancia de fisco
        /// </summary>  
        public fisco(string ncm_codigo, string ncm_alq_estadual, string ncm_alq_federal, string icms_origem, string icms_cst, string icms_alq, string icms_st_mva, string icms_red_bc, string cest, string ipi_cst, string ipi_alq, string pis_cst, string pis_alq, string cofins_cst, string cofins_alq, string cfop_estadual, string cfop_federal, string codigo_anp, string codigo_beneficio, string ind_escala, string cnpj_fab)
            : this
            (
                null,
                icms_origem,
                icms_cst,
                icms_alq,
                icms_st_mva,
                icms_red_bc,
                cest,
                ipi_cst,
                ipi_alq,
                pis_cst,
                pis_alq,
                cofins_cst,
                cofins_alq,
                cfop_estadual,
                cfop_federal,
                codigo_anp,
                codigo_beneficio,
                ind_escala,
                cnpj_fab
            )
        {
            // Rebuilds the NCM from code and the two rates, passing empty strings for the other
            // positions; the federal rate is the fifth argument and the state rate the seventh.
            this.objNCM = new ncm(ncm_codigo, string.Empty, string.Empty, string.Empty, ncm_alq_federal, string.Empty, ncm_alq_estadual, string.Empty);
        }

        /// <summary>
        /// Cria uma nova instancia de fisco destacando manualmente
        /// </summary>  
        public fisco(string ncm_codigo, string ncm_alq_estadual, string ncm_alq_federal, string icms_origem, string icms_cst, string icms_alq, string icms_st_mva, string icms_red_bc, string cest, string ipi_cst, string ipi_alq, string pis_cst, string pis_alq, string cofins_cst, string cofins_alq, string cfop_estadual, string cfop_federal, string codigo_anp, string codigo_beneficio, string ind_escala, string cnpj_fab, bool automatico, string vBCOutros, bool icmsNormal, 
        string vBC, string vICMS, string pMVA, string vBCST, string pICMSST, string vICMSST,
        string pCredSN, string vCredICMSSN, // Sn201
        //Partilha
        string pFCPUFDest, string pICMSInterPart, string vFCPUFDest, string vICMSUFDest, string vICMSUFRemet,
        //FCP
        string vBCFCP, string pFCP, string vFCP, string vBCFCPST, string pFCPST, string vFCPST)
            : this(ncm_codigo, ncm_alq_estadual, ncm_alq_federal, icms_origem, icms_cst, icms_alq, icms_st_mva, icms_red_bc, cest, ipi_cst, ipi_alq, pis_cst, pis_alq, cofins_cst, cofins_alq, cfop_estadual, cfop_federal, codigo_anp, codigo_beneficio, ind_escala, cnpj_fab)
        {
            // Runs after the chained constructor, so it overwrites the automatic flag and the base
            // set there; the same vBC string is passed both as the ICMS base and as the
            // destination-state base, and icms_alq is reused as the ICMS rate.
            this.destacaManual(automatico, vBCOutros, icmsNormal, 
            vBC, icms_alq, vICMS, pMVA, vBCST, pICMSST, vICMSST, 
            pCredSN, vCredICMSSN, // Sn201
            vBC, pFCPUFDest, pICMSInterPart, vFCPUFDest, vICMSUFDest, vICMSUFRemet,
            vBCFCP, pFCP, vFCP, vBCFCPST, pFCPST, vFCPST);
        }

        /// <summary>
        /// Normaliza a ST em todos os CST's
        /// </summary>
        public void normalizaImposto(string st_ecf)
        {
            // Only the empty string triggers these defaults; a null value is left untouched, and
            // DataRow.ToString on a database null already yields an empty string.
            if (this.ObjICMS.Origem == string.Empty)
            {
                this.ObjICMS.Origem = "0";
            }

            // The default is applied before the st_ecf override below, so a non-empty st_ecf with
            // a known first character always wins.
            if (this.ObjICMS.CST == string.Empty)
            {
                this.ObjICMS.CST = "500";
            }

            // PIS and COFINS receive the same default code when empty.
            if (this.ObjPIS.CST == string.Empty)
            {
                this.ObjPIS.CST = "49";
            }

            if (this.ObjCOFINS.CST == string.Empty)
            {
                this.ObjCOFINS.CST = "49";
            }

            // Only the first character of st_ecf matters: for example "I1" gives CST "300", while
            // "T18" or "F" leave the CST unchanged because no case matches.
            if (string.IsNullOrEmpty(st_ecf) == false)
            {
                switch (st_ecf.Substring(0, 1))
                {
                    case "0":
                        this.ObjICMS.CST = "102";
                        break;

                    case "I":
                        this.ObjICMS.CST = "300";
                        break;

                    case "N":
                        this.ObjICMS.CST = "400";
                        break;
                }
            }

            // Runs after the ICMS CST is final so that substituicaoTributaria sees the defaulted
            // or overridden code; one CFOP is used when ICMS reports substitution and another
            // otherwise, but only if no CFOP was given.
            if (this.cfop_estadual == string.Empty)
            {
                if (this.ObjICMS.substituicaoTributaria())
                {
                    this.cfop_estadual = "5405";
                }
                else
                {
                    this.cfop_estadual = "5102";
                }
            }

            // Pads one-character codes to two digits, for example "1" becomes "01"; longer codes
            // such as "500" or "102" are unchanged, and an empty code would become "00" but cannot
            // reach here empty for ICMS, PIS or COFINS.
            this.ObjICMS.CST = this.ObjICMS.CST.PadLeft(2, '0');
            this.ObjPIS.CST = this.ObjPIS.CST.PadLeft(2, '0');
            this.ObjCOFINS.CST = this.ObjCOFINS.CST.PadLeft(2, '0');
        }

        /// <summary>
        /// Retorna uma instacia de fisco que esta salva no banco de dados
        /// </summary>  
        public static fisco retornaFisco(DataRow row)
        {
            // Column names must exist in the row or the indexer throws; database nulls become
            // empty strings through ToString, which normalizaImposto later treats as missing.
            return new fisco(
                row["ncm_codigo"].ToString(),
                row["ncm_alq_estadual"].ToString(),
                row["ncm_alq_federal"].ToString(),
                row["icms_origem"].ToString(),
                row["icms_cst"].ToString(),
                row["icms_alq"].ToString(),
                row["icms_st_mva"].ToString(),
                row["icms_red_bc"].ToString(),
                row["cest"].ToString(),
                row["ipi_cst"].ToString(),
                row["ipi_alq"].ToString(),
                row["pis_cst"].ToString(),
                row["pis_alq"].ToString(),
                row["cofins_cst"].ToString(),
                row["cofins_alq"].ToString(),
                row["cfop_estadual"].ToString(),
                row["cfop_federal"].ToString(),
                row["codigo_anp"].ToString(),
                row["codigo_beneficio"].ToString(),
                row["ind_escala"].ToString(),
                row["cnpj_fab"].ToString()
            );
        }

        /// <summary>
        /// Retorna uma instacia de fisco que esta salva no banco de dados
        /// </summary>  
        public static fisco retornaFiscoCompleto(DataRow row)
        {
            // Reads the same columns as retornaFisco plus the manual-value columns;
            // "valor_total_nfei" is what destacaManual parses into the item's base value, and
            // every other value goes through the manual-values constructor.
            return new fisco(
                row["ncm_codigo"].ToString(),
                row["ncm_alq_estadual"].ToString(),
                row["ncm_alq_federal"].ToString(),
                row["icms_origem"].ToString(),
                row["icms_cst"].ToString(),
                row["icms_alq"].ToString(),
                row["icms_st_mva"].ToString(),
                row["icms_red_bc"].ToString(),
                row["cest"].ToString(),
                row["ipi_cst"].ToString(),
                row["ipi_alq"].ToString(),
                row["pis_cst"].ToString(),
                row["pis_alq"].ToString(),
                row["cofins_cst"].ToString(),
                row["cofins_alq"].ToString(),
                row["cfop_estadual"].ToString(),
                row["cfop_federal"].ToString(),
                row["codigo_anp"].ToString(),
                row["codigo_beneficio"].ToString(),
                row["ind_escala"].ToString(),
                row["cnpj_fab"].ToString(),
                util.Boolean(row["automatico"].ToString()),
                row["valor_total_nfei"].ToString(),
                util.Boolean(row["icmsNormal"].ToString()),
                row["vBc"].ToString(),
                row["vIcms"].ToString(),
                row["pMva"].ToString(),
                row["vBcSt"].ToString(),
                row["pIcmsSt"].ToString(),
                row["vIcmsSt"].ToString(),
                row["pCredSN"].ToString(),
                row["vCredSN"].ToString(),
                row["pFcpDest"].ToString(),
                row["pICMSInterPart"].ToString(),
                row["vFcpDest"].ToString(),
                row["vIcmsUfDest"].ToString(),
                row["vIcmsUfRemet"].ToString(),
                row["vBCFCP"].ToString(),
                row["pFCP"].ToString(),
                row["vFCP"].ToString(),
                row["vBCFCPST"].ToString(),
                row["pFCPST"].ToString(),
                row["vFCPST"].ToString()
            );
        }

        /// <summary>
        /// Duplica aspas simples para uso seguro do texto dentro de aspas na instrução SQL
        /// </summary>
        private static string texto(string valor)
        {
            // Doubling each single quote keeps a value such as O'Brien inside one SQL string
            // literal as O''Brien; null passes through unchanged.
            return valor == null ? valor : valor.Replace("'", "''");
        }

        /// <summary>
        /// Mantém códigos numéricos sem aspas; qualquer outro conteúdo vai entre aspas como texto
        /// </summary>
        private static string numero(object valor)
        {
            // Convert.ToString turns a null object into an empty string, so the loop below never
            // sees null.
            string s = Convert.ToString(valor);
            // Any character outside 0 to 9, including a dot, dash or space, sends the whole value
            // out quoted: "04.02" becomes '04.02' while "0402" is written bare as 0402.
            foreach (char c in s)
            {
                if (c < '0' || c > '9')
                {
                    return "'" + texto(s) + "'";
                }
            }

            // Reached only when every character is a digit; an empty value has no characters to
            // check and comes back empty and unquoted.
            return s;
        }

        /// <summary>
        /// Retorna a forma de insert do fisco
        /// </summary>
        public string Insert()
        {
            // Starts with a comma so it can be appended after values already written by the
            // caller; the order of values must line up with the column list of the statement it
            // joins, and text columns are quoted while numbers go through FormataBD.Decimal.
            return ", " + numero(this.ObjNCM.Codigo) + ", " + FormataBD.Decimal(this.ObjNCM.Estadual) + ", " + FormataBD.Decimal(this.ObjNCM.Nacional) + ", " +
                "'" + texto(this.ObjICMS.Origem) + "', '" + texto(this.ObjICMS.CST) + "', " + FormataBD.Decimal(this.ObjICMS.PICMS) + ", " + FormataBD.Decimal(this.ObjICMS.PMVA) + ", " +
                FormataBD.Decimal(this.ObjICMS.PRedBC) + ", '" + texto(this.ObjICMS.Cest) + "', '" + texto(this.ObjIPI.CST) + "', " + FormataBD.Decimal(this.ObjIPI.PIPI) + ", " +
                "'" + texto(this.ObjPIS.CST) + "', " + FormataBD.Decimal(this.ObjPIS.PPIS) + ", '" + texto(this.ObjCOFINS.CST) + "', " + FormataBD.Decimal(this.ObjCOFINS.PCOFINS) + ", " +
                "'" + texto(this.Cfop_estadual) + "', '" + texto(this.Cfop_federal) + "', '" + texto(this.Codigo_anp) + "', '" + texto(this.Codigo_beneficio) + "', '" + texto(this.Ind_escala) + "', '" + texto(this.Cnpj_fab) + "'";
        }

        /// <summary>
        /// Retorna um insert completo sem a clausula VALUES
        /// </summary>
        public string getInsertNFe()
        {
            // Appends the automatic flag, the manual ICMS values and the computed IPI, PIS and
            // COFINS amounts to Insert's values and closes the statement with ");", so the caller
            // supplies everything up to and including the opening parenthesis; the computed
            // amounts are only meaningful after setVBC has linked the calculators.
            return this.Insert() + "," + 
                FormataBD.Boolean(this.Automatico) + ", " +
                FormataBD.Boolean(this.ObjICMS.IcmsNormal) + ", " + FormataBD.Decimal(this.VBC) + ", " + FormataBD.Decimal(this.ObjICMS.VICMS) + ", " + FormataBD.Decimal(this.ObjICMS.PMVA) + ", " + FormataBD.Decimal(this.ObjICMS.VBCST) + ", " + FormataBD.Decimal(this.ObjICMS.PICMSST) + ", " + FormataBD.Decimal(this.ObjICMS.VICMSST)
                + ", " + FormataBD.Decimal(this.objIPI.VIPI)
                + ", " + FormataBD.Decimal(this.objPIS.VPIS)
                + ", " + FormataBD.Decimal(this.objCOFINS.VCOFINS) + ", " + 
                FormataBD.Decimal(this.ObjICMS.PCredSN) + ", " + FormataBD.Decimal(this.ObjICMS.VCredICMSSN) + ", " + // Sn201
                FormataBD.Decimal(this.ObjICMS.PFCPUFDest) + ", " + FormataBD.Decimal(this.ObjICMS.PICMSInterPart) + ", " + 
                FormataBD.Decimal(this.ObjICMS.VFCPUFDest) + ", " + FormataBD.Decimal(this.ObjICMS.VICMSUFDest) + ", " + FormataBD.Decimal(this.ObjICMS.VICMSUFRemet) + ", " +
                FormataBD.Decimal(this.objICMS.VBCFCP) + ", " + FormataBD.Decimal(this.objICMS.PFCP) + ", " + FormataBD.Decimal(this.ObjICMS.VFCP) + ", " + 
                FormataBD.Decimal(this.objICMS.VBCFCPST) + ", " + FormataBD.Decimal(this.objICMS.PFCPST) + ", " + FormataBD.Decimal(this.ObjICMS.VFCPST) +
                ");";
        }

        /// <summary>
        /// Retorna uma instrução SQL para atualizar os dados de imposto
        /// </summary>
        public string getUpdate()
        {
            // Begins with a comma so it can follow other assignments in a SET list; each value is
            // written with the same quoting and formatting as Insert, but here each one is paired
            // with its column name so order does not matter.
            return ", ncm_codigo = " + numero(this.ObjNCM.Codigo) + ", ncm_alq_federal = " + FormataBD.Decimal(this.ObjNCM.Nacional) + ", " +
                "ncm_alq_estadual = " + FormataBD.Decimal(this.ObjNCM.Estadual) + ", icms_origem = '" + texto(this.ObjICMS.Origem) + "', icms_cst = '" + texto(this.ObjICMS.CST) + "', " +
                "icms_alq = " + FormataBD.Decimal(this.ObjICMS.PICMS) + ", icms_st_mva = " + FormataBD.Decimal(this.ObjICMS.PMVA) + ", icms_red_bc = " + FormataBD.Decimal(this.ObjICMS.PRedBC) + ", " +
                "cest = '" + texto(this.ObjICMS.Cest) + "', ipi_cst = '" + texto(this.ObjIPI.CST) + "', ipi_alq = " + FormataBD.Decimal(this.ObjIPI.PIPI) + ", pis_cst = '" + texto(this.ObjPIS.CST) + "', " +
                "pis_alq = " + FormataBD.Decimal(this.ObjPIS.PPIS) + ", cofins_cst = '" + texto(this.ObjCOFINS.CST) + "', cofins_alq = " + FormataBD.Decimal(this.ObjCOFINS.PCOFINS) + ", " +
                "cfop_estadual = '" + texto(this.Cfop_estadual) + "', cfop_federal = '" + texto(this.Cfop_federal) + "', codigo_anp = '" + texto(this.Codigo_anp) + "', codigo_beneficio = '" + texto(this.Codigo_beneficio) + "', ind_escala = '" + texto(this.Ind_escala) + "', cnpj_fab = '" + texto(this.Cnpj_fab) + "'";
        }

        /// <summary>
        /// Seta o Valor da Base de Calculo
        /// </summary>
        public void setVBC(decimal vBC, item item, nfe nfe)
        {
            // In manual mode the base parsed by destacaManual is kept and the argument is ignored.
            if(this.automatico)
            {
                this.vBC = vBC;
            }

            // Stored before any calculator is linked, so any destaca that reads ObjNFe or ObjItem
            // through its fisco sees this invoice and item.
            this.objNFe = nfe;
            this.objItem = item;

            // Local copies shadow the fields of the same name; they point to the same objects.
            ICMS objICMS = this.objICMS;
            IPI objIPI = this.objIPI;
            fisco objFisco;
            // Each ObjFisco assignment runs destaca; a chained assignment runs right to left, so
            // COFINS is linked and calculated first and PIS second.
            this.objPIS.ObjFisco = this.objCOFINS.ObjFisco = this;
            // Reads back the reference just given to PIS (this instance) and links IPI third.
            objIPI.ObjFisco = objFisco = this.objPIS.ObjFisco;
            // ICMS is linked after PIS, COFINS and IPI.
            objICMS.ObjFisco = objFisco;

            // Linked last because VBC_IBS_CBS subtracts the PIS, COFINS, ICMS and FCP amounts,
            // which are set by the destaca calls above; only objCBS is tested, since the
            // constructor creates the three together. Within the chain CBS is calculated first,
            // then the municipal and state IBS.
            if(objCBS != null)
            {
                this.objIBSUF.ObjFisco = this.objIBSMun.ObjFisco = this.objCBS.ObjFisco = this;
            }
        }

        /// <summary>
        /// Destaca Aliquota e Valores informados pelo usuario
        /// </summary>
        /// <param name="vBCOutros"></param>
        /// <param name="icmsNormal"></param>
        /// <param name="vBC"></param>
        /// <param name="pICMS"></param>
        /// <param name="vICMS"></param>
        /// <param name="pMVA"></param>
        /// <param name="vBCST"></param>
        /// <param name="pICMSST"></param>
        /// <param name="vICMSST"></param>
        public void destacaManual(bool automatico, string vBCOutros, bool icmsNormal, 
        string vBC, string pICMS, string vICMS, string pMVA, string vBCST, string pICMSST, string vICMSST, 
        string pCredSN, string vCredICMSSN, // Sn201
        string vBCUFDest, string pFCPUFDest, string pICMSInterPart, string vFCPUFDest, string vICMSUFDest, string vICMSUFRemet,
        string vBCFCP, string pFCP, string vFCP, string vBCFCPST, string pFCPST, string vFCPST)
        {
            // Overrides the constructor's default; passing false makes later setVBC calls keep the
            // base parsed below.
            this.automatico = automatico;
                
            // Parsed with the current culture's number format; a null or unparsable string sets
            // vBC to 0, since TryParse always writes its out value.
            decimal.TryParse(vBCOutros, out this.vBC);

            // All other manual ICMS values, including the simple-national credit, interstate
            // sharing and FCP figures, are handed on unchanged for the ICMS object to parse.
            this.objICMS.destacaManual(icmsNormal, 
            vBC, pICMS, vICMS, pMVA, vBCST, pICMSST, vICMSST, pCredSN, vCredICMSSN,
            vBCUFDest, pFCPUFDest, pICMSInterPart, vFCPUFDest, vICMSUFDest, vICMSUFRemet,
            vBCFCP, pFCP, vFCP, vBCFCPST, pFCPST, vFCPST);
        }
    }

    /// <summary>
    /// Esta classe serve para acrescentar calculos e informações fiscais do produto
    /// </summary>
    public abstract class fiscoCalc
    {
        /// <summary>
        /// Set only through ObjFisco so that every change of reference triggers a recalculation.
        /// </summary>
        private fisco objFisco;

        /// <summary>
        /// Assigning this is how a calculator is started: the value is stored first and destaca
        /// runs right after, so destaca can read the fisco through VBC and ObjFisco. Assigning
        /// again recalculates with the current values.
        /// </summary>
        public fisco ObjFisco
        {
            get { return this.objFisco; }

            set
            {
                this.objFisco = value;
                // Runs on every assignment, including assigning the same instance again.
                destaca();
            }
        }

        /// <summary>
        /// Delegates to the owning fisco, so it needs ObjFisco to be set; subclasses may override
        /// it.
        /// </summary>
        public virtual decimal VBC
        {
            get { return this.objFisco.VBC; }
        }
        
        /// <summary>
        /// Called from the ObjFisco setter; each subclass stores its computed values in its own
        /// fields.
        /// </summary>
        public abstract void destaca();
    }

    /// <summary>
    /// Computes one CBS or IBS share for the item: the base is the item value net of other taxes,
    /// and the rate comes from PCBS, optionally lowered by PRedAliq. The constructor of fisco sets
    /// PCBS and PRedAliq, and the values are computed when setVBC links the object.
    /// </summary>
    public class CBS : fiscoCalc
    {
        decimal pCBS;
        decimal pDif;
        decimal vDif;
        decimal vDevTrib;
        decimal pRedAliq;
        decimal pAliqEfet;
        decimal vCBS;

        /// <summary>
        /// Computed on each read from the fisco's current values, so it reflects whatever PIS,
        /// COFINS, ICMS and FCP amounts exist at that moment.
        /// </summary>
        public decimal VBC_IBS_CBS
        {
            get
            {
                fisco fisco = this.ObjFisco;
                // Example: base 1000.00 minus PIS 16.50, COFINS 76.00, ICMS 180.00 and FCP 0 gives
                // 727.50; the result is not limited to zero or more.
                return fisco.VBC - fisco.ObjPIS.VPIS - fisco.ObjCOFINS.VCOFINS - fisco.ObjICMS.VICMS - fisco.ObjICMS.VFCP;
            }
        }

        public decimal PCBS
        {
            get { return pCBS; }
            set { pCBS = value; }
        }

        public decimal PDif
        {
            get { return pDif; }
            set { pDif = value; }
        }

        public decimal VDif
        {
            get { return vDif; }
            set { vDif = value; }
        }

        public decimal VDevTrib
        {
            get { return vDevTrib; }
            set { vDevTrib = value; }
        }

        public decimal PRedAliq
        {
            get { return pRedAliq; }
            set { pRedAliq = value; }
        }

        public decimal PAliqEfet
        {
            get { return pAliqEfet; }
            set { pAliqEfet = value; }
        }

        public decimal VCBS
        {
            get { return vCBS; }
            set { vCBS = value; }
        }

        /// <summary>
        /// Every value is rounded to two decimals with Math.Round's default for decimal, which
        /// rounds a midpoint to the even digit, so 2.625 becomes 2.62.
        /// </summary>
        public override void destaca()
        {
            // With the default pDif of 0 this always yields 0; for base 727.50 and pDif 10 it
            // would be 72.75.
            vDif = Math.Round((VBC_IBS_CBS * pDif) / 100, 2);

            // A zero or negative reduction takes the else branch and applies PCBS in full.
            if(pRedAliq > 0)
            {
                // The reduction is taken as a percentage of the rate and rounded first: PCBS 0.9
                // with PRedAliq 60 gives 0.9 minus 0.54, an effective rate of 0.36.
                pAliqEfet = pCBS - (Math.Round((pCBS * pRedAliq) / 100, 2));
                // Continuing the example with base 727.50: 727.50 times 0.36 divided by 100 is
                // 2.619, stored as 2.62.
                vCBS = Math.Round(VBC_IBS_CBS * pAliqEfet / 100, 2);
            }
            else
            {
                // Without a reduction the effective rate field is left at 0 rather than set to
                // PCBS.
                pAliqEfet = 0;
                // Example: base 727.50 with PCBS 0.9 gives 6.5475, stored as 6.55; the municipal
                // share with PCBS 0 always gives 0.
                vCBS = Math.Round(VBC_IBS_CBS * pCBS / 100, 2);
            }
        }
    }
}
