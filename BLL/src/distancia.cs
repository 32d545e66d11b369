/*
 * Holds an id, a km figure and a value, each parsed from the text of a DataRow. getDistancias maps
 * every row of a table through retornaUm, keeping row order.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace BLL
{
    public class distancia
    {
        private int id;
        private decimal km;
        private decimal valor;

        public int Id { get { return id; } set { id = value; } }
        public decimal Km { get { return km; } set { km = value; } }
        public decimal Valor { get { return valor; } set { valor = value; } }

        public distancia(string id, string km, string valor)
        {
            // A field that fails to parse stays 0 instead of throwing, so an empty or DBNull cell
            // yields 0.
            int.TryParse(id, out this.id);
            Decimal.TryParse(km, out this.km);
            Decimal.TryParse(valor, out this.valor);
        }

        public static distancia retornaUm(DataRow row)
        {
            // The distancia column supplies Km. If any of the three columns is missing, the row
            // indexer throws.
            return new distancia(
                        row["id"].ToString(),
                        row["distancia"].ToString(),
                        row["valor"].ToString()
                    );
        }
        public static List<distancia> getDistancias(DataTable table)
        {
            List<distancia> lista = new List<distancia>();
            foreach (DataRow row in table.Rows)
            {
                lista.Add(retornaUm(row));
            }
            return lista;
        }
    }
}
