/*
 * Holds an open flag, a start and end time, and a motivo text.
 */
using System;

namespace BLL
{
    public class Status
    {
        public bool aberto { get; set; }
        public DateTime inicio { get; set; }
        public DateTime fim { get; set; }
        public string motivo { get; set; }
    }
}
