/*
 * Holds one item's ICMS rates and computed amounts and decides from the CST which groups of values
 * apply. Rates arrive as strings through the constructor, from a state through setEstado, or all
 * at once through the parameterised destaca, which first recomputes the IPI on ObjFisco because
 * BaseRed adds its VIPI to the base. When ObjFisco.Automatico is set, destaca() runs six
 * calculation steps in turn; otherwise destacaManual supplies the amounts as typed. The tag
 * methods then name the group and code element that each CST belongs to.
 */
using System;
using System.Data.SqlClient;

namespace BLL
{
    public class ICMS : fiscoCalc
    {
        #region globais

        /// <summary>
        /// Null or unparsable rate strings leave the matching field at 0, because decimal.TryParse
        /// sets its out value to zero on failure; cst, origem and cest are kept as given.
        /// </summary>
        public ICMS (string cst, string origem, string pICMS, string pMVA, string pRedBC, string cest)
        {
            this.cst = cst;
            this.origem = origem;
            decimal.TryParse(pICMS, out this.pICMS);
            decimal.TryParse(pMVA, out this.pMVA);
            decimal.TryParse(pRedBC, out this.pRedBC);
            this.cest = cest;
        }
        private string cst;
        private string origem;
        private decimal qBCMonoRet;
        private decimal vICMSMonoRet;
        private decimal adRemICMSRet;

        /// <summary>
        /// Only affects CST 90 and 900, where xml_destaca_Normal needs it before destaca_Normal
        /// computes the own-operation ICMS.
        /// </summary>
        private bool icmsNormal;
        /// <summary>
        /// Besides serving as the base-reduction percentage, destaca_Monofasico uses this as the
        /// multiplier on item quantity for CST 61.
        /// </summary>
        private decimal pRedBC;
        private decimal vBC;
        private decimal pICMS;
        private decimal vICMS;
	
        private decimal vBCFCP;        
        private decimal pFCP;        
        private decimal vFCP;          
            
        private string cest;
        /// <summary>
        /// For CST 61 this value is copied into adRemICMSRet as the per-unit amount; for the ST
        /// codes it is the percentage added to BaseRed.
        /// </summary>
        private decimal pMVA;
        private decimal vBCST;
        private decimal pICMSST;
        private decimal vICMSST;
		
        private decimal vBCFCPST;        
        private decimal pFCPST;        
        private decimal vFCPST;	

        private decimal pCredSN;
        private decimal vCredICMSSN;

        private decimal vBCUFDest;
        private decimal vBCFCPUFDest;
        private decimal pFCPUFDest;
        private decimal pICMSInterPart;
        private decimal vFCPUFDest;
        private decimal vICMSUFDest;
        private decimal vICMSUFRemet;

        private decimal vBCSTRet;
        private decimal pST;
        private decimal vICMSSubstituto;
        private decimal vICMSSTRet;

        private decimal vICMSDeson;
        private string motDesICMS;

        #endregion
        #region getter and setters

        public string CST
        {
            get
            {
                return cst;
            }

            set
            {
                cst = value;
            }
        }
        public string Origem
        {
            get
            {
                return origem;
            }

            set
            {
                origem = value;
            }
        }
        public decimal QBCMonoRet
        {
            get
            {
                return qBCMonoRet;
            }

            set
            {
                qBCMonoRet = value;
            }
        }
        public decimal VICMSMonoRet
        {
            get
            {
                return vICMSMonoRet;
            }

            set
            {
                vICMSMonoRet = value;
            }
        }
        public decimal AdRemICMSRet
        {
            get
            {
                return adRemICMSRet;
            }

            set
            {
                adRemICMSRet = value;
            }
        }
        public bool IcmsNormal
        {
            get
            {
                return icmsNormal;
            }

            set
            {
                icmsNormal = value;
            }
        }
        public decimal PRedBC
        {
            get
            {
                return pRedBC;
            }

            set
            {
                pRedBC = value;
            }
        }
        /// <summary>
        /// Read-only here: vBC is written by destaca_Normal or destacaManual, so it reads 0 until
        /// one of them has run.
        /// </summary>
        public override decimal VBC
        {
            get
            {
                return vBC;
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
        public decimal VBCFCP
        {
            get
            {
                return vBCFCP;
            }

            set
            {
                vBCFCP = value;
            }
        }
        public decimal PFCP
        {
            get
            {
                return pFCP;
            }

            set
            {
                pFCP = value;
            }
        }
        public decimal VFCP
        {
            get
            {
                return vFCP;
            }

            set
            {
                vFCP = value;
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
        public decimal PMVA
        {
            get
            {
                return pMVA;
            }
            set
            {
                pMVA = value;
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
        public decimal VBCFCPST
        {
            get
            {
                return vBCFCPST;
            }
            set
            {
                vBCFCPST = value;
            }
        }
        public decimal PFCPST
        {
            get
            {
                return pFCPST;
            }
            set
            {
                pFCPST = value;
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

        public decimal PCredSN
        {
            get
            {
                return pCredSN;
            }
            set
            {
                pCredSN = value;
            }
        }
        public decimal VCredICMSSN
        {
            get
            {
                return vCredICMSSN;
            }
            set
            {
                vCredICMSSN = value;
            }
        }
        public decimal VBCUFDest
        {
            get
            {
                return vBCUFDest;
            }

            set
            {
                vBCUFDest = value;
            }
        }
        public decimal VBCFCPUFDest
        {
            get
            {
                return vBCFCPUFDest;
            }

            set
            {
                vBCFCPUFDest = value;
            }
        }
        public decimal PFCPUFDest
        {
            get
            {
                return pFCPUFDest;
            }

            set
            {
                pFCPUFDest = value;
            }
        }
        public decimal PICMSInterPart
        {
            get
            {
                return pICMSInterPart;
            }

            set
            {
                pICMSInterPart = value;
            }
        }
        public decimal VFCPUFDest
        {
            get
            {
                return vFCPUFDest;
            }

            set
            {
                vFCPUFDest = value;
            }
        }
        public decimal VICMSUFDest
        {
            get
            {
                return vICMSUFDest;
            }

            set
            {
                vICMSUFDest = value;
            }
        }
        public decimal VICMSUFRemet
        {
            get
            {
                return vICMSUFRemet;
            }

            set
            {
                vICMSUFRemet = value;
            }
        }
        public decimal VBCSTRet
        {
            get
            {
                return vBCSTRet;
            }

            set
            {
                vBCSTRet = value;
            }
        }
        public decimal PST
        {
            get
            {
                return pST;
            }

            set
            {
                pST = value;
            }
        }
        public decimal VICMSSubstituto
        {
            get
            {
                return vICMSSubstituto;
            }

            set
            {
                vICMSSubstituto = value;
            }
        }
        public decimal VICMSSTRet
        {
            get
            {
                return vICMSSTRet;
            }

            set
            {
                vICMSSTRet = value;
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
        public string MotDesICMS
        {
            get
            {
                return motDesICMS;
            }

            set
            {
                motDesICMS = value;
            }
        }
        #endregion
        #region funcoes uteis

        /// <summary>
        /// Subtracts the reduced share of the rate from the rate. For example, pICMS 18 and pRedBC
        /// 33.33 give 18 × 33.33 / 100 = 5.9994, which rounds to 6.00, so the result is 12.00.
        /// </summary>
        public decimal SAT_AliquotaEfetiva()
        {
            return pICMS - Math.Round(pICMS * pRedBC / 100, 2);
        }

        /// <summary>
        /// True for exactly two codes, the Simples code 500 and the normal code 60.
        /// </summary>
        public bool substituicaoTributaria()
        {
            return cst == "500" || cst == "60";
        }
        /// <summary>
        /// True only for CST 60 outside the ICMSST case, and only when at least one of the four
        /// retained-ST values is positive.
        /// </summary>
        public bool getTagICMSST_RET()
        {
            return !getTagICMSST() && cst == "60" && (VBCSTRet > 0 || PST > 0 || VICMSSubstituto > 0 || VICMSSTRet > 0);
        }
        /// <summary>
        /// Splits ObjFisco.Codigo_anp on semicolons and compares only the first segment with a
        /// fixed code, so any later segments never change the result.
        /// </summary>
        public bool getTagICMSST()
        {
            string[] cProd = ObjFisco.Codigo_anp.Split(';');
            return cst == "60" && cProd[0] == "210203001";
        }
        /// <summary>
        /// Several codes share one group: 40, 41 and 50 map to ICMS40; 102, 103, 300 and 400 map to
        /// ICMSSN102; 202 and 203 map to ICMSSN202. CST 60 depends on getTagICMSST. Any other
        /// value, null included, matches no case and reaches the exception.
        /// </summary>
        public string getTagGrupo()
        {
            switch (cst)
            {
                case "00":
                    return "ICMS00";
                case "10":
                    return "ICMS10";
                case "20":
                    return "ICMS20";
                case "30":
                    return "ICMS30";
                case "40":
                case "41":
                case "50":
                    return "ICMS40";
                case "51":
                    return "ICMS51";
                case "60":
                    return getTagICMSST() ? "ICMSST" : "ICMS60";
                case "61":
                    return "ICMS61";
                case "70":
                    return "ICMS70";
                case "90":
                    return "ICMS90";

                // simples nacional

                case "101":
                    return "ICMSSN101";
                case "102":
                case "103":
                case "300":
                case "400":
                    return "ICMSSN102";
                case "201":
                    return "ICMSSN201";
                case "202":
                case "203":
                    return "ICMSSN202";
                case "500":
                    return "ICMSSN500";
                case "900":
                    return "ICMSSN900";
            }
            throw new Exception("ICMS " + cst + " não suportado pela NFe");
        }
        /// <summary>
        /// Three-character codes are named as CSOSN and every other length as CST.
        /// </summary>
        public string getTagCST_CSOSN()
        {
            return cst.Length == 3 ? "CSOSN" : "CST";
        }

        #endregion
        #region condicoes

        /// <summary>
        /// The form_ methods in this region look only at the CST, except form_destaca_Partilha,
        /// which reuses the xml_ sharing rule; the xml_ methods also check rates or icmsNormal.
        /// </summary>
        public bool form_normal_opicional()
        {
            return CST == "90" || CST == "900";
        }
        public bool form_destaca_Normal()
        {
            return CST == "00" || CST == "10" || CST == "20" || CST == "51" || CST == "70" || CST == "90" || CST == "900";
        }
        public bool form_destaca_ST()
        {
            return CST == "10" || CST == "30" || CST == "70" || CST == "201" || CST == "202" || CST == "203" || CST == "90" || CST == "900";
        }
        public bool form_destaca_STRET()
        {
            return CST == "60";
        }
        public bool form_destaca_Credito_SN()
        {
            return CST == "101" || CST == "201" || CST == "900";
        }
        public bool form_destaca_Partilha()
        {
            return xml_destaca_Partilha();
        }
        public bool form_destaca_pRedBC()
        {
            return CST == "20" || CST == "51" || CST == "70" || CST == "90" || CST == "900";
        }

        public bool xml_destaca_VBCFCP()
        {
            return CST == "10" || CST == "20" || CST == "51" || CST == "70" || CST == "90";
        }
        /// <summary>
        /// Unlike form_destaca_Normal, CST 90 and 900 count here only when icmsNormal is set.
        /// </summary>
        public bool xml_destaca_Normal()
        {
            return CST == "00" || CST == "10" || CST == "20" || CST == "51" || CST == "70" || (CST == "90" && icmsNormal) || (CST == "900" && icmsNormal);
        }
        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, 20 and 70 qualify whatever pRedBC is, and 51
        /// qualifies only when pRedBC &gt; 0.
        /// </summary>
        public bool xml_destaca_pRedBC_ANTES()
        {
            return CST == "20" || CST == "70" || CST == "51" && pRedBC > 0;
        }
        /// <summary>
        /// By the same precedence, 90 always qualifies and 900 qualifies only with pRedBC &gt; 0.
        /// </summary>
        public bool xml_destaca_pRedBC_DEPOIS()
        {
            return CST == "90" || CST == "900" && pRedBC > 0;
        }
        public bool xml_destaca_FCP()
        {
            return (CST == "00" || CST == "10" || CST == "20" || CST == "51" || CST == "70" || CST == "90") && pFCP > 0;
        }
        /// <summary>
        /// Uses the ST code list together with 90 and 900, but requires a positive pFCPST in every
        /// case.
        /// </summary>
        public bool form_destaca_FCPST()
        {
            return (CST == "10" || CST == "30" || CST == "70" || CST == "90" || CST == "201" || CST == "202" || CST == "203" || CST == "900") && pFCPST > 0;
        }
        /// <summary>
        /// The fixed ST codes always qualify; 90 and 900 qualify only when pICMSST or PFCPST is
        /// positive.
        /// </summary>
        public bool xml_destaca_ST()
        {
            return CST == "10" || CST == "30" || CST == "70" || CST == "201" || CST == "202" || CST == "203" || (CST == "90" && (pICMSST > 0 || PFCPST > 0)) || (CST == "900" && (pICMSST > 0 || PFCPST > 0));
        }
        /// <summary>
        /// 101 and 201 qualify even when pCredSN is 0, which gives a zero credit; 900 needs a
        /// positive pCredSN.
        /// </summary>
        public bool xml_destaca_Credito_SN()
        {
            return CST == "101" || CST == "201" || (CST == "900" && pCredSN > 0);
        }
        /// <summary>
        /// Requires a positive pICMSInterPart, and destaca_Partilha clears that field whenever this
        /// returns false.
        /// </summary>
        public bool xml_destaca_Partilha()
        {
            return pICMSInterPart > 0 && CST != "400" && CST != "300";
        }

        #endregion
        #region Offline - sem interface/form

        /// <summary>
        /// Codes 1, 2, 3 and 8 count as foreign origin; any other value, null included, does not.
        /// </summary>
        public bool OrigemEstrangeira()
        {
            return origem == "1" || origem == "2" || origem == "3" || origem == "8";
        }
        /// <summary>
        /// A null state changes nothing. Foreign origin forces pICMS to 4 and replaces any rate
        /// already set; otherwise the state's interstate rate fills pICMS only while it is still 0.
        /// For any non-null state, pICMSST is replaced by the state's internal rate.
        /// </summary>
        public void setEstado(estado objEstado)
        {
            if (objEstado == null) return;

            if (OrigemEstrangeira())
                pICMS = 4;
            else if (pICMS == 0)
                pICMS = objEstado.Icms_interestadual;
            pICMSST = objEstado.Icms_interno;
        }
        /// <summary>
        /// Does nothing unless ObjFisco.Automatico is set, so amounts loaded through destacaManual
        /// survive a call. destaca_ST and destaca_Desoneracao recompute the own ICMS through
        /// getVICMS instead of reading vICMS.
        /// </summary>
        public override void destaca()
        {
            if (ObjFisco.Automatico)
            {
                destaca_Monofasico();
                destaca_Normal();
                destaca_ST();
                destaca_Credito_SN();
                destaca_Partilha();
                destaca_Desoneracao();
            }
        }
        /// <summary>
        /// Stores every rate first, then recomputes the IPI on ObjFisco before the ICMS, because
        /// BaseRed adds ObjFisco.ObjIPI.VIPI to the base; swapping the two calls would make the
        /// ICMS use an outdated IPI amount.
        /// </summary>
        public void destaca(
            bool icmsNormal, decimal pRedBC, decimal pICMS, decimal pMVA, decimal pICMSST, decimal pCredSN, 
            decimal pFCPUFDest, decimal pFCP, decimal pFCPST)
        {
            this.icmsNormal = icmsNormal;
            this.pRedBC = pRedBC;
            this.pICMS = pICMS;
            this.pMVA = pMVA;
            this.pICMSST = pICMSST;
            this.pCredSN = pCredSN;
            this.pFCPUFDest = pFCPUFDest;
            this.pFCP = pFCP;
            this.pFCPST = pFCPST;

            ObjFisco.ObjIPI.destaca();
            destaca();
        }
        #endregion
        #region destaca
        /// <summary>
        /// In automatic mode the base is the item base plus IPI, reduced by pRedBC percent: VBC
        /// 1000, VIPI 50 and pRedBC 20 give 1050 × 80 / 100 = 840. In manual mode the base is
        /// whatever vBC holds.
        /// </summary>
        public decimal BaseRed
        {
            get
            {
                return ObjFisco.Automatico ?  util.Arredondar((ObjFisco.VBC + ObjFisco.ObjIPI.VIPI) * (100 - pRedBC) / 100, 2) : vBC;
            }
        }

        /// <summary>
        /// true uses ObjFisco.VBC alone, with neither IPI nor reduction; false uses BaseRed. With
        /// pICMS 18 and the numbers above, true gives 180 and false gives 151.2.
        /// </summary>
        public decimal getVICMS(bool zeroReducaoBC)
        {
            if (zeroReducaoBC)
                return util.Arredondar(ObjFisco.VBC * pICMS / 100, 2);
            else
                return util.Arredondar(BaseRed * pICMS / 100, 2);
        }
        /// <summary>
        /// Clears the three monophase fields first so that a change of CST leaves no old values
        /// behind. For CST 61, quantity 100 with pRedBC 1.5 gives a base of 150, and pMVA 1.2 then
        /// gives 180.
        /// </summary>
        private void destaca_Monofasico()
        {
            adRemICMSRet = vICMSMonoRet = qBCMonoRet = 0;
            if (CST == "61")
            {
                adRemICMSRet = pMVA;
                qBCMonoRet = util.Arredondar(ObjFisco.ObjItem.Qtd_it * pRedBC, 2);
                vICMSMonoRet = util.Arredondar(qBCMonoRet * adRemICMSRet, 2);
            }
        }
        private void destaca_Normal()
        {
            // Zeroing first keeps amounts from an earlier CST out of the result once the normal
            // group no longer applies.
            vBC = VICMS = vBCFCP = vFCP = 0;
            if (xml_destaca_Normal())
            {
                vBC = BaseRed;
                vICMS = getVICMS(false);

                // The FCP uses the same base as the ICMS; with pFCP 0 both FCP values stay at
                // zero.
                if (pFCP > 0)
                {
                    vBCFCP = vBC;
                    vFCP = util.Arredondar(vBCFCP * pFCP / 100, 2);
                }
            }
        }
        private void destaca_ST()
        {
            if (xml_destaca_ST())
            {
                // The ST base is BaseRed raised by pMVA percent, and the FCP-ST base is set equal
                // to it. BaseRed 840 and pMVA 40 give 1176; pICMSST 18 gives 211.68, minus the own
                // ICMS of 151.2, so vICMSST is 60.48.
                vBCFCPST = vBCST = util.Arredondar(BaseRed * (pMVA / 100 + 1), 2);
                vICMSST = util.Arredondar(vBCST * pICMSST / 100, 2) - getVICMS(false);

                // A zero pFCPST clears both FCP-ST fields, including the base that was just
                // copied.
                if (pFCPST > 0)
                {
                    vFCPST = util.Arredondar(vBCFCPST * pFCPST / 100, 2);
                }
                else
                {
                    vBCFCPST = vFCPST = 0;
                }
            }
            else
            {
                vBCFCPST = vFCPST = vBCST = vICMSST = 0;
            }
        }
        private void destaca_Credito_SN()
        {
            // BaseRed 840 with pCredSN 1.25 gives a credit of 10.5; codes rejected by
            // xml_destaca_Credito_SN get 0.
            vCredICMSSN = xml_destaca_Credito_SN() ? util.Arredondar(BaseRed * PCredSN / 100, 2) : 0;
        }
        private void destaca_Partilha()
        {
            if (xml_destaca_Partilha())
            {
                vBCFCPUFDest = vBCUFDest = BaseRed;
                // Each tax is rounded before the difference is taken: base 1000, pICMSST 18 and
                // pICMS 12 give 180 - 120 = 60.
                decimal vICMSUFOutros = util.Arredondar(vBCUFDest * pICMSST / 100, 2) - util.Arredondar(vBCUFDest * pICMS / 100, 2);

                vFCPUFDest = util.Arredondar(vBCUFDest * pFCPUFDest / 100, 2);
                // The destination gets pICMSInterPart percent of the difference and the sender
                // gets the rest, so the two always add up to vICMSUFOutros; with 80 the split is
                // 48 and 12.
                vICMSUFDest = util.Arredondar(vICMSUFOutros * pICMSInterPart / 100, 2);
                vICMSUFRemet = vICMSUFOutros - vICMSUFDest;
            }
            else
            {
                // The rates pFCPUFDest and pICMSInterPart are cleared as well, so sharing stays
                // off on later calls until pICMSInterPart is set again.
                vBCUFDest = pFCPUFDest = pICMSInterPart = vFCPUFDest = vICMSUFDest = vICMSUFRemet = 0;
            }
        }
        private void destaca_Desoneracao()
        {
            nfe nfe = ObjFisco.ObjNFe;
            // Relief applies only with a non-null NFe whose NFCe flag is false and whose ObjForn
            // state is RJ.
            bool zerarRJ = nfe != null && !nfe.NFCe && nfe.ObjForn.Estado_cli == "RJ";

            // Both relief branches set the same motDesICMS code; any other CST or state clears the
            // amount and leaves motDesICMS empty.
            if (cst == "40" && zerarRJ)
            {
                // For code 40 the relieved amount is the tax on the reduced base.
                vICMSDeson = getVICMS(false);
                motDesICMS = "3";
            }
            else if (cst == "20" && pRedBC > 0 && zerarRJ)
            {
                // Full tax minus reduced tax; getVICMS(true) leaves out IPI while getVICMS(false)
                // includes it through BaseRed. VBC 1000, no IPI, pRedBC 20 and pICMS 18 give 180 -
                // 144 = 36.
                vICMSDeson = getVICMS(true) - getVICMS(false);
                motDesICMS = "3";
            }
            else
            {
                vICMSDeson = 0;
                motDesICMS = "";
            }
        }

        /// <summary>
        /// Loads amounts typed by hand, and any string that fails to parse, null or empty included,
        /// becomes 0. cst, origem, pRedBC and the monophase and relief fields are left unchanged.
        /// Because vBC is set directly, BaseRed returns it while ObjFisco.Automatico is false.
        /// </summary>
        public void destacaManual(bool icmsNormal, 
            string vBC, string pICMS, string vICMS, 
            string pMVA, string vBCST, string pICMSST, string vICMSST,
            string pCredSN, string vCredICMSSN, 
            string vBCUFDest, string pFCPUFDest, string pICMSInterPart, string vFCPUFDest, string vICMSUFDest, string vICMSUFRemet,
            string vBCFCP, string pFCP, string vFCP,
            string vBCFCPST, string pFCPST, string vFCPST)
        {
            this.icmsNormal = icmsNormal;

            decimal.TryParse(vBC, out this.vBC);
            decimal.TryParse(pICMS, out this.pICMS);
            decimal.TryParse(vICMS, out this.vICMS);
            decimal.TryParse(pMVA, out this.pMVA);
            decimal.TryParse(vBCST, out this.vBCST);
            decimal.TryParse(pICMSST, out this.pICMSST);
            decimal.TryParse(vICMSST, out this.vICMSST);
            decimal.TryParse(pCredSN, out this.pCredSN);
            decimal.TryParse(vCredICMSSN, out this.vCredICMSSN);
            
            decimal.TryParse(vBCUFDest, out this.vBCUFDest);
            decimal.TryParse(pFCPUFDest , out this.pFCPUFDest);
            decimal.TryParse(pICMSInterPart, out this.pICMSInterPart);
            decimal.TryParse(vFCPUFDest, out this.vFCPUFDest);
            decimal.TryParse(vICMSUFDest, out this.vICMSUFDest);
            decimal.TryParse(vICMSUFRemet, out this.vICMSUFRemet);

            decimal.TryParse(vBCFCP, out this.vBCFCP);
            decimal.TryParse(pFCP, out this.pFCP);
            decimal.TryParse(vFCP, out this.vFCP);

            decimal.TryParse(vBCFCPST, out this.vBCFCPST);
            decimal.TryParse(pFCPST, out this.pFCPST);
            decimal.TryParse(vFCPST, out this.vFCPST);
        }

        #endregion
    }
}
