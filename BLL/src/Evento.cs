/*
 * Holds an event tied to a store id and an equipment id, with a completion flag, its own id and
 * timestamps.
 */
using System;

namespace BLL
{
    public class Evento
    {
        public int lojaId { get; set; }
        public int equipamentoId { get; set; }
        public bool completo { get; set; }
        public int id { get; set; }
        public DateTime createdAt { get; set; }
        public DateTime updatedAt { get; set; }

        public override string ToString()
        {
            // ToLocalTime treats an Unspecified-kind createdAt as UTC and leaves a Local one
            // unchanged.
            return "id " + id + " até " +  createdAt.ToLocalTime();
        }
    }
}
