/*
 * Holds one line of grouped summary data: a date, a type label, a count stored as a string and a
 * decimal total. It only stores values and computes nothing.
 */
using System;

namespace BLL
{
    public class sat_group
    {
        private DateTime data;
        private string tipo;
        private string count;
        private decimal total;

        public DateTime Data
        {
            get { return data; }
            set { data = value; }
        }
        public string Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }
        public string Count
        {
            get { return count; }
            set { count = value; }
        }
        public decimal Total
        {
            get { return total; }
            set { total = value; }
        }
    }
}
