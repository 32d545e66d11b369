/*
 * Builds maquina objects from DataTable rows: getMaquinas calls retornaUm for each row, which
 * reads the id_maq, numero, mac and nome columns as text and hands them to the constructor.
 */
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;

namespace BLL
{
    public class maquina
    {
        private int id_maq;
        private int numero;
        private string mac;
        private string nome;
        private bool duplicado;

        public int Id_maq
        {
            get => id_maq;
            set => id_maq = value;
        }

        public int Numero
        {
            get => numero;
            set => numero = value;
        }

        public string Mac
        {
            get => mac;
            set => mac = value;
        }

        public string Nome
        {
            get => nome;
            set => nome = value;
        }

        /// <summary>
        /// Duplicado is not set by the constructor or by the row readers here, so it starts false.
        /// </summary>
        public bool Duplicado
        {
            get => duplicado;
            set => duplicado = value;
        }

        /// <summary>
        /// Both numeric fields become 0 when their text is empty or not an integer, and DBNull
        /// columns give an empty string from ToString.
        /// </summary>
        public maquina(string id_maq, string numero, string mac, string nome)
        {
            int.TryParse(id_maq, out this.id_maq);
            int.TryParse(numero, out this.numero);
            this.mac = mac;
            this.nome = nome;
        }

        public static maquina retornaUm(DataRow row)
        {
            return new maquina(row["id_maq"].ToString(), row["numero"].ToString(), row["mac"].ToString(), row["nome"].ToString());
        }

        public static List<maquina> getMaquinas(DataTable table)
        {
            var list = new List<maquina>();
            foreach (DataRow row in table.Rows)
            {
                list.Add(retornaUm(row));
            }
            return list;
        }
    }
}
