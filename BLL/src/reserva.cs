/*
 * Holds a reservation code and description, built from strings or from a DataRow, and exposes the
 * code as an object through getCodigo for iCodigo.
 */
using System.Data;

namespace BLL
{
    public class reserva : iCodigo
    {
        private int cod_reserva;
        private string desc_reserva;

        public int Cod_reserva { get => cod_reserva; set => cod_reserva = value; }
        public string Desc_reserva { get => desc_reserva; set => desc_reserva = value; }

        public reserva(string cod_reserva,string desc_reserva)
        {
            // A non-numeric code leaves cod_reserva at 0.
            int.TryParse(cod_reserva, out this.cod_reserva);
            this.desc_reserva = desc_reserva;
        }

        public object getCodigo()
        {
            return this.cod_reserva;
        }

        public static reserva retornaReserva(DataRow row)
        {
            // Reads the columns by name, so the row must contain cod_reserva and desc_reserva.
            // DBNull turns into an empty string through ToString.
            return new reserva(row["cod_reserva"].ToString(),
                row["desc_reserva"].ToString());
        }
    }
}
