/*
 * Holds an id, a uf code and two icms figures as decimals, built from the text of a DataRow
 * through the string constructor.
 */
using System;
using System.Data;

namespace BLL
{
    public class estado
    {
        private Int32 id;
        private String uf;
        private Decimal icms_interestadual;
        private Decimal icms_interno;
        public int Id { get { return id; } set { id = value; } }
        public string Uf { get { return uf; } set { uf = value; } }
        public decimal Icms_interestadual { get { return icms_interestadual; } set { icms_interestadual = value; } }
        public decimal Icms_interno { get { return icms_interno; } set { icms_interno = value; } }

        public estado(String id, String uf, String icms_interestadual, String icms_interno)
        {
            // TryParse leaves any field that fails to parse at 0, so an empty icms cell becomes 0
            // instead of throwing. Decimal.TryParse uses the current culture, the same culture the
            // row's ToString used.
            Int32.TryParse(id, out this.id);
            this.uf = uf;
            Decimal.TryParse(icms_interestadual, out this.icms_interestadual);
            Decimal.TryParse(icms_interno, out this.icms_interno);
        }

        public static estado retornaEstado(DataRow row)
        {
            return new estado(
                row["id"].ToString(),
                row["uf"].ToString(),
                row["icms_interestadual"].ToString(),
                row["icms_interno"].ToString()
                );
        }

    }
}
