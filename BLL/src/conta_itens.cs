/*
 * Represents one item of a conta, with its parcel number, value, due and payment dates and an
 * optional reserva. Values are parsed with TryParse, so an empty payment date leaves
 * DateTime.MinValue. getNaoPaga treats that as unpaid, and getDataPagamentoString builds on
 * getNaoPaga.
 */
using System;
using System.Collections.Generic;

namespace BLL
{
    public class conta_itens:iCodigo
    {
        private int cod_ci;
        private int numero_parcela_ci;
        private reserva objReserva;
        private String numero_ci;
        private decimal valor_ci;
        private DateTime data_vencimento_ci;
        private DateTime data_pagamento_ci;

        public int Cod_ci { get => cod_ci; set => cod_ci = value; }
        public int Numero_parcela_ci { get => numero_parcela_ci; set => numero_parcela_ci = value; }
        public reserva ObjReserva { get => objReserva; set => objReserva = value; }
        public string Numero_ci { get => numero_ci; set => numero_ci = value; }
        public decimal Valor_ci { get => valor_ci; set => valor_ci = value; }
        public DateTime Data_vencimento_ci { get => data_vencimento_ci; set => data_vencimento_ci = value; }
        public DateTime Data_pagamento_ci { get => data_pagamento_ci; set => data_pagamento_ci = value; }

        /// <summary>
        /// Leaves the code at 0 and ObjReserva null.
        /// </summary>
        public conta_itens(String numero_parcela_ci, String numero_ci, String valor_ci, 
                           String data_vencimento_ci, String data_pagamento_ci)
            :this(string.Empty, numero_parcela_ci, null, numero_ci, valor_ci, 
                 data_vencimento_ci, data_pagamento_ci)
        {
        }

        public conta_itens(String cod_ci, String numero_parcela_ci, reserva objReserva, String numero_ci, 
                            String valor_ci, String data_vencimento_ci, String data_pagamento_ci)
        {
            Int32.TryParse(cod_ci, out this.cod_ci);
            Int32.TryParse(numero_parcela_ci, out this.numero_parcela_ci);
            this.objReserva = objReserva;
            this.numero_ci = numero_ci;
            Decimal.TryParse(valor_ci, out this.valor_ci);
            DateTime.TryParse(data_vencimento_ci, out this.data_vencimento_ci);
            DateTime.TryParse(data_pagamento_ci, out this.data_pagamento_ci);
        }

        public object getCodigo()
        {
            return cod_ci;
        }

        /// <summary>
        /// ObjReserva must be set before this is called. Returns true only for a reserva with a
        /// positive code whose description is not exactly "Caixa".
        /// </summary>
        public Boolean getPodeCancelar()
        {
            return objReserva.Cod_reserva > 0 && objReserva.Desc_reserva != "Caixa";
        }

        /// <summary>
        /// MinValue is what TryParse leaves for an empty or unparsable payment date, so such an
        /// item counts as unpaid.
        /// </summary>
        public Boolean getNaoPaga()
        {
            return data_pagamento_ci == DateTime.MinValue;
        }

        /// <summary>
        /// Unpaid items give an empty string. Paid ones give day/month/four-digit year, where '/'
        /// is replaced by the current culture's date separator.
        /// </summary>
        public String getDataPagamentoString()
        {
            return getNaoPaga() ? string.Empty : data_pagamento_ci.ToString("dd/MM/yyyy");
        }

        public static List<conta_itens> retornaContaItens(System.Data.DataTable table)
        {
            List<conta_itens> listaContaItems = new List<conta_itens>();
            foreach (System.Data.DataRow row in table.Rows)
                listaContaItems.Add(retornaContaItem(row));
            return listaContaItems;
        }

        /// <summary>
        /// Reads the reserva from the same row through reserva.retornaReserva. A DBNull payment
        /// date turns into an empty string through ToString, so it counts as unpaid.
        /// </summary>
        public static conta_itens retornaContaItem(System.Data.DataRow row)
        {
            return new conta_itens(row["cod_ci"].ToString(), row["numero_parcela_ci"].ToString(), reserva.retornaReserva(row), row["numero_ci"].ToString(), row["valor_ci"].ToString(),
                        row["data_vencimento_ci"].ToString(), row["data_pagamento_ci"].ToString());
        }
    }
}
