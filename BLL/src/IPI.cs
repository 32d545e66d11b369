/*
 * Holds the IPI CST and rate for one item and derives vIPI from the inherited VBC when destaca
 * runs. ICMS.BaseRed reads VIPI, so this calculation has to run before the ICMS is computed.
 */
namespace BLL
{
    public class IPI : fiscoCalc
    {
        string cst;
        decimal pIPI;
        decimal vIPI;

        public IPI(string cst, string pIPI)
        {
            this.cst = cst;
            // A null or unparsable rate leaves pIPI at 0, since decimal.TryParse zeroes its out
            // value on failure.
            decimal.TryParse(pIPI, out this.pIPI);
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
        public decimal PIPI
        {
            get
            {
                return pIPI;
            }

            set
            {
                pIPI = value;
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
        public override void destaca()
        {            
            // Percentage of the base: VBC 1000 and pIPI 5 pass 50 to util.Arredondar with 2.
            vIPI = util.Arredondar(VBC * pIPI / 100, 2);
        }
    }
}
