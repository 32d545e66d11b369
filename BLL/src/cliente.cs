/*
 * Holds one registered person or company, flagged as customer, supplier and/or employee, and
 * converts it between DataRow records, NF-e style fields, a store record and JSON. The static
 * retorna* factories read row columns as strings and pass them down a chain of constructors that
 * parse numbers and dates with TryParse, so unparsable text becomes 0 or DateTime.MinValue rather
 * than an error. Valida normalizes documents, phones and the price-change type and builds the
 * error text that getMensagemCadastroInvalido returns, so it must run before that getter is read.
 * Only members marked JsonProperty are serialized, several under names that differ from the field.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using static BLL.titulo;

namespace BLL
{
    /// <summary>
    /// OptIn means Newtonsoft serializes only the fields and properties tagged with JsonProperty;
    /// every untagged field, such as addresses, phones and dates, stays out of the JSON.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class cliente : prototype, iCodigo
    {
        /// <summary>
        /// Credential pair compared by the full row constructor, which raises privilegio_cli to
        /// privilegios.SUPORTE on a match, and written into the record by Valida when cod_cli is 2.
        /// </summary>
        private const string SUPORTE_USUARIO = "99";
        private const string SUPORTE_SENHA = "485796";

        /// <summary>
        /// Parsed from text with int.TryParse in the core constructor, so a non-numeric code leaves
        /// it at 0, which Valida reports as a missing code.
        /// </summary>
        [JsonProperty(PropertyName = "cod_cli")]
        private int cod_cli;
        /// <summary>
        /// Read from the row only by the complete mapping; the reduced mapping passes an empty
        /// string, which TryParse turns into 0.
        /// </summary>
        private int cod_cli_pai;
        /// <summary>
        /// Serialized as nome_fantasia, while razao_social_cli carries the legal name; getNFeNome
        /// prefers the latter.
        /// </summary>
        [JsonProperty(PropertyName = "nome_fantasia")]
        private string nome_cli;
        /// <summary>
        /// Serialized as ie and filled from the ie argument in the supplier and NF-e constructors,
        /// so it holds either value depending on the source.
        /// </summary>
        [JsonProperty(PropertyName = "ie")]
        private string rg_cli;
        /// <summary>
        /// Serialized as cnpj; holds either an 11 or 14 character document, and the store
        /// constructor sets juridica_cli from that length.
        /// </summary>
        [JsonProperty(PropertyName = "cnpj")]
        private string cpf_cli;
        /// <summary>
        /// Stays DateTime.MinValue when the source text is empty or not a parseable date.
        /// </summary>
        private DateTime dt_nasci_cli;
        /// <summary>
        /// Main phone; Valida reformats it through formataTelefone, and the nuvem_telefone1 getter
        /// strips the space back out for JSON.
        /// </summary>
        private string tel_cli;
        private string tel_cli1;
        private string tel_cli2;
        private string tel_cli3;
        [JsonProperty(PropertyName = "email1")]
        private string email_cli;
        /// <summary>
        /// Registration and change dates are only parsed here; nothing in this class sets them to
        /// the current time.
        /// </summary>
        private DateTime dt_cad_cli;
        private DateTime dt_alteracao_cli;
        private string cep_cli;
        private string endereco_cli;
        private string num_end_cli;
        private string comp_cli;
        private string bairro_cli;
        private string cidade_cli;
        private string estado_cli;
        /// <summary>
        /// Required, together with street, number, district, city and state, for
        /// PreencheEnderecoNFe to be true.
        /// </summary>
        private string cod_municipio_cli;
        /// <summary>
        /// Credit limit; getSaldoDisponivel adds saldo to it to get the spendable amount.
        /// </summary>
        [JsonProperty(PropertyName = "credito_limite")]
        private decimal limite_cred_cli;
        [JsonProperty(PropertyName = "credito_limite_dia")]
        private decimal limite_dia;
        /// <summary>
        /// Credit status code; nuvem_credito_ativo reports credit as active only when it is 0.
        /// </summary>
        private int stt_cred_cli;
        /// <summary>
        /// Free text on input, reduced by Valida to its first letter plus "%", e.g. "Desconto"
        /// becomes "D%".
        /// </summary>
        private string tipo_alt_cli;
        [JsonProperty(PropertyName = "credito_valor_alt")]
        private int valor_alt_cli;
        [JsonProperty(PropertyName = "credito_dia_pagamento")]
        private int dia_pgt_cli;
        [JsonProperty(PropertyName = "observacao")]
        private string obs_cli;
        [JsonProperty(PropertyName = "ativo")]
        private bool ativo_cli;
        [JsonProperty(PropertyName = "cliente")]
        private bool cliente_cli;
        [JsonProperty(PropertyName = "fornecedor")]
        private bool fornecedor;
        [JsonProperty(PropertyName = "funcionario")]
        private bool funcionario;
        private bool juridica_cli;
        [JsonProperty(PropertyName = "razao_social")]
        private string razao_social_cli;
        private string im_cli;
        private string cnae_cli;
        [JsonProperty(PropertyName = "email2")]
        private string email_cli1;
        private string nome_responsavel;

        /// <summary>
        /// Created empty by the parsing constructors but left null by the parameterless, store and
        /// NF-e constructors, so getTotalTitulos needs a list assigned first in those cases.
        /// </summary>
        private List<titulo> objTitulos;
        private bool enviar_titulos_email;


        [JsonProperty(PropertyName = "usuario_pdv")]
        private string usuario_cli;
        [JsonProperty(PropertyName = "senha_pdv")]
        private string senha_cli;
        /// <summary>
        /// Must equal senha_cli for Valida to pass; row mapping fills both from the same column, so
        /// loaded records always match.
        /// </summary>
        private string senha_conf;
        private byte[] foto_cli;
        private string privilegio_cli;
        private int tabela_preco_cli;
        private bool emissor_nfe_cli;
        private string regime_tributario_cli;
        private string certificado_digital_cli;
        /// <summary>
        /// This and the next three fields are filled only from the optional max, saldo, pagamento
        /// and titulosVencidos columns read by retornaCliente(DataRow); otherwise they stay 0 or
        /// MinValue.
        /// </summary>
        private int codigo_ultimo_movimento;
        private decimal saldo;
        private DateTime ultimo_pagamento;
        private int titulosVencidos;

        /// <summary>
        /// Set from the delivery_ped column by retornaClientesEntrega; not serialized.
        /// </summary>
        private int enderecoSelecionado;

        private bool bool0;
        private bool bool1;
        private bool bool2;
        private bool bool3;
        private decimal valor_mensalidade;
        private string numero_carteira;
        private string sexo;
        private string estado_civil;
        private string termo;
        private string grau_parentesco;
        private string nome_pai;
        private string nome_mae;
        private string suframa;
        [JsonProperty(PropertyName = "comissao_venda")]
        private decimal comissao_func;
        [JsonProperty(PropertyName = "desconto_maximo")]
        private decimal desconto_max;
        private string observacao_financeiro;
        private string observacao1;
        private string observacao2;
        //NuvemFiscal
        private int nuvemId;
        /// <summary>
        /// Only parsed from the row and not exposed to JSON; the id JSON property is derived from
        /// nuvemId instead.
        /// </summary>
        private int nuvemIdEndereco;
        private DateTime dataUpload;
        private string anexos;

        /// <summary>
        /// In retornaClientesEnderecos, index 0 holds a copy of the main address under code "0",
        /// followed by the extra addresses from each row.
        /// </summary>
        [JsonProperty(PropertyName = "enderecos")]
        private List<endereco> enderecos;
        /// <summary>
        /// Null until Valida runs, then empty when the record is valid or a CRLF-separated list of
        /// problems.
        /// </summary>
        private string mensagemCadastroInvalido;
        /// <summary>
        /// Cache for getNomeAbreviado, never cleared, so a later change to nome_cli does not
        /// refresh the abbreviated name.
        /// </summary>
        private string pdvNome;


        public int Cod_cli
        {
            get
            {
                return cod_cli;
            }

            set
            {
                cod_cli = value;
            }
        }

        public int Cod_cli_pai
        {
            get
            {
                return cod_cli_pai;
            }

            set
            {
                cod_cli_pai = value;
            }
        }

        public string Nome_cli
        {
            get
            {
                return nome_cli;
            }

            set
            {
                nome_cli = value;
            }
        }

        public string Rg_cli
        {
            get
            {
                return rg_cli;
            }

            set
            {
                rg_cli = value;
            }
        }

        public string Cpf_cli
        {
            get
            {
                return cpf_cli;
            }

            set
            {
                cpf_cli = value;
            }
        }

        public DateTime Dt_nasci_cli
        {
            get
            {
                return dt_nasci_cli;
            }

            set
            {
                dt_nasci_cli = value;
            }
        }

        public string Tel_cli
        {
            get
            {
                return tel_cli;
            }

            set
            {
                tel_cli = value;
            }
        }

        public string Tel_cli1
        {
            get
            {
                return tel_cli1;
            }

            set
            {
                tel_cli1 = value;
            }
        }

        public string Tel_cli2
        {
            get
            {
                return tel_cli2;
            }

            set
            {
                tel_cli2 = value;
            }
        }

        public string Tel_cli3
        {
            get
            {
                return tel_cli3;
            }

            set
            {
                tel_cli3 = value;
            }
        }

        public string Email_cli
        {
            get
            {
                return email_cli;
            }

            set
            {
                email_cli = value;
            }
        }

        public DateTime Dt_cad_cli
        {
            get
            {
                return dt_cad_cli;
            }

            set
            {
                dt_cad_cli = value;
            }
        }

        public DateTime Dt_alteracao_cli
        {
            get
            {
                return dt_alteracao_cli;
            }

            set
            {
                dt_alteracao_cli = value;
            }
        }

        public string Cep_cli
        {
            get
            {
                return cep_cli;
            }

            set
            {
                cep_cli = value;
            }
        }

        public string Endereco_cli
        {
            get
            {
                return endereco_cli;
            }

            set
            {
                endereco_cli = value;
            }
        }

        /// <summary>
        /// Requires the municipality code and five address parts to be non-empty; complement and
        /// CEP are not checked, and a null field counts as missing.
        /// </summary>
        public bool PreencheEnderecoNFe
        {
            get
            {
                return
                    !string.IsNullOrEmpty(cod_municipio_cli) &&
                    !string.IsNullOrEmpty(endereco_cli) &&
                    !string.IsNullOrEmpty(num_end_cli) &&
                    !string.IsNullOrEmpty(bairro_cli) &&
                    !string.IsNullOrEmpty(cidade_cli) &&
                    !string.IsNullOrEmpty(estado_cli);
            }
        }

        /// <summary>
        /// Null parts concatenate as empty text, so a missing number yields "Rua X,  - Centro -
        /// ..." rather than an exception.
        /// </summary>
        public string EnderecoCompletoEnter
        {
            get
            {
                return endereco_cli + ", " + Num_end_cli + " - " + bairro_cli + " - " + cidade_cli + " - " + estado_cli;
            }
        }

        public string Num_end_cli
        {
            get
            {
                return num_end_cli;
            }

            set
            {
                num_end_cli = value;
            }
        }

        public string Comp_cli
        {
            get
            {
                return comp_cli;
            }

            set
            {
                comp_cli = value;
            }
        }

        public string Bairro_cli
        {
            get
            {
                return bairro_cli;
            }

            set
            {
                bairro_cli = value;
            }
        }

        public string Cidade_cli
        {
            get
            {
                return cidade_cli;
            }

            set
            {
                cidade_cli = value;
            }
        }

        public string Estado_cli
        {
            get
            {
                return estado_cli;
            }

            set
            {
                estado_cli = value;
            }
        }

        public string Cod_municipio_cli
        {
            get
            {
                return cod_municipio_cli;
            }

            set
            {
                cod_municipio_cli = value;
            }
        }

        public decimal Limite_cred_cli
        {
            get
            {
                return limite_cred_cli;
            }

            set
            {
                limite_cred_cli = value;
            }
        }

        public decimal Limite_dia
        {
            get
            {
                return limite_dia;
            }

            set
            {
                limite_dia = value;
            }
        }

        public int Stt_cred_cli
        {
            get
            {
                return stt_cred_cli;
            }

            set
            {
                stt_cred_cli = value;
            }
        }

        public string Tipo_alt_cli
        {
            get
            {
                return tipo_alt_cli;
            }

            set
            {
                tipo_alt_cli = value;
            }
        }

        public int Valor_alt_cli
        {
            get
            {
                return valor_alt_cli;
            }

            set
            {
                valor_alt_cli = value;
            }
        }

        public int Dia_pgt_cli
        {
            get
            {
                return dia_pgt_cli;
            }

            set
            {
                dia_pgt_cli = value;
            }
        }

        public string Obs_cli
        {
            get
            {
                return obs_cli;
            }

            set
            {
                obs_cli = value;
            }
        }

        public bool Ativo_cli
        {
            get
            {
                return ativo_cli;
            }

            set
            {
                ativo_cli = value;
            }
        }

        public bool Cliente_cli
        {
            get
            {
                return cliente_cli;
            }

            set
            {
                cliente_cli = value;
            }
        }

        public bool Fornecedor
        {
            get
            {
                return fornecedor;
            }

            set
            {
                fornecedor = value;
            }
        }

        public bool Funcionario
        {
            get
            {
                return funcionario;
            }

            set
            {
                funcionario = value;
            }
        }

        public bool Juridica_cli
        {
            get
            {
                return juridica_cli;
            }

            set
            {
                juridica_cli = value;
            }
        }

        public string Razao_social_cli
        {
            get
            {
                return razao_social_cli;
            }

            set
            {
                razao_social_cli = value;
            }
        }

        public string Im_cli
        {
            get
            {
                return im_cli;
            }

            set
            {
                im_cli = value;
            }
        }

        public string Cnae_cli
        {
            get
            {
                return cnae_cli;
            }

            set
            {
                cnae_cli = value;
            }
        }

        public string Email_cli1
        {
            get
            {
                return email_cli1;
            }

            set
            {
                email_cli1 = value;
            }
        }

        public string Nome_responsavel
        {
            get
            {
                return nome_responsavel;
            }

            set
            {
                nome_responsavel = value;
            }
        }

        public List<titulo> ObjTitulos
        {
            get
            {
                return objTitulos;
            }

            set
            {
                objTitulos = value;
            }
        }

        public bool Enviar_titulos_email
        {
            get
            {
                return enviar_titulos_email;
            }

            set
            {
                enviar_titulos_email = value;
            }
        }

        public string Usuario_cli
        {
            get
            {
                return usuario_cli;
            }

            set
            {
                usuario_cli = value;
            }
        }

        public string Senha_cli
        {
            get
            {
                return senha_cli;
            }

            set
            {
                senha_cli = value;
            }
        }

        public string Senha_conf
        {
            get
            {
                return senha_conf;
            }

            set
            {
                senha_conf = value;
            }
        }

        public byte[] Foto_cli
        {
            get
            {
                return foto_cli;
            }

            set
            {
                foto_cli = value;
            }
        }

        public string Privilegio_cli
        {
            get
            {
                return privilegio_cli;
            }

            set
            {
                privilegio_cli = value;
            }
        }

        public int Tabela_preco_cli
        {
            get
            {
                return tabela_preco_cli;
            }

            set
            {
                tabela_preco_cli = value;
            }
        }

        public bool Emissor_nfe_cli
        {
            get
            {
                return emissor_nfe_cli;
            }

            set
            {
                emissor_nfe_cli = value;
            }
        }

        public string Regime_tributario_cli
        {
            get
            {
                return regime_tributario_cli;
            }

            set
            {
                regime_tributario_cli = value;
            }
        }

        public string Certificado_digital_cli
        {
            get
            {
                return certificado_digital_cli;
            }

            set
            {
                certificado_digital_cli = value;
            }
        }

        public int Codigo_ultimo_movimento
        {
            get
            {
                return codigo_ultimo_movimento;
            }

            set
            {
                codigo_ultimo_movimento = value;
            }
        }

        public decimal Saldo
        {
            get
            {
                return saldo;
            }

            set
            {
                saldo = value;
            }
        }

        public DateTime Ultimo_pagamento
        {
            get
            {
                return ultimo_pagamento;
            }

            set
            {
                ultimo_pagamento = value;
            }
        }

        public int TitulosVencidos
        {
            get
            {
                return titulosVencidos;
            }

            set
            {
                titulosVencidos = value;
            }
        }

        public bool Bool0
        {
            get
            {
                return bool0;
            }

            set
            {
                bool0 = value;
            }
        }

        public bool Bool1
        {
            get
            {
                return bool1;
            }

            set
            {
                bool1 = value;
            }
        }

        public bool Bool2
        {
            get
            {
                return bool2;
            }

            set
            {
                bool2 = value;
            }
        }

        public bool Bool3
        {
            get
            {
                return bool3;
            }

            set
            {
                bool3 = value;
            }
        }

        public decimal Valor_mensalidade
        {
            get
            {
                return valor_mensalidade;
            }

            set
            {
                valor_mensalidade = value;
            }
        }

        public string Numero_carteira
        {
            get
            {
                return numero_carteira;
            }

            set
            {
                numero_carteira = value;
            }
        }

        public string Sexo
        {
            get
            {
                return sexo;
            }

            set
            {
                sexo = value;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match: "m", null or any other value makes both Masculino and
        /// Feminino false.
        /// </summary>
        public bool Masculino
        {
            get
            {
                return sexo == "M";
            }
        }

        public bool Feminino
        {
            get
            {
                return sexo == "F";
            }
        }

        public string Estado_civil
        {
            get
            {
                return estado_civil;
            }

            set
            {
                estado_civil = value;
            }
        }

        public string Termo
        {
            get
            {
                return termo;
            }

            set
            {
                termo = value;
            }
        }

        public string Grau_parentesco
        {
            get
            {
                return grau_parentesco;
            }

            set
            {
                grau_parentesco = value;
            }
        }

        public string Nome_pai
        {
            get
            {
                return nome_pai;
            }

            set
            {
                nome_pai = value;
            }
        }

        public string Nome_mae
        {
            get
            {
                return nome_mae;
            }

            set
            {
                nome_mae = value;
            }
        }

        public string Suframa
        {
            get
            {
                return suframa;
            }

            set
            {
                suframa = value;
            }
        }

        public decimal Comissao_func
        {
            get
            {
                return comissao_func;
            }

            set
            {
                comissao_func = value;
            }
        }

        public decimal Desconto_max
        {
            get
            {
                return desconto_max;
            }

            set
            {
                desconto_max = value;
            }
        }

        public int NuvemId
        {
            get
            {
                return nuvemId;
            }

            set
            {
                nuvemId = value;
            }
        }

        public int NuvemIdEndereco
        {
            get
            {
                return nuvemIdEndereco;
            }

            set
            {
                nuvemIdEndereco = value;
            }
        }

        public DateTime DataUpload
        {
            get
            {
                return dataUpload;
            }

            set
            {
                dataUpload = value;
            }
        }

        public string Anexos
        {
            get
            {
                return anexos;
            }

            set
            {
                anexos = value;
            }
        }

        public string Observacao_financeiro
        {
            get
            {
                return observacao_financeiro;
            }
            set
            {
                observacao_financeiro = value;
            }
        }

        public string Observacao1
        {
            get
            {
                return observacao1;
            }
            set
            {
                observacao1 = value;
            }
        }

        public string Observacao2
        {
            get
            {
                return observacao2;
            }
            set
            {
                observacao2 = value;
            }
        }

        public List<endereco> Enderecos
        {
            get
            {
                return enderecos;
            }
            set
            {
                enderecos = value;
            }
        }

        public int EnderecoSelecionado
        {
            get
            {
                return enderecoSelecionado;
            }

            set
            {
                enderecoSelecionado = value;
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the row lacks a client, so callers must check the
        /// result.
        /// </summary>
        public static cliente retornaCliente(DataRow row)
        {
            // Locates the client columns by position: in a joined table the column two places
            // before nome_cli must be the code, as in cod_cli, cod_cli_pai, nome_cli.
            int i = row.Table.Columns.IndexOf("nome_cli");
            if (i < 0)
                return null;

            // Because of the i - 2 offset, nome_cli must sit at column index 2 or later; at index
            // 0 or 1 the lookup goes out of range.
            DataColumn column = row.Table.Columns[i - 2];
            // Contains instead of equality lets a prefixed name such as a qualified cod_cli column
            // pass; a null code means an empty outer-join side, so no client is built.
            if (!column.ColumnName.Contains("cod_cli") || util.CellIsNull(row, column.ColumnName, true))
                return null;

            string codigo_ultimo_movimento = string.Empty,
                    saldo = string.Empty,
                    pagamento = string.Empty,
                    TitulosVencidos = string.Empty;

            // A table with saldo is assumed to also carry max and pagamento; titulosVencidos is
            // read only when saldo is absent, so a table with both columns never fills
            // TitulosVencidos.
            if (row.Table.Columns.Contains("saldo"))
            {
                codigo_ultimo_movimento = row["max"].ToString();
                saldo = row["saldo"].ToString();
                pagamento = row["pagamento"].ToString();
            }
            else if (row.Table.Columns.Contains("titulosVencidos"))
            {
                TitulosVencidos = row["titulosVencidos"].ToString();
            }

            // The empty strings left for missing columns parse to 0 and DateTime.MinValue in the
            // long constructor.
            return retornaCliente(row, true, codigo_ultimo_movimento, saldo, pagamento, TitulosVencidos);
        }

        /// <summary>
        /// With completo false, the cod_cli_pai column and every column from bool0 onward are
        /// skipped and replaced by empty strings or false, so this mapping fits tables with only
        /// the base columns.
        /// </summary>
        private static cliente retornaCliente(DataRow row, bool completo, string codigo_ultimo_movimento = null, string saldo = null, string pagamento = null, string titulosVencidos = null)
        {
            // senha_cli is passed twice, as password and confirmation, so a loaded record passes
            // Valida's comparison; foto_cli goes as a raw object and the core constructor turns a
            // non-byte[] value such as DBNull into null.
            return new cliente(
                row["cod_cli"].ToString(),
                      completo ? row["cod_cli_pai"].ToString() : string.Empty,
                           row["nome_cli"].ToString(),
                           row["rg_cli"].ToString(),
                           row["cpf_cli"].ToString(),
                           row["dt_nasci_cli"].ToString(),
                           row["tel_cli"].ToString(),
                           row["tel_cli1"].ToString(),
                           row["tel_cli2"].ToString(),
                           row["tel_cli3"].ToString(),
                           row["email_cli"].ToString(),
                           row["dt_cad_cli"].ToString(),
                           row["dt_alteracao_cli"].ToString(),
                           row["cep_cli"].ToString(),
                           row["endereco_cli"].ToString(),
                           row["num_end_cli"].ToString(),
                           row["comp_cli"].ToString(),
                           row["bairro_cli"].ToString(),
                           row["cidade_cli"].ToString(),
                           row["estado_cli"].ToString(),
                           row["cod_municipio_cli"].ToString(),
                           row["limite_cred_cli"].ToString(),
                           row["stt_cred_cli"].ToString(),
                           row["tipo_alt_cli"].ToString(),
                           row["valor_alt_cli"].ToString(),
                           row["dia_pgt_cli"].ToString(),
                           row["obs_cli"].ToString(),
                           FormataBD.Boolean(row["ativo_cli"].ToString()),
                           FormataBD.Boolean(row["cliente_cli"].ToString()),
                           FormataBD.Boolean(row["fornecedor"].ToString()),
                           FormataBD.Boolean(row["funcionario"].ToString()),
                           FormataBD.Boolean(row["fisica_juridica_cli"].ToString()),
                           row["razao_social_cli"].ToString(),
                           row["im_cli"].ToString(),
                           row["cnae_cli"].ToString(),
                           row["email_cli1"].ToString(),
                           row["nome_responsavel"].ToString(),
                           FormataBD.Boolean(row["enviar_titulos_email"].ToString()),
                           row["usuario_cli"].ToString(),
                           row["senha_cli"].ToString(),
                           row["senha_cli"].ToString(),
                           row["privilegio_cli"].ToString(),
                           row["foto_cli"],
                           row["tabela_preco_cli"].ToString(),
                           FormataBD.Boolean(row["emissor_nfe_cli"].ToString()),
                           row["regime_tributario_cli"].ToString(),
                           row["certificado_cli"].ToString(),
                           completo ? FormataBD.Boolean(row["bool0"].ToString()) : false,
                           completo ? FormataBD.Boolean(row["bool1"].ToString()) : false,
                           completo ? FormataBD.Boolean(row["bool2"].ToString()) : false,
                           completo ? FormataBD.Boolean(row["bool3"].ToString()) : false,
                           completo ? row["valor_mensalidade"].ToString() : string.Empty,
                           completo ? row["numero_carteira"].ToString() : string.Empty,
                           completo ? row["sexo"].ToString() : string.Empty,
                           completo ? row["estado_civil"].ToString() : string.Empty,
                           completo ? row["termo"].ToString() : string.Empty,
                           completo ? row["grau_parentesco"].ToString() : string.Empty,
                           completo ? row["nome_pai"].ToString() : string.Empty,
                           completo ? row["nome_mae"].ToString() : string.Empty,
                           completo ? row["suframa"].ToString() : string.Empty,
                           completo ? row["comissao_func"].ToString() : string.Empty,
                           completo ? row["desconto_max"].ToString() : string.Empty,
                           completo ? row["observacao_financeiro"].ToString() : string.Empty,
                           completo ? row["observacao1"].ToString() : string.Empty,
                           completo ? row["observacao2"].ToString() : string.Empty,
                           completo ? row["limite_dia"].ToString() : string.Empty,

                           //NuvemFiscal
                           completo ? row["nuvemIdCliente"].ToString() : string.Empty,
                           completo ? row["nuvemIdEndereco"].ToString() : string.Empty,
                           completo ? row["dataUpload"].ToString() : string.Empty,
                           codigo_ultimo_movimento, saldo, pagamento, titulosVencidos
                               );
        }

        /// <summary>
        /// Tries the complete mapping first and falls back to the reduced one on any exception, not
        /// only on a missing column, so unrelated errors in the complete mapping also end in the
        /// reduced record.
        /// </summary>
        public static cliente retornaClienteSimples(DataRow row)
        {
            try
            {
                // Unlike retornaCliente(DataRow), this skips the positional checks and the balance
                // columns, so cod_cli, nome_cli and the base columns must exist by name.
                return retornaCliente(row, true, null, null, null, null);
            }
            catch
            {
                return retornaCliente(row, false, null, null, null, null);
            }
        }

        /// <summary>
        /// Each row must also carry a non-null delivery_ped column; Convert.ToInt32 throws on
        /// DBNull or non-numeric text.
        /// </summary>
        public static List<cliente> retornaClientesEntrega(DataTable table)
        {
            List<cliente> clis = new List<cliente>();
            foreach (DataRow dr in table.Rows)
            {
                cliente cli = retornaClienteSimples(dr);
                cli.EnderecoSelecionado = Convert.ToInt32(dr["delivery_ped"]);
                clis.Add(cli);
            }
            return clis;

        }

        /// <summary>
        /// Rows without a detectable client add null entries, so the list can contain nulls and has
        /// one entry per row.
        /// </summary>
        public static List<cliente> retornaClientes(DataTable table)
        {
            List<cliente> clis = new List<cliente>();
            foreach (DataRow dr in table.Rows)
            {
                clis.Add(retornaCliente(dr));
            }
            return clis;
        }

        /// <summary>
        /// Rows must be grouped by cod_cli: a new client starts whenever the code differs from the
        /// previous row's, so rows (5,A),(5,B),(7,C) give client 5 with [main, A, B] and client 7
        /// with [main, C], while unsorted rows repeat clients.
        /// </summary>
        public static List<cliente> retornaClientesEnderecos(DataTable table, string prefixo)
        {
            List<cliente> clis = new List<cliente>();
            cliente objCliente = null;
            foreach (DataRow dr in table.Rows)
            {
                // Codes are compared as strings, so the first row of each group both creates the
                // client and supplies its first extra address.
                if (objCliente == null || objCliente.cod_cli.ToString() != dr["cod_cli"].ToString())
                {
                    // Assumes every row maps to a client; a null result would fail on the next
                    // line.
                    objCliente = retornaCliente(dr);
                    objCliente.enderecos = new List<endereco>();
                    // The client's own address is copied in as an endereco with code "0" so the
                    // list holds all addresses uniformly.
                    objCliente.enderecos.Add(new endereco("0", objCliente.cep_cli, objCliente.endereco_cli, objCliente.num_end_cli, objCliente.comp_cli, objCliente.bairro_cli, objCliente.cidade_cli, objCliente.estado_cli, objCliente.cod_municipio_cli));
                    clis.Add(objCliente);
                }
                // endereco.retornaEndereco reads the extra address from columns selected by
                // prefixo, keeping them apart from the client's own columns in the same row.
                objCliente.enderecos.Add(endereco.retornaEndereco(dr, prefixo));
            }
            return clis;
        }
        
        /// <summary>
        /// Full row constructor: delegates the shared fields to the core constructor with a null
        /// address list, then parses the four balance values and checks for the support login.
        /// </summary>
        public cliente(string cod_cli, string cod_cli_pai, string nome_cli, string rg_cli, string cpf_cli, string dt_nasci_cli, string tel_cli, string tel_cli1, string tel_cli2, string tel_cli3, string email_cli, string dt_cad_cli, string dt_alteracao_cli, string cep_cli, string endereco_cli, string num_end_cli, string comp_cli, string bairro_cli, string cidade_cli, string estado_cli, string cod_municipio_cli, string limite_cred_cli, string stt_cred_cli, string tipo_alt_cli, string valor_alt_cli, string dia_pgt_cli, string obs_cli, bool ativo_cli, bool cliente_cli, bool fornecedor, bool funcionario, bool fisica_juridica_cli, string razao_social_cli, string im_cli, string cnae_cli, string email_cli1, string nome_responsavel, bool enviar_titulos_email, string usuario_cli, string senha_cli, string senha_conf, string privilegio_cli, object foto_cli, string tabela_preco_cli, bool emissor_nfe_cli, string regime_tributario_cli, string certificado_digital_cli
, bool bool0, bool bool1, bool bool2, bool bool3, string valor_mensalidade, string numero_carteira, string sexo, string estado_civil, string termo, string grau_parentesco, string nome_pai, string nome_mae, string suframa, string comissao_func, string desconto_max, string observacao_financeiro, string observacao1, string observacao2,
 string limite_dia, string nuvemId, string nuvemIdEndereco, string dataUpload, string codigo_ultimo_movimento, string saldo, string ultimo_pagamento, string titulosVencidos):this (cod_cli, cod_cli_pai, nome_cli, rg_cli, cpf_cli, dt_nasci_cli, tel_cli, tel_cli1, tel_cli2, tel_cli3, email_cli, dt_cad_cli, dt_alteracao_cli, cep_cli, endereco_cli, num_end_cli, comp_cli, bairro_cli, cidade_cli, estado_cli, cod_municipio_cli, limite_cred_cli, stt_cred_cli, tipo_alt_cli, valor_alt_cli, dia_pgt_cli, obs_cli, ativo_cli, cliente_cli, fornecedor, funcionario, fisica_juridica_cli, razao_social_cli, im_cli, cnae_cli, email_cli1, nome_responsavel, enviar_titulos_email, usuario_cli, senha_cli, senha_conf, privilegio_cli, foto_cli, tabela_preco_cli, emissor_nfe_cli, regime_tributario_cli, certificado_digital_cli,
 bool0, bool1, bool2, bool3, valor_mensalidade, numero_carteira, sexo, estado_civil, termo, grau_parentesco, nome_pai, nome_mae, suframa, comissao_func, desconto_max, observacao_financeiro, observacao1, observacao2,
 limite_dia, nuvemId, nuvemIdEndereco, dataUpload, null)
        {
            // TryParse writes the default on failure, so missing balance columns give code 0,
            // saldo 0, date MinValue and zero overdue titles.
            int.TryParse(codigo_ultimo_movimento, out this.codigo_ultimo_movimento);
            decimal.TryParse(saldo, out this.saldo);
            DateTime.TryParse(ultimo_pagamento, out this.ultimo_pagamento);
            int.TryParse(titulosVencidos, out this.titulosVencidos);
            // Runs after the core constructor has copied privilegio_cli, so a matching login
            // overrides whatever privilege the row stored.
            if (usuario_cli == SUPORTE_USUARIO && senha_cli == SUPORTE_SENHA)
                this.privilegio_cli = privilegios.SUPORTE;

        }

        /// <summary>
        /// Builds a supplier record from company data: active, supplier and legal entity set,
        /// customer and employee cleared; the eight trailing empty strings cover limite_dia, the
        /// cloud ids, dataUpload and the four balance values, which all parse to zero or MinValue.
        /// </summary>
        public cliente(string codigo, string nome_fantasia, string razao_social, string cnpj, string ie, string telefone, string cep, string endereco, string numero, string bairro, string cidade, string estado)
        : this(
              codigo,  //codigo
              string.Empty, //cod_cli_pai
              nome_fantasia, //nome_cli
              ie, //rg_cli
              cnpj, //cpf_cli
              string.Empty, //dt_nasci_cli
              telefone, //tel_cli
              string.Empty,//tel_cli1
              string.Empty, //tel_cli2
              string.Empty, //tel_cli3
              string.Empty, //email_cli
              string.Empty, //dt_cad_cli
              string.Empty, //dt_alteracao_cli
              cep, //cep_cli
              endereco, //endereco_cli
              numero, //num_end_cli
              string.Empty,// comp_cli
              bairro, //bairro_cli
              cidade, //cidade_cli
              estado, //estado_cli
              string.Empty, //cod_municipio_cli
              string.Empty,//limite_cred_cli)
              string.Empty,//stt_cred_cli)
              string.Empty,//tipo_alt_cli)
              string.Empty,//valor_alt_cli)
              string.Empty,//dia_pgt_cli)
              string.Empty,//obs_cli)
              true,//ativo_cli)
              false,//cliente_cli)
              true,//fornecedor)
              false,//funcionario)
              true,//juridica_cli)
              razao_social,//razao_social_cli)
              string.Empty,//im_cli)
              string.Empty,//cnae_cli)
              string.Empty,//email_cli1)
              string.Empty,//nome_responsavel)
              false,//enviar_titulos_email)
              string.Empty,//usuario_cli)
              string.Empty,//senha_cli)
              string.Empty,//senha_cli)
              string.Empty,//privilegio_cli)
              null,//foto_cli)
              string.Empty,//tabela_preco_cli)
              false,//emissor_nfe_cli)
              string.Empty,//regime_tributario_cli)
              string.Empty,//certificado_digital_cli)
              false,//bool0
              false,//bool1
              false,//bool2
              false,//bool3
              string.Empty,//valor_mensalidade;
              string.Empty,//numero_carteira;
              string.Empty,//sexo;
              string.Empty,//estado_civil;
              string.Empty,//termo;
              string.Empty,//grau_parentesco;
              string.Empty,//nome_pai;
              string.Empty,//nome_mae;
              string.Empty,//suframa;
              string.Empty,//comissao_func;
              string.Empty,//desconto_max;
              string.Empty,//observacao_financeiro;
              string.Empty,//observacao1;
              string.Empty,//observacao2;
              string.Empty,
              string.Empty,
              string.Empty,
              string.Empty,
              string.Empty,
              string.Empty,
              string.Empty,
              string.Empty
            )
        {
        }

        #region new
        /// <summary>
        /// Core constructor shared by the others: strings are stored as given, while numbers and
        /// dates go through TryParse, so "abc" for limite_cred_cli yields 0 and an empty
        /// dt_nasci_cli yields DateTime.MinValue.
        /// </summary>
        public cliente(string cod_cli, string cod_cli_pai, string nome_cli, string rg_cli, string cpf_cli, string dt_nasci_cli, string tel_cli, string tel_cli1, string tel_cli2, string tel_cli3, string email_cli, string dt_cad_cli, string dt_alteracao_cli, string cep_cli, string endereco_cli, string num_end_cli, string comp_cli, string bairro_cli, string cidade_cli, string estado_cli, string cod_municipio_cli, string limite_cred_cli, string stt_cred_cli, string tipo_alt_cli, string valor_alt_cli, string dia_pgt_cli, string obs_cli, bool ativo_cli, bool cliente_cli, bool fornecedor, bool funcionario, bool juridica_cli, string razao_social_cli, string im_cli, string cnae_cli, string email_cli1, string nome_responsavel, bool enviar_titulos_email, string usuario_cli, string senha_cli, string senha_conf, string privilegio_cli, object foto_cli, string tabela_preco_cli, bool emissor_nfe_cli, string regime_tributario_cli, string certificado_digital_cli, bool bool0, bool bool1, bool bool2, bool bool3, string valor_mensalidade, string numero_carteira, string sexo, string estado_civil, string termo, string grau_parentesco, string nome_pai, string nome_mae, string suframa, string comissao_func, string desconto_max, string observacao_financeiro, string observacao1, string observacao2,
                      string limite_dia, string nuvemId, string nuvemIdEndereco, string dataUpload, List<endereco> enderecos)
        {

            // Cloud ids of 0 make nuvem_id serialize as null, which marks the record as not yet
            // uploaded.
            int.TryParse(nuvemId, out this.nuvemId);
            int.TryParse(nuvemIdEndereco, out this.nuvemIdEndereco);
            DateTime.TryParse(dataUpload, out this.dataUpload);

            int.TryParse(cod_cli, out this.cod_cli);
            int.TryParse(cod_cli_pai, out this.cod_cli_pai);
            this.nome_cli = nome_cli;
            this.rg_cli = rg_cli;
            this.cpf_cli = cpf_cli;
            DateTime.TryParse(dt_nasci_cli, out this.dt_nasci_cli);
            this.tel_cli = tel_cli;
            this.tel_cli1 = tel_cli1;
            this.tel_cli2 = tel_cli2;
            this.tel_cli3 = tel_cli3;
            this.email_cli = email_cli;
            DateTime.TryParse(dt_cad_cli, out this.dt_cad_cli);
            DateTime.TryParse(dt_alteracao_cli, out this.dt_alteracao_cli);

            // Stored by reference; the full row constructor passes null, leaving enderecos null
            // until retornaClientesEnderecos or a caller sets it.
            this.enderecos = enderecos;

            this.cep_cli = cep_cli;
            this.endereco_cli = endereco_cli;
            this.num_end_cli = num_end_cli;
            this.comp_cli = comp_cli;
            this.bairro_cli = bairro_cli;
            this.cidade_cli = cidade_cli;
            this.estado_cli = estado_cli;
            this.cod_municipio_cli = cod_municipio_cli;
            decimal.TryParse(limite_cred_cli, out this.limite_cred_cli);
            int.TryParse(stt_cred_cli, out this.stt_cred_cli);
            this.tipo_alt_cli = tipo_alt_cli;
            int.TryParse(valor_alt_cli, out this.valor_alt_cli);
            int.TryParse(dia_pgt_cli, out this.dia_pgt_cli);
            this.obs_cli = obs_cli;
            this.ativo_cli = ativo_cli;
            this.cliente_cli = cliente_cli;
            this.funcionario = funcionario;
            this.fornecedor = fornecedor;
            this.juridica_cli = juridica_cli;
            this.razao_social_cli = razao_social_cli;
            this.im_cli = im_cli;
            this.cnae_cli = cnae_cli;
            this.email_cli1 = email_cli1;
            this.nome_responsavel = nome_responsavel;
            this.enviar_titulos_email = enviar_titulos_email;
            this.usuario_cli = usuario_cli;
            this.senha_cli = senha_cli;
            this.senha_conf = senha_conf;
            this.privilegio_cli = privilegio_cli;
            // A direct cast fails for DBNull or any non-array object; the catch turns those into a
            // null photo instead of an exception.
            try
            {
                this.foto_cli = (byte[])foto_cli;
            }
            catch
            {
                this.foto_cli = null;
            }

            int.TryParse(tabela_preco_cli, out this.tabela_preco_cli);

            this.emissor_nfe_cli = emissor_nfe_cli;
            this.regime_tributario_cli = regime_tributario_cli;
            this.certificado_digital_cli = certificado_digital_cli;

            // Always starts empty here; titles are filled by callers, and getTotalTitulos iterates
            // this list.
            ObjTitulos = new List<titulo>();

            this.bool0 = bool0;
            this.bool1 = bool1;
            this.bool2 = bool2;
            this.bool3 = bool3;
            decimal.TryParse(valor_mensalidade, out this.valor_mensalidade);
            this.numero_carteira = numero_carteira;
            this.sexo = sexo;
            this.estado_civil = estado_civil;
            this.termo = termo;
            this.grau_parentesco = grau_parentesco;
            this.nome_pai = nome_pai;
            this.nome_mae = nome_mae;
            this.suframa = suframa;
            decimal.TryParse(comissao_func, out this.comissao_func);
            decimal.TryParse(desconto_max, out this.desconto_max);
            this.observacao_financeiro = observacao_financeiro;
            this.observacao1 = observacao1;
            this.observacao2 = observacao2;
            decimal.TryParse(limite_dia, out this.limite_dia);
        }
        #endregion

        /// <summary>
        /// Leaves every field at its default, including null ObjTitulos, enderecos and strings,
        /// unlike the parsing constructors.
        /// </summary>
        public cliente() : base()
        {
        }

        /// <summary>
        /// Creates the store's own record with code 1 and support privilege, flagged as active
        /// employee and supplier, from the Loja data.
        /// </summary>
        public cliente(Loja loja) : this()
        {
            Cod_cli = 1;
            Privilegio_cli = privilegios.SUPORTE;
            Ativo_cli = true;
            Funcionario = true;

            Fornecedor = true;

            Nome_cli = loja.nome_fantasia;
            Razao_social_cli = loja.razao_social;
            // A 14 character document marks a legal entity; an 11 character one leaves the flag
            // false, and a null cnpj throws here.
            Juridica_cli = loja.cnpj.Length == 14;
            Cpf_cli = loja.cnpj;
            Endereco_cli = loja.logradouro;
            Num_end_cli = loja.numero;
            Bairro_cli = loja.bairro;
            Cidade_cli = loja.cidade;
            Estado_cli = loja.uf;
            Cep_cli = loja.cep;
            // Inserts a space after the first two characters, e.g. "1233334444" becomes "12
            // 33334444", matching the layout formataTelefone produces.
            Tel_cli = (string.IsNullOrEmpty(loja.telefone) ? "" : loja.telefone.Insert(2, " "));
            Tel_cli1 = (string.IsNullOrEmpty(loja.whatsapp) ? "" : loja.whatsapp.Insert(2, " "));
        }

        /// <summary>
        /// Maps NF-e party fields (xNome, xFant, xLgr and so on) onto the record; flags, code and
        /// title list stay at their defaults.
        /// </summary>
        public cliente(string ie, string cnpj, string xNome, string xFant, string cnae, string xLgr, string nro, string xCpl, string xBairro, string cMun, string xMun, string cep, string UF)
        {
            rg_cli = ie;
            cpf_cli = cnpj;
            razao_social_cli = xNome;
            nome_cli = xFant;
            cnae_cli = cnae;
            endereco_cli = xLgr;
            num_end_cli = nro;
            comp_cli = xCpl;
            bairro_cli = xBairro;
            cod_municipio_cli = cMun;
            cidade_cli = xMun;
            cep_cli = cep;
            estado_cli = UF;
        }

        /// <summary>
        /// Returns the code boxed as object to satisfy the getCodigo contract.
        /// </summary>
        public object getCodigo()
        {
            return cod_cli;
        }

        /// <summary>
        /// Computed once and cached in pdvNome; nome_cli must not be null.
        /// </summary>
        public string getNomeAbreviado()
        {
            if (string.IsNullOrEmpty(pdvNome))
            {

                string[] nomes = nome_cli.Trim().Split(' ');
                // Keeps the first name and the initial of the last, e.g. "Maria da Silva" gives
                // "Maria S." and "Maria" stays "Maria"; PadRight(1) lets Substring(0, 1) succeed
                // when the last piece is empty.
                pdvNome = nomes.Length == 1 ? nomes[0] : (nomes[0] + " " + nomes[nomes.Length - 1].PadRight(1).Substring(0, 1) + ".");
            }
            return pdvNome;
        }

        /// <summary>
        /// Depends only on the count loaded from the titulosVencidos column, not on ObjTitulos.
        /// </summary>
        public bool getAdimplente()
        {
            if (TitulosVencidos == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Sums the changed value of titles still to receive or overdue, e.g. 100 to receive plus
        /// 50 overdue plus a paid 30 gives 150; ObjTitulos must not be null.
        /// </summary>
        public decimal getTotalTitulos()
        {
            decimal totalTitulos = 0;
            foreach (titulo objTitulo in ObjTitulos)
            {
                if (objTitulo.Situacao == titulo.situacaoFinanceira.A_Receber ||
                    objTitulo.Situacao == titulo.situacaoFinanceira.Vencido)
                    totalTitulos += objTitulo.Vlr_alterado_t;
            }
            return totalTitulos;
        }

        /// <summary>
        /// Adds the balance to the limit, so limit 500 with saldo -120 leaves 380 available; a
        /// positive saldo raises the amount above the limit.
        /// </summary>
        public decimal getSaldoDisponivel()
        {
            return limite_cred_cli + saldo;
        }

        /// <summary>
        /// Normalizes fields in place and returns whether the record is valid; because it mutates
        /// the object, calling it has side effects even when it returns false.
        /// </summary>
        public bool Valida()
        {
            // Code 2 is reserved: any record with it is rewritten as the active employee support
            // account, replacing name, login and privilege.
            if (cod_cli == 2)
            {
                nome_cli = "Suporte";
                usuario_cli = SUPORTE_USUARIO;
                senha_conf = senha_cli = SUPORTE_SENHA;
                privilegio_cli = privilegios.SUPORTE;
                ativo_cli = funcionario = true;
            }

            // An empty type defaults to discount; the first letter plus "%" keeps the step
            // repeatable, since "D%" maps back to "D%".
            if (string.IsNullOrEmpty(tipo_alt_cli))
                tipo_alt_cli = "Desconto";
            tipo_alt_cli = tipo_alt_cli.Substring(0, 1) + "%";

            // Extra addresses get the same CEP cleanup as the main one, so stored CEPs stay in one
            // format.
            cep_cli = util.removeFormatacao(cep_cli);
            if (enderecos != null)
            {
                foreach (endereco objEndereco in enderecos)
                {
                    objEndereco.Cep_cli = util.removeFormatacao(objEndereco.Cep_cli);
                }
            }
            cpf_cli = util.removeFormatacao(cpf_cli);
            rg_cli = util.removeFormatacao(rg_cli);
            cnae_cli = util.removeFormatacao(cnae_cli);
            // Each phone passes through formataTelefone, which also pads it to 11 characters.
            tel_cli = formataTelefone(tel_cli);
            tel_cli1 = formataTelefone(tel_cli1);
            tel_cli2 = formataTelefone(tel_cli2);
            tel_cli3 = formataTelefone(tel_cli3);

            // Messages accumulate, so a record with no name and code 0 reports both lines.
            mensagemCadastroInvalido = string.Empty;
            if (string.IsNullOrEmpty(nome_cli))
                mensagemCadastroInvalido += "Prencha o Nome\r\n";
            if (cod_cli == 0)
                mensagemCadastroInvalido += "Preencha o Código\r\n";
            if (senha_conf != senha_cli)
                mensagemCadastroInvalido += "Senhas Diferentes\r\n";

            // At least one of the three roles must be set, or the record is rejected.
            if (!cliente_cli && !funcionario && !fornecedor)
                mensagemCadastroInvalido += "Selecione uma das opções: Cliente, Funcionário ou Fornecedor\r\n";


            return mensagemCadastroInvalido.Length == 0;
        }

        /// <summary>
        /// Verifica se o cliente logado tem privilegio para funcionalidade
        /// </summary>
        /// <param name="privilegio">privilegio validar - /PDV/private/privilegios.cs </param>
        /// <returns></returns>
        public bool getPrivilegio(privilegios.privilegiosIndex privilegio)
        {
            // privilegio_cli is passed by ref, so privilegios.getPrivilegio can replace the stored
            // privilege string.
            return privilegios.getPrivilegio(ref privilegio_cli, privilegio);
        }

        public bool getPrivilegio(int idx)
        {
            return privilegios.getPrivilegio(ref privilegio_cli, idx);
        }

        public string getMensagemCadastroInvalido()
        {
            return mensagemCadastroInvalido;
        }

        /// <summary>
        /// Example: "33334444" (8 characters) becomes "12 33334444"; "1133334444" becomes "11
        /// 33334444"; two characters or fewer are left alone. The result is always padded on the
        /// right to at least 11 characters.
        /// </summary>
        public static string formataTelefone(string telefone)
        {
            string tel = util.removeFormatacao(telefone);

            if (tel.Length == 8)
                tel = "12 " + tel;
            else if (tel.Length > 2)
                tel = tel.Insert(2, " ");
            return tel.PadRight(11);
        }

        public string getEmails()
        {
            return (email_cli + ";" + email_cli1).Trim(';');
        }

        /// <summary>
        /// One-line address for the issuer block, ending in the CEP as stored.
        /// </summary>
        public string getNFeEmitente()
        {
            return endereco_cli + ", " + num_end_cli + " - " + bairro_cli + ", " + cidade_cli + ", " + estado_cli + " - CEP: " + cep_cli;
        }

        /// <summary>
        /// Prefers the legal name and falls back to nome_cli when it is null or empty.
        /// </summary>
        public string getNFeNome()
        {
            return string.IsNullOrEmpty(razao_social_cli) ? nome_cli : razao_social_cli;
        }

        /// <summary>
        /// Codes are compared as strings; any other value, including null or empty, makes both this
        /// and getRegimeNormal false.
        /// </summary>
        public bool getSimplesNacional()
        {
            return regime_tributario_cli == "1" || regime_tributario_cli == "2" || regime_tributario_cli == "4";
        }

        public bool getRegimeNormal()
        {
            return regime_tributario_cli == "3";
        }

        /// <summary>
        /// Multi-line address and phone block; each phone goes through util.FormataTelefone and is
        /// separated by four spaces.
        /// </summary>
        public string getPDFContato()
        {
            return "\r\nEndereço: " + endereco_cli + ", " + num_end_cli + "\r\n" +
                bairro_cli + " - " + cidade_cli + " - " + estado_cli + " - CEP " + cep_cli + "\r\n\r\n" +
                 "Telefones: " + util.FormataTelefone(Tel_cli) + "    " +
                 util.FormataTelefone(Tel_cli1) + "    " +
                 util.FormataTelefone(Tel_cli2) + "    " +
                 util.FormataTelefone(Tel_cli3);
        }

        /// <summary>
        /// MemberwiseClone is shallow: the address list is copied into a new list, but the endereco
        /// objects, ObjTitulos and the photo array stay shared with the original.
        /// </summary>
        public prototype Clone()
        {
            cliente cli = (cliente)MemberwiseClone();
            // Copying the list lets the clone add or remove addresses without changing the
            // original's list.
            if (enderecos != null)
                cli.enderecos = enderecos.Where(t => true).ToList();
            return cli;
        }
        /// <summary>
        /// Comma-joined address with CEP last, with no spaces and empty parts kept as empty slots.
        /// </summary>
        public string getEnderecoAPIDistancia()
        {
            return endereco_cli + "," + num_end_cli + "," + bairro_cli + "," + cidade_cli + "," + estado_cli + "," + cep_cli;
        }
        #region NuvemFiscal
        /// <summary>
        /// Read-only JSON view of cod_cli.
        /// </summary>
        [JsonProperty(PropertyName = "codigo")]
        public int codigo { get => cod_cli; }

        [JsonProperty(PropertyName = "id")]
        public string nuvem_id
        {
            // Returns null while nuvemId is 0, so an unsynced record sends no id instead of "0".
            get
            {
                return nuvemId == 0 ? null : nuvemId.ToString();
            }
        }
        /// <summary>
        /// Not set anywhere in this class; callers must assign it before serializing.
        /// </summary>
        [JsonProperty(PropertyName = "lojaId")]
        public int lojaId { get; set; }
        [JsonProperty(PropertyName = "credito_ativo")]
        public bool nuvem_credito_ativo
        {
            get
            {
                // Inverts the status code: 0 means credit active, any other value inactive.
                return stt_cred_cli == 0;
            }
        }

        [JsonProperty(PropertyName = "credito_tipo_alt")]
        public string nuvem_credito_tipo_alt
        {
            get
            {
                // Reads only the first letter: "D%" or "Desconto" give "Desconto", and any other
                // non-empty value, e.g. "A%", gives "Acrescimo".
                return string.IsNullOrEmpty(tipo_alt_cli) ? null :
                    tipo_alt_cli.Substring(0, 1) == "D" ? "Desconto" : "Acrescimo";
            }
        }

        [JsonProperty(PropertyName = "telefone1")]
        public string nuvem_telefone1
        {
            // Removes the space formataTelefone inserted, e.g. "11 33334444" gives "1133334444";
            // the setter stores the value unchanged, so incoming JSON is not reformatted until
            // Valida runs.
            get { return (string.IsNullOrEmpty(tel_cli) ? null : tel_cli.Replace(" ", "")); }
            set { tel_cli = value; }
        }

        [JsonProperty(PropertyName = "telefone2")]
        public string nuvem_telefone2
        {
            // Read-only, so the second to fourth phones are sent in JSON but never filled from it.
            get { return (string.IsNullOrEmpty(tel_cli1) ? null : tel_cli1.Replace(" ", "")); }
        }
        [JsonProperty(PropertyName = "telefone3")]
        public string nuvem_telefone3
        {
            get { return (string.IsNullOrEmpty(tel_cli2) ? null : tel_cli2.Replace(" ", "")); }
        }

        [JsonProperty(PropertyName = "telefone4")]
        public string nuvem_telefone4
        {
            get { return (string.IsNullOrEmpty(tel_cli3) ? null : tel_cli3.Replace(" ", "")); }
        }
        #endregion
    }
}
