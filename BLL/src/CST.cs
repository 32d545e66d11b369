/*
 * Holds a code and a description plus three boolean flags that default to false. Both getFormatado
 * and ToString return the same text, the code and description joined as "code - desc".
 */
namespace BLL
{
    public class CST
    {
        public CST(string cst, string desc, bool alq = false, bool red_bc = false, bool cest = false)
        {
            this.cst = cst;
            this.desc = desc;
            this.alq = alq;
            this.red_bc = red_bc;
            this.cest = cest;
        }

        public string cst { get; set; }
        public string desc { get; set; }
        public bool alq { get; set; }
        public bool red_bc { get; set; }
        public bool cest { get; set; }

        public string getFormatado { get { return cst + " - " + desc; } }

        public override string ToString()
        {
            return cst + " - " + desc + "";
        }
    }

}
