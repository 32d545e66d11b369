/*
 * Holds the COFINS CST and rate for one item and derives the COFINS amount from the VBC inherited
 * from fiscoCalc when destaca runs; vCOFINS stays 0 until then unless it is set directly.
 */
namespace BLL
{
    public class COFINS : fiscoCalc
    {
        string cst;
        decimal pCOFINS;
        decimal vCOFINS;

        public COFINS(string cst, string pCOFINS)
        {
            this.cst = cst;
            // decimal.TryParse sets the out value to 0 on failure, so a null or unparsable rate
            // leaves pCOFINS at 0 and destaca then works from a zero rate.
            decimal.TryParse(pCOFINS, out this.pCOFINS);
        }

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
        public decimal PCOFINS
        {
            get
            {
                return pCOFINS;
            }
            set
            {
                pCOFINS = value;
            }
        }
        public decimal VCOFINS
        {
            get
            {
                return vCOFINS;
            }
            set
            {
                vCOFINS = value;
            }
        }
        public override void destaca()
        {
            // The rate is a percentage: VBC 1000 and pCOFINS 7.6 pass 76 to util.Arredondar with
            // 2.
            vCOFINS = util.Arredondar(VBC * pCOFINS / 100, 2);
        }
    }
}
