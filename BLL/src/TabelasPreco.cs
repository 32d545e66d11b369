/*
 * Holds one store's price table: its name, a config string, ids and timestamps.
 */
using System;

namespace BLL
{
    public class TabelasPreco
    {
        public string nome { get; set; }
        public string config { get; set; }

        public int id { get; set; }
        public int lojaId { get; set; }
        public DateTime createdAt { get; set; }
        public DateTime updatedAt { get; set; }
    }
}
