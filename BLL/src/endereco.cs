/*
 * Address record that maps between database rows and a JSON form. JSON is opt-in: the private
 * fields are written under short names such as "logradouro" and "uf", the local Id is left out,
 * and the JSON "id" carries NuvemId. Rows are read with or without a column prefix, and getCodigo
 * exposes the local Id.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;

namespace BLL
{
    [JsonObject(MemberSerialization.OptIn)]
    public class endereco:iCodigo
    {
        /// <summary>
        /// A public property, but it is still serialized under "lojaId" only because it carries
        /// JsonProperty.
        /// </summary>
        [JsonProperty(PropertyName = "lojaId")]
        public int lojaId { get; set; }

        private int id;

        [JsonProperty(PropertyName = "cep")]
        private String cep_cli;

        [JsonProperty(PropertyName = "logradouro")]
        private String endereco_cli;

        [JsonProperty(PropertyName = "numero")]
        private String num_end_cli;

        [JsonProperty(PropertyName = "complemento")]
        private String comp_cli;

        [JsonProperty(PropertyName = "bairro")]
        private String bairro_cli;

        [JsonProperty(PropertyName = "cidade")]
        private String cidade_cli;

        [JsonProperty(PropertyName = "uf")]
        private String estado_cli;

        [JsonProperty(PropertyName = "codigo_municipio")]
        private String cod_municipio_cli;

        /// <summary>
        /// A string, so the JSON id is kept as text separately from the integer local Id.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        private String nuvemId;

        [JsonProperty(PropertyName = "parceiroId")]
        private int parceiroId;

        public int Id { get => id; set => id = value; }
        public String Cep_cli { get => cep_cli; set => cep_cli = value; }
        public String Endereco_cli { get => endereco_cli; set => endereco_cli = value; }
        public String Num_end_cli { get => num_end_cli; set => num_end_cli = value; }
        public String Comp_cli { get => comp_cli; set => comp_cli = value; }
        public String Bairro_cli { get => bairro_cli; set => bairro_cli = value; }
        public String Cidade_cli { get => cidade_cli; set => cidade_cli = value; }
        public String Estado_cli { get => estado_cli; set => estado_cli = value; }
        public String Cod_municipio_cli { get => cod_municipio_cli; set => cod_municipio_cli = value; }
        public string NuvemId { get => nuvemId; set => nuvemId = value; }
        public int ParceiroId { get => parceiroId; set => parceiroId = value; }

        /// <summary>
        /// Concatenates endereco_cli, the number, bairro, cidade and estado; with "A", "10", "B",
        /// "C", "D" it gives "A, 10 - B - C - D". Null parts become empty, so the separators remain
        /// when a part is missing. comp_cli and cep_cli are not included.
        /// </summary>
        public string EnderecoCompletoEnter { get => ((endereco_cli + ", " + Num_end_cli + " - " + bairro_cli + " - " + cidade_cli + " - " + estado_cli)); }

        /// <summary>
        /// Checks only the eight address text fields; lojaId, Id, NuvemId and ParceiroId are
        /// ignored. An address with an id but no text therefore still counts as empty.
        /// </summary>
        public bool isEmpty() {
            return string.IsNullOrEmpty(cep_cli) &&
                string.IsNullOrEmpty(endereco_cli) &&
                string.IsNullOrEmpty(num_end_cli) &&
                string.IsNullOrEmpty(comp_cli) &&
                string.IsNullOrEmpty(bairro_cli) &&
                string.IsNullOrEmpty(estado_cli) &&
                string.IsNullOrEmpty(cidade_cli) &&
                string.IsNullOrEmpty(cod_municipio_cli);
        }

        public endereco()
        {

        }

        /// <summary>
        /// Convert.ToInt32 throws on empty or non-numeric id text. A row whose id is DBNull, which
        /// ToString turns into an empty string, therefore fails here.
        /// </summary>
        public endereco(String id, String cep_cli, String endereco_cli, String num_end_cli,
            String comp_cli, String bairro_cli, String cidade_cli, String estado_cli,
            String cod_municipio_cli)
        {
            this.id = Convert.ToInt32(id);
            this.cep_cli = cep_cli;
            this.endereco_cli = endereco_cli;
            this.num_end_cli = num_end_cli;
            this.comp_cli = comp_cli;
            this.bairro_cli = bairro_cli;
            this.cidade_cli = cidade_cli;
            this.estado_cli = estado_cli;
            this.cod_municipio_cli = cod_municipio_cli;
        }

        /// <summary>
        /// Reads columns named as the prefix, a dot, then the field name; with prefix "e" it reads
        /// "e.cep_cli". Addresses under different prefixes can therefore be read from one row.
        /// </summary>
        public static endereco retornaEndereco(DataRow row, String prefixo)
        {
            return new endereco(row[prefixo + ".id"].ToString(), row[prefixo + ".cep_cli"].ToString(),
                row[prefixo + ".endereco_cli"].ToString(), row[prefixo + ".num_end_cli"].ToString(),
                row[prefixo + ".comp_cli"].ToString(), row[prefixo + ".bairro_cli"].ToString(),
                row[prefixo + ".cidade_cli"].ToString(), row[prefixo + ".estado_cli"].ToString(),
                row[prefixo + ".cod_municipio_cli"].ToString());
        }

        public static endereco retornaEndereco(DataRow row)
        {
            return new endereco(row["id"].ToString(), row["cep_cli"].ToString(),
                row["endereco_cli"].ToString(), row["num_end_cli"].ToString(),
                row["comp_cli"].ToString(), row["bairro_cli"].ToString(),
                row["cidade_cli"].ToString(), row["estado_cli"].ToString(),
                row["cod_municipio_cli"].ToString());
        }

        /// <summary>
        /// Builds one endereco per row using the unprefixed column names.
        /// </summary>
        public static List<endereco> retornaEnderecos(DataTable table)
        {
            List<endereco> listaEndereco = new List<endereco>();
            foreach (DataRow row in table.Rows)
                listaEndereco.Add(retornaEndereco(row));
            return listaEndereco;
        }

        public Object getCodigo()
        {
            return id;
        }

        /// <summary>
        /// Builds a new list of four blank addresses on every access, so changes to one result
        /// never affect the next.
        /// </summary>
        public static List<endereco> Empty { get => new List<endereco>() { new endereco(), new endereco(), new endereco(), new endereco() }; }
    }
}
