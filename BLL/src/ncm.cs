/*
 * Holds one record of a code with its rates, built from a DataRow whose eight columns are read as
 * text and parsed in the constructor. Numeric columns that fail to parse stay 0. The code is
 * stored as given but read back left-padded to eight characters.
 */
using Newtonsoft.Json;
using System;
using System.Data;

namespace BLL
{
    public class ncm
    {
        public static ncm retornaNCM(DataRow row)
        {
            return new ncm(row["ncm"].ToString(),
                row["ex"].ToString(),
                row["tipo"].ToString(),
                row["descricao"].ToString(),
                row["nacional"].ToString(),
                row["importado"].ToString(),
                row["estadual"].ToString(),
                row["municipal"].ToString());
        }

        /// <summary>
        /// Written to JSON as "id" in its stored, unpadded form, unlike the padded value that
        /// Codigo returns.
        /// </summary>
        [JsonProperty("id")]
        private string codigo;

        public string Codigo
        {
            // "123" becomes "00000123", while longer values are unchanged. Throws if no code was
            // ever set, as with the parameterless constructor.
            get { return codigo.PadLeft(8, '0'); }
            set {
                // Null or empty assignments are ignored, so the previous code is kept.
                if (!string.IsNullOrEmpty(value))
                    codigo = value;
            }
        }

        private int ex;

        public int EX
        {
            get { return ex; }
            set { ex = value; }
        }

        private int tipo;

        public int Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }
                
        private string descricao;

        public string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }

        private decimal nacional;

        public decimal Nacional
        {
            get { return nacional; }
            set { nacional = value; }
        }

        private decimal importado;

        public decimal Importado
        {
            get { return importado; }
            set { importado = value; }
        }

        private decimal estadual;

        public decimal Estadual
        {
            get { return estadual; }
            set { estadual = value; }
        }

        private decimal municipal;

        public decimal Municipal
        {
            get { return municipal; }
            set { municipal = value; }
        }

        public ncm() { }

        public ncm(string codigo, string ex, string tipo, string descricao, string nacinal, string importado, string estadual, string municipal)
        {
            this.codigo = codigo;
            // A failed parse leaves the field at 0, so blank columns give 0.
            Int32.TryParse(ex, out this.ex);
            Int32.TryParse(tipo, out this.tipo);
            this.descricao = descricao;
            Decimal.TryParse(nacinal, out nacional);
            Decimal.TryParse(importado, out this.importado);
            Decimal.TryParse(estadual, out this.estadual);
            Decimal.TryParse(municipal, out this.municipal);
        }

        /// <summary>
        /// "1234" or an empty value returns the current padded Codigo; values of eight or more
        /// characters are returned unchanged.
        /// </summary>
        private string validateCodigo(string value)
        {
            if (string.IsNullOrEmpty(value) || value.Length < 8)
                return Codigo;

            return value;
        }
    }
}
