/*
 * Turns rows of a DataTable into imp objects, one per row: getImpressoras loops over the rows, and
 * retornaUm reads the numero, cod_param and desc_param columns as text and passes them to the
 * constructor, which splits desc_param into nome, modelo and endereco.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;

namespace BLL
{
    public class imp
    {
        private int numero;
        private string cod_param;
        private string desc_param;
        private string nome;
        private string modelo;
        private string endereco;

        public int Numero
        {
            get => numero;
            set => numero = value;
        }

        public string Cod_param
        {
            get => cod_param;
            set => cod_param = value;
        }

        public string Desc_param
        {
            get => desc_param;
            set => desc_param = value;
        }

        public string Nome { get => nome; set => nome = value; }
        public string Endereco { get => endereco; set => endereco = value; }
        public string Modelo { get => modelo; set => modelo = value; }

        /// <summary>
        /// numero falls to 0 when its text is not an integer. desc_param is split on single spaces,
        /// so "A_B X C_D" gives nome "A B", modelo "X" and endereco "C D". Tokens past the third
        /// are ignored, and missing ones leave modelo or endereco null.
        /// </summary>
        public imp(string numero, string cod_param, string desc_param)
        {
            int.TryParse(numero, out this.numero);
            this.cod_param = cod_param;
            this.desc_param = desc_param;
            string[] dados = desc_param.Split(' ');
            nome = dados[0].Replace("_", " ");
            if (dados.Length > 1)
                modelo = dados[1];
            if (dados.Length > 2)
                endereco = dados[2].Replace("_", " ");
        }

        public static imp retornaUm(DataRow row)
        {
            return new imp(row["numero"].ToString(), row["cod_param"].ToString(), row["desc_param"].ToString());
        }

        public static List<imp> getImpressoras(DataTable table)
        {
            var list = new List<imp>();
            foreach (DataRow row in table.Rows)
            {
                list.Add(retornaUm(row));
            }
            return list;
        }
    }
}
