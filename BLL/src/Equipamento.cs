/*
 * Holds one equipment record: store id, name, own id and creation and update timestamps.
 */
using System;

namespace BLL
{
    public class Equipamento
    {
        public int lojaId { get; set; }

        public string nome { get; set; }

        public int id { get; set; }

        public DateTime createdAt { get; set; }

        public DateTime updatedAt { get; set; }
    }
}
