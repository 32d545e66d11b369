/*
 * Holds one consultation record, built either from a fixed-width text line or from database rows
 * through the retorna factories. Both paths end in the six-string constructor. It parses the id
 * and date with TryParse, so bad values become 0 or DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace BLL
{
    public class consultas_unimed
    {
        private Int32 id;
        private String numero_carteira;
        private DateTime data;
        private String nome_socio;
        private String nome_dependente;
        private String nome_medico;

        public int Id { get => id; set => id = value; }
        public string Numero_carteira { get => numero_carteira; set => numero_carteira = value; }
        public DateTime Data { get => data; set => data = value; }
        public string Nome_socio { get => nome_socio; set => nome_socio = value; }
        public string Nome_dependente { get => nome_dependente; set => nome_dependente = value; }
        public string Nome_medico { get => nome_medico; set => nome_medico = value; }


        /// <summary>
        /// Reads fixed columns: card number from 7 for 13 characters, date from 24 for 10,
        /// nome_socio from 61 for 30, nome_medico from 92 for 40 and nome_dependente from 142 for
        /// 30. Each name is trimmed on the right. The line must be at least 172 characters long or
        /// Substring throws. The empty id always parses to 0.
        /// </summary>
        public consultas_unimed(String line)
            :this(string.Empty, line.Substring(7, 13), line.Substring(24, 10), line.Substring(61, 30).TrimEnd(), line.Substring(142, 30).TrimEnd(), line.Substring(92, 40).TrimEnd())
        {
        }
        
        public consultas_unimed(String id, String numero_carteira, String data, String nome_socio, String nome_dependente, String nome_medico)
        {
            Int32.TryParse(id, out this.id);
            this.numero_carteira = numero_carteira;
            DateTime.TryParse(data, out this.data);
            this.nome_socio = nome_socio;
            this.nome_dependente = nome_dependente;
            this.nome_medico = nome_medico;
        }

        /// <summary>
        /// Builds one record per row through retornaConsultaUnimed; an empty table gives an empty
        /// list.
        /// </summary>
        public static List<consultas_unimed> retornaConsultasUnimed(System.Data.DataTable table)
        {
            List<consultas_unimed> listaConsultasUnimed = new List<consultas_unimed>();
            foreach (System.Data.DataRow row in table.Rows)
                listaConsultasUnimed.Add(retornaConsultaUnimed(row));
            return listaConsultasUnimed;
        }

        public static consultas_unimed retornaConsultaUnimed(System.Data.DataRow row)
        {
            return new consultas_unimed(row["id"].ToString(), row["numero_carteira"].ToString(), row["data"].ToString(), row["nome_socio"].ToString(), row["nome_dependente"].ToString(), row["nome_medico"].ToString());
        }
    }
}
