/*
 * Holds the PIS CST and rate for one item and derives vPIS from the VBC inherited from fiscoCalc
 * when destaca runs; until then vPIS stays 0 unless it is set directly.
 */
namespace BLL
{
    public class PIS : fiscoCalc
    {
        string cst;
        decimal pPIS;
        decimal vPIS;

        public PIS(string cst, string pPIS)
        {
            this.cst = cst;
            // A null or unparsable rate leaves pPIS at 0, because decimal.TryParse zeroes its out
            // value on failure.
            decimal.TryParse(pPIS, out this.pPIS);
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
        public decimal PPIS
        {
            get
            {
                return pPIS;
            }
            set
            {
                pPIS = value;
            }
        }
        public decimal VPIS
        {
            get
            {
                return vPIS;
            }
            set
            {
                vPIS = value;
            }
        }
        public override void destaca()
        {
            // Percentage of the base: VBC 1000 and pPIS 1.65 pass 16.5 to util.Arredondar with 2.
            vPIS = util.Arredondar(VBC * pPIS / 100, 2);
        }
    }
}
