using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BLL;
using MySql.Data.MySqlClient;

namespace AcessoBD
{
    /// <summary>
    /// Clientes, fornecedores e funcionarios (tabela cliente) e os enderecos extras de entrega
    /// (tabela cliente_endereco). cod_cli 1 e a propria loja e 2 o usuario Suporte.
    /// </summary>
    public class clienteDAO : clsNegocios
    {
        /// <summary>
        /// Tipos de movimento de conta corrente (correntista): compra, recebimento, vale e
        /// devolucao; valor1 guarda o saldo do cliente depois do movimento.
        /// </summary>
        private const string TIPOS_CORRENTISTA = "(2, 3, 6, 13)";

        private const string COLUNAS_ENDERECO = "cep_cli, endereco_cli, num_end_cli, comp_cli, bairro_cli, cidade_cli, estado_cli, cod_municipio_cli";

        public clienteDAO()
            : base("cliente", "cod_cli", "nome_cli")
        {
            colunas = "cod_cli as Codigo, nome_cli as Nome, razao_social_cli as 'Razao Social', cpf_cli as 'CPF/CNPJ', tel_cli as Telefone, cidade_cli as Cidade, if(ativo_cli = 1, '', 'D') as Status";
        }

        public override bool Delete(string cod)
        {
            if (cod == "1" || cod == "2")
                throw new Exception("Cadastro de uso do sistema!");

            MySqlCommand cmd = new MySqlCommand();
            cmd.CommandText = "update cliente set cod_cli_pai = null where cod_cli_pai = ?Codigo;delete from cliente_endereco where cod_cli = ?Codigo";
            cmd.Parameters.AddWithValue("?Codigo", cod);
            clsAcessoDados.executaStoredProcedure(cmd);
            return base.Delete(cod);
        }

        #region Retorna clientes

        public static cliente retornaCliente(string codigo)
        {
            int cod;
            if (!int.TryParse((codigo ?? string.Empty).Trim(), out cod))
                return null;

            MySqlCommand cmd = new MySqlCommand() { CommandText = "select * from cliente where cod_cli = ?Codigo" };
            cmd.Parameters.AddWithValue("?Codigo", cod);
            DataTable dt = clsAcessoDados.executar(cmd);
            return dt.Rows.Count > 0 ? cliente.retornaCliente(dt.Rows[0]) : null;
        }

        /// <summary>
        /// Pesquisa do aplicativo: o texto pode ser o codigo, o CPF/CNPJ ou um dos telefones do
        /// cliente. O codigo tem prioridade; null quando nada confere.
        /// </summary>
        public static cliente selectCliente(string codigo)
        {
            string texto = (codigo ?? string.Empty).Trim();
            if (texto == string.Empty)
                return null;

            string digitos = new string(texto.Where(char.IsDigit).ToArray());
            long cod;
            if (!long.TryParse(texto, out cod))
                cod = -1;
            string documento = (digitos.Length == 11 || digitos.Length == 14) ? digitos : string.Empty;
            string telefone = digitos.Length >= 8 ? cliente.formataTelefone(digitos).Trim() : string.Empty;

            MySqlCommand cmd = new MySqlCommand();
            cmd.CommandText = "select * from cliente where cod_cli = ?Codigo " +
                "or (?Documento <> '' and cpf_cli = ?Documento) " +
                "or (?Telefone <> '' and ?Telefone in (tel_cli, tel_cli1, tel_cli2, tel_cli3)) " +
                "order by cod_cli <> ?Codigo, cod_cli limit 1";
            cmd.Parameters.AddWithValue("?Codigo", cod);
            cmd.Parameters.AddWithValue("?Documento", documento);
            cmd.Parameters.AddWithValue("?Telefone", telefone);
            DataTable dt = clsAcessoDados.executar(cmd);
            return dt.Rows.Count > 0 ? cliente.retornaCliente(dt.Rows[0]) : null;
        }

        /// <summary>
        /// Pesquisa do PDV pelo nome: os clientes ativos cujo nome contem o texto, ate 8, por nome.
        /// </summary>
        public static List<cliente> retornaClientesNome(string nome)
        {
            MySqlCommand cmd = new MySqlCommand() { CommandText = "select * from cliente where cliente_cli = 1 and ativo_cli = 1 and nome_cli like ?Nome order by nome_cli limit 8" };
            cmd.Parameters.AddWithValue("?Nome", "%" + (nome ?? string.Empty).Trim() + "%");
            return cliente.retornaClientes(clsAcessoDados.executar(cmd));
        }

        /// <summary>
        /// codigos no formato "(1, 2, 3)".
        /// </summary>
        public static List<cliente> retornaClientes(string codigos)
        {
            MySqlCommand cmd = new MySqlCommand();
            cmd.CommandText = "select * from cliente where cod_cli in " + parametrosIn(cmd, "Codigo", valoresLista(codigos)) + " order by cod_cli";
            return cliente.retornaClientes(clsAcessoDados.executar(cmd));
        }

        /// <summary>
        /// Clientes pelos ids da nuvem (nuvemIdCliente).
        /// </summary>
        public static List<cliente> retornaClientesNuvem(IEnumerable<object> nuvemIds)
        {
            MySqlCommand cmd = new MySqlCommand();
            cmd.CommandText = "select * from cliente where nuvemIdCliente in " + parametrosIn(cmd, "Nuvem", nuvemIds.Where(id => id != null && id != DBNull.Value)) + " order by cod_cli";
            return cliente.retornaClientes(clsAcessoDados.executar(cmd));
        }

        /// <summary>
        /// Correntistas: clientes com movimento de conta corrente, com o saldo (valor1) e o codigo
        /// do ultimo movimento e a data do ultimo pagamento (colunas max, saldo, pagamento).
        /// </summary>
        public static List<cliente> CorrentistaSaldo()
        {
            return cliente.retornaClientes(clsAcessoDados.executar(
                "select c.*, m.cod_mov as max, m.valor1 as saldo, " +
                    "(select max(m3.dt_hr_rec) from movimento m3 where m3.cod_cli = c.cod_cli and m3.cod_tipo_mov = 3) as pagamento " +
                "from cliente c inner join movimento m on m.cod_cli = c.cod_cli " +
                "where m.cod_mov = (select max(m2.cod_mov) from movimento m2 where m2.cod_cli = c.cod_cli and m2.cod_tipo_mov in " + TIPOS_CORRENTISTA + ") " +
                "order by c.cod_cli"));
        }

        #endregion

        #region Codigos

        public static string proximoCodigo()
        {
            return proximoCodigo(1, false)[0].ToString();
        }

        /// <summary>
        /// Codigos livres depois do maior cod_cli (nunca 1 e 2, reservados). Com dobra os primeiros
        /// limit codigos ficam para o cadastro manual e o lote recebe os seguintes.
        /// </summary>
        public static Int64[] proximoCodigo(int limit, bool dobra = true)
        {
            Int64 ultimo = Math.Max(2, Convert.ToInt64(clsAcessoDados.executar("select ifnull(max(cod_cli), 0) from cliente").Rows[0][0]));
            Int64 primeiro = ultimo + 1 + (dobra ? limit : 0);

            Int64[] codigos = new Int64[limit];
            for (int i = 0; i < limit; i++)
                codigos[i] = primeiro + i;
            return codigos;
        }

        /// <summary>
        /// Proximo usuario numerico livre. O Suporte (cod_cli 2) nao entra no maximo, so e pulado.
        /// </summary>
        public static string proximoUsuario()
        {
            DataTable dt = clsAcessoDados.executar("select cod_cli, usuario_cli from cliente where usuario_cli regexp '^[0-9]{1,9}$'");

            HashSet<int> usados = new HashSet<int>();
            int maior = 0;
            foreach (DataRow dr in dt.Rows)
            {
                int usuario = Convert.ToInt32(dr["usuario_cli"].ToString());
                usados.Add(usuario);
                if (dr["cod_cli"].ToString() != "2")
                    maior = Math.Max(maior, usuario);
            }

            int proximo = maior + 1;
            while (usados.Contains(proximo))
                proximo++;
            return proximo.ToString();
        }

        #endregion

        #region Insert / Update

        public static void Insert(cliente objCliente)
        {
            if (objCliente.Cod_cli == 0)
                objCliente.Cod_cli = Convert.ToInt32(proximoCodigo());
            if (objCliente.Dt_cad_cli == DateTime.MinValue)
                objCliente.Dt_cad_cli = DateTime.Now;
            if (objCliente.Dt_alteracao_cli == DateTime.MinValue)
                objCliente.Dt_alteracao_cli = DateTime.Now;

            MySqlCommand cmd = new MySqlCommand();
            List<string> colunas = parametrosCliente(cmd, objCliente);
            colunas.Insert(0, "cod_cli");
            cmd.Parameters.AddWithValue("?cod_cli", objCliente.Cod_cli);
            colunas.Add("cod_cli_pai");
            cmd.Parameters.AddWithValue("?cod_cli_pai", idOrNull(objCliente.Cod_cli_pai));
            colunas.Add("dt_cad_cli");
            cmd.Parameters.AddWithValue("?dt_cad_cli", objCliente.Dt_cad_cli);
            colunas.Add("nuvemIdCliente");
            cmd.Parameters.AddWithValue("?nuvemIdCliente", idOrNull(objCliente.NuvemId));
            colunas.Add("nuvemIdEndereco");
            cmd.Parameters.AddWithValue("?nuvemIdEndereco", idOrNull(objCliente.NuvemIdEndereco));

            cmd.CommandText = "insert into cliente (" + string.Join(", ", colunas) + ") values (" + string.Join(", ", colunas.Select(c => "?" + c)) + ")";
            clsAcessoDados.executaStoredProcedure(cmd);

            salvaEnderecos(objCliente);
        }

        /// <summary>
        /// Grava os dados do cadastro e carimba dt_alteracao_cli. Nao mexe em cod_cli_pai
        /// (dependentesUpdate), dt_cad_cli nem nos ids da nuvem (mantidos pelo ZalviDor).
        /// </summary>
        public static void Update(cliente objCliente)
        {
            objCliente.Dt_alteracao_cli = DateTime.Now;

            MySqlCommand cmd = new MySqlCommand();
            List<string> colunas = parametrosCliente(cmd, objCliente);
            cmd.Parameters.AddWithValue("?cod_cli", objCliente.Cod_cli);
            cmd.CommandText = "update cliente set " + string.Join(", ", colunas.Select(c => c + " = ?" + c)) + " where cod_cli = ?cod_cli";
            clsAcessoDados.executaStoredProcedure(cmd);

            salvaEnderecos(objCliente);
        }

        public static void UpdateObservacoes(cliente objCliente)
        {
            MySqlCommand cmd = new MySqlCommand() { CommandText = "update cliente set observacao1 = ?Observacao1, observacao2 = ?Observacao2 where cod_cli = ?Codigo" };
            cmd.Parameters.AddWithValue("?Observacao1", objCliente.Observacao1 ?? string.Empty);
            cmd.Parameters.AddWithValue("?Observacao2", objCliente.Observacao2 ?? string.Empty);
            cmd.Parameters.AddWithValue("?Codigo", objCliente.Cod_cli);
            clsAcessoDados.executaStoredProcedure(cmd);
        }

        /// <summary>
        /// Adiciona os parametros das colunas editaveis do cadastro e devolve os nomes das colunas,
        /// na mesma ordem (parametro ?coluna).
        /// </summary>
        private static List<string> parametrosCliente(MySqlCommand cmd, cliente c)
        {
            List<string> colunas = new List<string>();
            Action<string, object> add = (coluna, valor) =>
            {
                colunas.Add(coluna);
                cmd.Parameters.AddWithValue("?" + coluna, valor);
            };

            add("nome_cli", texto(c.Nome_cli));
            add("rg_cli", texto(c.Rg_cli));
            add("cpf_cli", texto(c.Cpf_cli));
            add("dt_nasci_cli", c.Dt_nasci_cli == DateTime.MinValue ? (object)DBNull.Value : c.Dt_nasci_cli.Date);
            add("tel_cli", texto(c.Tel_cli));
            add("tel_cli1", texto(c.Tel_cli1));
            add("tel_cli2", texto(c.Tel_cli2));
            add("tel_cli3", texto(c.Tel_cli3));
            add("email_cli", texto(c.Email_cli));
            add("dt_alteracao_cli", c.Dt_alteracao_cli);
            add("cep_cli", texto(c.Cep_cli));
            add("endereco_cli", texto(c.Endereco_cli));
            add("num_end_cli", texto(c.Num_end_cli));
            add("comp_cli", texto(c.Comp_cli));
            add("bairro_cli", texto(c.Bairro_cli));
            add("cidade_cli", texto(c.Cidade_cli));
            add("estado_cli", texto(c.Estado_cli));
            add("cod_municipio_cli", texto(c.Cod_municipio_cli));
            add("limite_cred_cli", c.Limite_cred_cli);
            add("stt_cred_cli", c.Stt_cred_cli);
            add("tipo_alt_cli", texto(c.Tipo_alt_cli));
            add("valor_alt_cli", c.Valor_alt_cli);
            add("dia_pgt_cli", c.Dia_pgt_cli);
            add("obs_cli", texto(c.Obs_cli));
            add("ativo_cli", c.Ativo_cli ? 1 : 0);
            add("cliente_cli", c.Cliente_cli ? 1 : 0);
            add("fornecedor", c.Fornecedor ? 1 : 0);
            add("funcionario", c.Funcionario ? 1 : 0);
            add("fisica_juridica_cli", c.Juridica_cli ? 1 : 0);
            add("razao_social_cli", texto(c.Razao_social_cli));
            add("im_cli", texto(c.Im_cli));
            add("cnae_cli", texto(c.Cnae_cli));
            add("email_cli1", texto(c.Email_cli1));
            add("nome_responsavel", texto(c.Nome_responsavel));
            add("enviar_titulos_email", c.Enviar_titulos_email ? 1 : 0);
            add("usuario_cli", texto(c.Usuario_cli));
            add("senha_cli", texto(c.Senha_cli));
            add("privilegio_cli", texto(c.Privilegio_cli));
            add("foto_cli", c.Foto_cli == null ? (object)DBNull.Value : c.Foto_cli);
            add("tabela_preco_cli", c.Tabela_preco_cli);
            add("emissor_nfe_cli", c.Emissor_nfe_cli ? 1 : 0);
            add("regime_tributario_cli", texto(c.Regime_tributario_cli));
            add("certificado_cli", texto(c.Certificado_digital_cli));
            add("bool0", c.Bool0 ? 1 : 0);
            add("bool1", c.Bool1 ? 1 : 0);
            add("bool2", c.Bool2 ? 1 : 0);
            add("bool3", c.Bool3 ? 1 : 0);
            add("valor_mensalidade", c.Valor_mensalidade);
            add("numero_carteira", texto(c.Numero_carteira));
            add("sexo", texto(c.Sexo));
            add("estado_civil", texto(c.Estado_civil));
            add("termo", texto(c.Termo));
            add("grau_parentesco", texto(c.Grau_parentesco));
            add("nome_pai", texto(c.Nome_pai));
            add("nome_mae", texto(c.Nome_mae));
            add("suframa", texto(c.Suframa));
            add("comissao_func", c.Comissao_func);
            add("desconto_max", c.Desconto_max);
            add("observacao_financeiro", texto(c.Observacao_financeiro));
            add("observacao1", texto(c.Observacao1));
            add("observacao2", texto(c.Observacao2));
            add("limite_dia", c.Limite_dia);
            return colunas;
        }

        #endregion

        #region Unique

        /// <summary>
        /// Outro cliente com o mesmo CPF/CNPJ: "codigo - nome", vazio quando nao existe.
        /// </summary>
        public static string UniqueCPF(string cpf, string codigo)
        {
            if (string.IsNullOrWhiteSpace(cpf))
                return string.Empty;
            DataTable dt = outrosClientes("cpf_cli = ?Valor", cpf.Trim(), codigo);
            return dt.Rows.Count > 0 ? dt.Rows[0]["cod_cli"] + " - " + dt.Rows[0]["nome_cli"] : string.Empty;
        }

        /// <summary>
        /// Outros clientes com o telefone (ja formatado por cliente.formataTelefone) em qualquer um
        /// dos quatro campos: "codigo - nome" separados por virgula, vazio quando nao existe.
        /// </summary>
        public static string UniqueTelefone(string telefone, string codigo)
        {
            if (string.IsNullOrWhiteSpace(telefone))
                return string.Empty;
            DataTable dt = outrosClientes("?Valor in (tel_cli, tel_cli1, tel_cli2, tel_cli3)", telefone.Trim(), codigo);
            return string.Join(", ", dt.Rows.Cast<DataRow>().Select(r => r["cod_cli"] + " - " + r["nome_cli"]));
        }

        /// <summary>
        /// Codigo de outro cliente com o mesmo usuario, vazio quando esta livre.
        /// </summary>
        public static string UniqueUsuario(string usuario, string codigo)
        {
            if (string.IsNullOrWhiteSpace(usuario))
                return string.Empty;
            DataTable dt = outrosClientes("usuario_cli = ?Valor", usuario.Trim(), codigo);
            return dt.Rows.Count > 0 ? dt.Rows[0]["cod_cli"].ToString() : string.Empty;
        }

        /// <summary>
        /// Codigo de outro cliente com o mesmo numero de carteira, vazio quando esta livre.
        /// </summary>
        public static string UniqueCarteira(string carteira, string codigo)
        {
            if (string.IsNullOrWhiteSpace(carteira))
                return string.Empty;
            DataTable dt = outrosClientes("numero_carteira = ?Valor", carteira.Trim(), codigo);
            return dt.Rows.Count > 0 ? dt.Rows[0]["cod_cli"].ToString() : string.Empty;
        }

        /// <summary>
        /// Clientes que atendem a condicao (sobre ?Valor), fora o proprio codigo.
        /// </summary>
        private static DataTable outrosClientes(string condicao, string valor, string codigo)
        {
            int cod;
            int.TryParse((codigo ?? string.Empty).Trim(), out cod);

            MySqlCommand cmd = new MySqlCommand();
            cmd.CommandText = "select cod_cli, nome_cli from cliente where " + condicao + " and cod_cli <> ?Codigo order by cod_cli";
            cmd.Parameters.AddWithValue("?Valor", valor);
            cmd.Parameters.AddWithValue("?Codigo", cod);
            return clsAcessoDados.executar(cmd);
        }

        #endregion

        #region Enderecos

        /// <summary>
        /// Carrega objCliente.Enderecos (posicao 1 = endereco do cadastro, depois os extras em
        /// ordem de id, a mesma numeracao de pedido.delivery_ped) quando ainda nao carregados ou
        /// com recarregar, e passa o endereco da posicao idxEndereco para os campos do cliente.
        /// </summary>
        public static void CarregaEnderecos(cliente objCliente, int idxEndereco, bool recarregar = false)
        {
            if (objCliente.Enderecos == null || recarregar)
            {
                MySqlCommand cmd = new MySqlCommand();
                cmd.CommandText = "select 0 as id, " + COLUNAS_ENDERECO + " from cliente where cod_cli = ?Codigo " +
                    "union all select id, " + COLUNAS_ENDERECO + " from cliente_endereco where cod_cli = ?Codigo order by id";
                cmd.Parameters.AddWithValue("?Codigo", objCliente.Cod_cli);
                objCliente.Enderecos = endereco.retornaEnderecos(clsAcessoDados.executar(cmd));

                // cliente ainda nao gravado: o endereco principal e o que esta no objeto
                if (objCliente.Enderecos.Count == 0)
                    objCliente.Enderecos.Add(new endereco("0", objCliente.Cep_cli, objCliente.Endereco_cli, objCliente.Num_end_cli, objCliente.Comp_cli,
                        objCliente.Bairro_cli, objCliente.Cidade_cli, objCliente.Estado_cli, objCliente.Cod_municipio_cli));
            }

            if (idxEndereco >= 1 && idxEndereco <= objCliente.Enderecos.Count)
            {
                endereco objEndereco = objCliente.Enderecos[idxEndereco - 1];
                objCliente.Cep_cli = objEndereco.Cep_cli;
                objCliente.Endereco_cli = objEndereco.Endereco_cli;
                objCliente.Num_end_cli = objEndereco.Num_end_cli;
                objCliente.Comp_cli = objEndereco.Comp_cli;
                objCliente.Bairro_cli = objEndereco.Bairro_cli;
                objCliente.Cidade_cli = objEndereco.Cidade_cli;
                objCliente.Estado_cli = objEndereco.Estado_cli;
                objCliente.Cod_municipio_cli = objEndereco.Cod_municipio_cli;
            }
        }

        /// <summary>
        /// Grava um endereco extra do cliente (insere quando Id = 0 e preenche o Id).
        /// </summary>
        public static void salvaEndereco(cliente objCliente, endereco objEndereco)
        {
            MySqlCommand cmd = new MySqlCommand();
            if (objEndereco.Id > 0)
                cmd.CommandText = "update cliente_endereco set cep_cli = ?cep_cli, endereco_cli = ?endereco_cli, num_end_cli = ?num_end_cli, comp_cli = ?comp_cli, " +
                    "bairro_cli = ?bairro_cli, cidade_cli = ?cidade_cli, estado_cli = ?estado_cli, cod_municipio_cli = ?cod_municipio_cli where id = ?id and cod_cli = ?cod_cli";
            else
                cmd.CommandText = "insert into cliente_endereco (cod_cli, " + COLUNAS_ENDERECO + ") " +
                    "values (?cod_cli, ?cep_cli, ?endereco_cli, ?num_end_cli, ?comp_cli, ?bairro_cli, ?cidade_cli, ?estado_cli, ?cod_municipio_cli)";
            cmd.Parameters.AddWithValue("?id", objEndereco.Id);
            cmd.Parameters.AddWithValue("?cod_cli", objCliente.Cod_cli);
            cmd.Parameters.AddWithValue("?cep_cli", texto(objEndereco.Cep_cli));
            cmd.Parameters.AddWithValue("?endereco_cli", texto(objEndereco.Endereco_cli));
            cmd.Parameters.AddWithValue("?num_end_cli", texto(objEndereco.Num_end_cli));
            cmd.Parameters.AddWithValue("?comp_cli", texto(objEndereco.Comp_cli));
            cmd.Parameters.AddWithValue("?bairro_cli", texto(objEndereco.Bairro_cli));
            cmd.Parameters.AddWithValue("?cidade_cli", texto(objEndereco.Cidade_cli));
            cmd.Parameters.AddWithValue("?estado_cli", texto(objEndereco.Estado_cli));
            cmd.Parameters.AddWithValue("?cod_municipio_cli", texto(objEndereco.Cod_municipio_cli));
            clsAcessoDados.executaStoredProcedure(cmd);

            if (objEndereco.Id == 0)
                objEndereco.Id = (int)cmd.LastInsertedId;
        }

        /// <summary>
        /// Enderecos extras (a partir da posicao 2) de um cadastro gravado: novos preenchidos sao
        /// inseridos, existentes atualizados e os que ficaram em branco apagados. Enderecos nao
        /// carregados (null) ficam como estao.
        /// </summary>
        private static void salvaEnderecos(cliente objCliente)
        {
            if (objCliente.Enderecos == null)
                return;

            List<endereco> apagados = new List<endereco>();
            foreach (endereco objEndereco in objCliente.Enderecos.Skip(1))
            {
                if (!objEndereco.isEmpty())
                    salvaEndereco(objCliente, objEndereco);
                else if (objEndereco.Id > 0)
                {
                    MySqlCommand cmd = new MySqlCommand() { CommandText = "delete from cliente_endereco where id = ?id and cod_cli = ?cod_cli" };
                    cmd.Parameters.AddWithValue("?id", objEndereco.Id);
                    cmd.Parameters.AddWithValue("?cod_cli", objCliente.Cod_cli);
                    clsAcessoDados.executaStoredProcedure(cmd);
                    apagados.Add(objEndereco);
                }
            }
            apagados.ForEach(e => objCliente.Enderecos.Remove(e));
        }

        #endregion

        #region Dependentes

        /// <summary>
        /// Liga o dependente ao titular (cod_cli_pai); titular "null" (ou vazio) desliga.
        /// </summary>
        public static void dependentesUpdate(string dependente, string titular)
        {
            int cod;
            object pai = int.TryParse((titular ?? string.Empty).Trim(), out cod) && cod > 0 ? (object)cod : DBNull.Value;

            MySqlCommand cmd = new MySqlCommand() { CommandText = "update cliente set cod_cli_pai = ?Titular where cod_cli = ?Dependente and cod_cli <> ifnull(?Titular, 0)" };
            cmd.Parameters.AddWithValue("?Titular", pai);
            cmd.Parameters.AddWithValue("?Dependente", (dependente ?? string.Empty).Trim());
            clsAcessoDados.executaStoredProcedure(cmd);
        }

        /// <summary>
        /// Dependentes do titular; a primeira coluna e o codigo do dependente.
        /// </summary>
        public static DataTable retornaDependentesDT(cliente objCliente)
        {
            MySqlCommand cmd = new MySqlCommand();
            cmd.CommandText = "select cod_cli as Codigo, nome_cli as Nome, numero_carteira as Carteira, grau_parentesco as Parentesco " +
                "from cliente where cod_cli_pai = ?Codigo order by nome_cli";
            cmd.Parameters.AddWithValue("?Codigo", objCliente.Cod_cli);
            return clsAcessoDados.executar(cmd);
        }

        #endregion

        #region Relatorios

        /// <summary>
        /// Extrato de conta corrente no periodo, em ordem de cliente e movimento: s1 cliente,
        /// s2 data, s3 descricao do movimento, s4 produto ou descricao da linha, i1 cod_mov,
        /// i2 tipo, f1 quantidade (0 nas linhas sem item), f2 unitario, f3 valor, f4 saldo depois
        /// do movimento. Movimentos com pedido trazem os itens e uma linha TOTAL.
        /// </summary>
        public static List<dadosRelat1> CorrentistaExtrato(DateTime inicio, DateTime fim, string selecionados)
        {
            MySqlCommand cmd = new MySqlCommand();
            string filtro = " where m.cod_tipo_mov in " + TIPOS_CORRENTISTA + condicaoPeriodo(cmd, inicio, fim) + condicaoClientes(cmd, selecionados);
            cmd.CommandText =
                "select concat(c.cod_cli, ' - ', c.nome_cli) as s1, date_format(m.dt_hr_rec, '%d/%m/%Y %H:%i') as s2, i.desc_prod as s4, " +
                    "m.cod_mov as i1, m.cod_tipo_mov as i2, 0 as i3, i.qtd_it as f1, ifnull(i.total_final_it / nullif(i.qtd_it, 0), 0) as f2, " +
                    "i.total_final_it as f3, ifnull(m.valor1, 0) as f4 " +
                "from movimento m inner join cliente c on c.cod_cli = m.cod_cli " +
                "inner join itens i on i.num_seq_ped = m.num_seq_ped and i.deleta_it = 0" + filtro +
                " union all " +
                "select concat(c.cod_cli, ' - ', c.nome_cli), date_format(m.dt_hr_rec, '%d/%m/%Y %H:%i'), if(m.num_seq_ped is null, ifnull(m.desc_mov, ''), 'TOTAL'), " +
                    "m.cod_mov, m.cod_tipo_mov, 1, 0, 0, ifnull(m.valor_movimento, 0), ifnull(m.valor1, 0) " +
                "from movimento m inner join cliente c on c.cod_cli = m.cod_cli" + filtro +
                " order by s1, i1, i3";

            List<dadosRelat1> lista = dadosRelat1.List(clsAcessoDados.executar(cmd));
            foreach (dadosRelat1 d in lista)
            {
                d.str3 = movimento.getDescricaoMovimento(d.int2, d.flt4);
                if (string.IsNullOrEmpty(d.str4))
                    d.str4 = d.str3;
            }
            return lista;
        }

        /// <summary>
        /// Movimentos dos clientes no periodo: s1 cliente, s2 data, s3 tipo, s4 descricao,
        /// i1 cod_mov, i2 tipo, i3 pedido, f1 valor, f2 saldo correntista (0 nos outros tipos).
        /// </summary>
        public static List<dadosRelat1> Historico(DateTime inicio, DateTime fim, string selecionados)
        {
            MySqlCommand cmd = new MySqlCommand();
            cmd.CommandText =
                "select concat(c.cod_cli, ' - ', c.nome_cli) as s1, date_format(m.dt_hr_rec, '%d/%m/%Y %H:%i') as s2, ifnull(m.desc_mov, '') as s4, " +
                    "m.cod_mov as i1, m.cod_tipo_mov as i2, ifnull(m.num_seq_ped, 0) as i3, ifnull(m.valor_movimento, 0) as f1, " +
                    "if(m.cod_tipo_mov in " + TIPOS_CORRENTISTA + ", ifnull(m.valor1, 0), 0) as f2 " +
                "from movimento m inner join cliente c on c.cod_cli = m.cod_cli " +
                "where m.cod_tipo_mov <> 14" + condicaoPeriodo(cmd, inicio, fim) + condicaoClientes(cmd, selecionados) +
                " order by c.nome_cli, c.cod_cli, m.dt_hr_rec, m.cod_mov";

            List<dadosRelat1> lista = dadosRelat1.List(clsAcessoDados.executar(cmd));
            foreach (dadosRelat1 d in lista)
                d.str3 = movimento.getDescricaoMovimento(d.int2, d.flt2);
            return lista;
        }

        /// <summary>
        /// Itens comprados pelos clientes no periodo: s1 cliente, s2 data, s3 produto,
        /// f1 quantidade, f2 unitario, f3 total, i1 cod_mov, l1 cod_prod.
        /// </summary>
        public static List<dadosRelat1> Produtos(DateTime inicio, DateTime fim, string selecionados)
        {
            MySqlCommand cmd = new MySqlCommand();
            cmd.CommandText =
                "select concat(c.cod_cli, ' - ', c.nome_cli) as s1, date_format(m.dt_hr_rec, '%d/%m/%Y %H:%i') as s2, i.desc_prod as s3, " +
                    "i.qtd_it as f1, ifnull(i.total_final_it / nullif(i.qtd_it, 0), 0) as f2, i.total_final_it as f3, m.cod_mov as i1, i.cod_prod as l1 " +
                "from movimento m inner join cliente c on c.cod_cli = m.cod_cli " +
                "inner join itens i on i.num_seq_ped = m.num_seq_ped and i.deleta_it = 0 " +
                "where m.cod_tipo_mov <> 14" + condicaoPeriodo(cmd, inicio, fim) + condicaoClientes(cmd, selecionados) +
                " order by c.nome_cli, c.cod_cli, m.dt_hr_rec, i.id";
            return dadosRelat1.List(clsAcessoDados.executar(cmd));
        }

        /// <summary>
        /// Como Produtos, somado por cliente, tipo de movimento e produto: s2 tipo do movimento,
        /// f1 quantidade, f2 unitario medio, f3 total.
        /// </summary>
        public static List<dadosRelat1> ProdutosAgrupados(DateTime inicio, DateTime fim, string selecionados)
        {
            MySqlCommand cmd = new MySqlCommand();
            cmd.CommandText =
                "select concat(c.cod_cli, ' - ', c.nome_cli) as s1, i.desc_prod as s3, m.cod_tipo_mov as i2, " +
                    "sum(i.qtd_it) as f1, ifnull(sum(i.total_final_it) / nullif(sum(i.qtd_it), 0), 0) as f2, sum(i.total_final_it) as f3, i.cod_prod as l1 " +
                "from movimento m inner join cliente c on c.cod_cli = m.cod_cli " +
                "inner join itens i on i.num_seq_ped = m.num_seq_ped and i.deleta_it = 0 " +
                "where m.cod_tipo_mov <> 14" + condicaoPeriodo(cmd, inicio, fim) + condicaoClientes(cmd, selecionados) +
                " group by c.cod_cli, c.nome_cli, m.cod_tipo_mov, i.cod_prod, i.desc_prod" +
                " order by c.nome_cli, c.cod_cli, m.cod_tipo_mov, i.desc_prod";

            List<dadosRelat1> lista = dadosRelat1.List(clsAcessoDados.executar(cmd));
            foreach (dadosRelat1 d in lista)
                d.str2 = movimento.getDescricaoMovimento(d.int2, 0);
            return lista;
        }

        private static string condicaoPeriodo(MySqlCommand cmd, DateTime inicio, DateTime fim)
        {
            cmd.Parameters.AddWithValue("?Inicio", inicio.Date);
            cmd.Parameters.AddWithValue("?Fim", fim.Date);
            return " and date(m.dt_hr_rec) between ?Inicio and ?Fim";
        }

        /// <summary>
        /// selecionados no formato "(1, 2, 3)"; vazio = todos os clientes.
        /// </summary>
        private static string condicaoClientes(MySqlCommand cmd, string selecionados)
        {
            if (string.IsNullOrWhiteSpace(selecionados))
                return string.Empty;
            return " and m.cod_cli in " + parametrosIn(cmd, "Cliente", valoresLista(selecionados));
        }

        #endregion

        #region Auxiliares

        private static string texto(string s)
        {
            return s ?? string.Empty;
        }

        private static object idOrNull(int id)
        {
            return id > 0 ? (object)id : DBNull.Value;
        }

        /// <summary>
        /// "(1, 2, 3)" ou "1,2,3" -> valores (numeros quando possivel).
        /// </summary>
        private static List<object> valoresLista(string lista)
        {
            return (lista ?? string.Empty).Trim().TrimStart('(').TrimEnd(')')
                .Split(',')
                .Select(s => s.Trim().Trim('\''))
                .Where(s => s != string.Empty)
                .Select(s => { long l; return long.TryParse(s, out l) ? (object)l : s; })
                .ToList();
        }

        /// <summary>
        /// Um parametro por valor: "(?prefixo0, ?prefixo1, ...)"; "(null)" para lista vazia.
        /// </summary>
        private static string parametrosIn(MySqlCommand cmd, string prefixo, IEnumerable<object> valores)
        {
            List<string> nomes = new List<string>();
            foreach (object valor in valores)
            {
                string nome = "?" + prefixo + nomes.Count.ToString();
                cmd.Parameters.AddWithValue(nome, valor);
                nomes.Add(nome);
            }
            return nomes.Count == 0 ? "(null)" : "(" + string.Join(", ", nomes) + ")";
        }

        #endregion
    }
}
