/*
 * Holds the four card fields of an NF-e payment as plain strings, stored with no checks or
 * conversion. An nfePagamento carries one through its Card property, which stays null unless
 * assigned.
 */
namespace BLL
{
    public class nfeCard
    {
        private string tpIntegra;
        private string cnpj;
        private string tBand;
        private string cAut;

        public string TpIntegra
        {
            get
            {
                return tpIntegra;
            }
            set
            {
                tpIntegra = value;
            }
        }

        public string CNPJ
        {
            get
            {
                return cnpj;
            }
            set
            {
                cnpj = value;
            }
        }

        public string TBand
        {
            get
            {
                return tBand;
            }
            set
            {
                tBand = value;
            }
        }

        public string CAut
        {
            get
            {
                return cAut;
            }
            set
            {
                cAut = value;
            }
        }
    }
}
