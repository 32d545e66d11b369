/*
 * Carries the state of one connection exchange: a set of dates and counters, a return code and
 * message, and optional nested admin and computer records. The two-argument constructor fills only
 * the code and key, and setPipe then loads the dates and counters from one pipe-delimited string.
 */
using System;

namespace BLL
{
    public class Connection
    {
        public DateTime date_connection { get; set; }
        public DateTime date_pc { get; set; }
        public DateTime date_100mov { get; set; }
        public DateTime date_mysql { get; set; }
        public DateTime date_client { get; set; }
        public DateTime date_produto { get; set; }
        public int max_mov { get; set; }
        public int max_nfe { get; set; }
        public int max_titulos { get; set; }
        public int count_products { get; set; }
        public int pallas_code { get; set; }
        public String pallas_key_pc { get; set; }
        public int return_code { get; set; }

        public String msg { get; set; }
        public String pallas_version { get; set; }


        public String cnpj { get; set; }
        public AdminUser admin_user { get; set; }
        public Computer computer { get; set; }

        public Connection()
        {

        }

        public Connection(int codigoUsuario, String idPC)
        {
            pallas_code = codigoUsuario;
            pallas_key_pc = idPC;
        }

        /// <summary>
        /// Expects at least eight '|'-separated fields, in order four dates then four integers;
        /// fewer fields make the array index throw IndexOutOfRangeException. A field that fails to
        /// parse becomes DateTime.MinValue or 0, because TryParse resets its out value; for example
        /// a fifth field of "abc" leaves max_mov at 0. date_pc comes from the local clock, not from
        /// the string.
        /// </summary>
        public void setPipe(String pipe)
        {
            var array = pipe.Split('|');
            date_pc = DateTime.Now;
            DateTime.TryParse(array[0], out DateTime tempDate);
            date_100mov = tempDate;
            DateTime.TryParse(array[1], out tempDate);
            date_mysql = tempDate;
            DateTime.TryParse(array[2], out tempDate);
            date_client = tempDate;
            DateTime.TryParse(array[3], out tempDate);
            date_produto = tempDate;
            int.TryParse(array[4], out int tempInt);
            max_mov = tempInt;
            int.TryParse(array[5], out tempInt);
            max_nfe = tempInt;
            int.TryParse(array[6], out tempInt);
            max_titulos = tempInt;
            int.TryParse(array[7], out tempInt);
            count_products = tempInt;
        }
    }
}
