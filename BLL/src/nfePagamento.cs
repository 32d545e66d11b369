/*
 * Represents one NF-e payment entry: type code, amount, description and optional card data.
 */
using System;
using System.Collections.Generic;

namespace BLL
{
    public class nfePagamento
    {
        private string tPag;
        private decimal vPag;
        private string xPag;
        private nfeCard card;

        /// <summary>
        /// Returns a new one-item list on each call, with type "90", amount 0 and an empty
        /// description.
        /// </summary>
        public static List<nfePagamento> getSemPagamento()
        {
            return new List<nfePagamento>() { new nfePagamento("90", 0M, string.Empty) };
        }

        public nfePagamento()
        { }

        public nfePagamento(string tPag, string vPag, string xPag)
        {
            this.tPag = tPag;
            // A value that fails to parse in the current culture leaves vPag at 0.
            Decimal.TryParse(vPag, out this.vPag);
            this.xPag = xPag;
        }

        public nfePagamento(string tPag, decimal vPag, string xPag)
        {
            this.tPag = tPag;
            this.vPag = vPag;
            this.xPag = xPag;
        }

        public string TPag
        {
            get
            {
                return tPag;
            }
            set
            {
                tPag = value;
            }
        }

        public decimal VPag
        {
            get
            {
                return vPag;
            }
            set
            {
                vPag = value;
            }
        }

        public nfeCard Card
        {
            get
            {
                return card;
            }
            set
            {
                card = value;
            }
        }

        /// <summary>
        /// False for a null type; otherwise true only when the first two characters are "99".
        /// </summary>
        public bool Outros
        {
            get
            {
                return tPag != null && tPag.Substring(0, 2) == "99";
            }
        }

        public string XPag
        {
            get
            {
                return xPag;
            }
            set
            {
                xPag = value;
            }
        }
    }
}
