/*
 * Pulls partner records from the cloud and turns them into rows for the local cliente table. sync
 * normalizes phones and finds the local cod_cli for each partner, first by cloud id and then by
 * CNPJ/CPF or first phone, otherwise handing out a fresh code. It also derives the person type,
 * credit fields, local dates and the price table index. getColumnsRename then maps each prepared
 * column to its cliente column, and loadRelation gives a cached map from cloud client id to local
 * code.
 */
using API;
using CustomControls;
using MySql.Data.MySqlClient;
using ZalviDor.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;

namespace ZalviDor
{
    class ModelParceiro : Model
    {
        /// <summary>
        /// Cache of nuvemIdCliente to cod_cli, filled on the first loadRelation call and not
        /// reloaded afterwards.
        /// </summary>
        Dictionary<long, long> nuvemIdCodCli;
        public ModelParceiro() : base("cliente", "cod_cli", "Parceiro", "nuvemId") { }

        async public override System.Threading.Tasks.Task<DataTable> sync(nuvemAPI api, BLL.Token token, BLL.Loja loja, DateTime inicio, DateTime fim)
        {
            DataTable table = await api.SyncParceiro(token, loja, inicio, fim);
            if (table.Rows.Count == 0)
                return table;

            // On a full sync (no start date), partners with an empty codigo are dropped before any
            // local codes are matched or assigned.
            if (inicio == DateTime.MinValue)
                table.Rows.Cast<DataRow>().Where(r => BLL.util.CellIsNull(r["codigo"], true)).ToList().ForEach(r => r.Delete());

            DataTable tabelaPrecoTable = await api.GetTabelasPreco(token, loja);
            // Reserves one new code per fetched row, which is enough even when no partner matches
            // an existing client; codes that go unused simply stay in the list.
            List<long> codigos = AcessoBD.clienteDAO.proximoCodigo(table.Rows.Count, true).ToList();

            //preenchendo códigos e alguns campos
            table.Columns.Add("fisica_juridica_cli", typeof(int));
            table.Columns.Add("tabela_preco_cli", typeof(int));
            foreach (DataRow row in table.Rows)
            {
                // Phones are formatted before the duplicate lookup below, so the tel_cli
                // comparison uses the same formatted value.
                row["telefone1"] = BLL.cliente.formataTelefone(BLL.util.getString(row, "telefone1")).Trim();
                row["telefone2"] = BLL.cliente.formataTelefone(BLL.util.getString(row, "telefone2")).Trim();
                row["telefone3"] = BLL.cliente.formataTelefone(BLL.util.getString(row, "telefone3")).Trim();
                row["telefone4"] = BLL.cliente.formataTelefone(BLL.util.getString(row, "telefone4")).Trim();

                // A partner without codigo is matched first by its cloud id in nuvemIdCliente.
                // CNPJ/CPF is tried only when that finds nothing, and the phone only when there is
                // no CNPJ/CPF.
                if (BLL.util.CellIsNull(row, "codigo", false))
                {
                    //verificando se já existe o cliente pela id
                    DataTable dtAux = AcessoBD.clsAcessoDados.executar(string.Format("select cod_cli from cliente where nuvemIdCliente = '{0}'", MySqlHelper.EscapeString(row["id"]?.ToString() ?? "")));
                    if (dtAux.Rows.Count > 0)
                    {
                        //atualizando registro
                        row["codigo"] = dtAux.Rows[0][0].ToString();
                    }
                    //verificando se já existe o cliente pelo cpf ou pelo telefone
                    else if (!BLL.util.CellIsNull(row, "cnpj", true) || !BLL.util.CellIsNull(row, "telefone1", true))
                    {
                        string sql = "select cod_cli from cliente where ";
                        if (!BLL.util.CellIsNull(row, "cnpj", true))
                            sql += string.Format("cpf_cli = '{0}'", MySqlHelper.EscapeString(row["cnpj"].ToString()));
                        else if (!BLL.util.CellIsNull(row, "telefone1", true))
                            sql += string.Format("tel_cli='{0}'", MySqlHelper.EscapeString(row["telefone1"].ToString()));
                        dtAux = AcessoBD.clsAcessoDados.executar(sql);
                        if (dtAux.Rows.Count > 0)
                        {
                            row["codigo"] = dtAux.Rows[0][0].ToString();
                        }
                    }
                }
                // If the lookups found no code, the last reserved code is taken and removed from
                // the list, so each new partner in this batch gets a different one.
                if (BLL.util.CellIsNull(row, "codigo", false))
                {
                    //pega o proximo código e já remove da lista de códigos disponíveis
                    var proximoCodigo = codigos.Last();
                    row["codigo"] = proximoCodigo;
                    codigos.Remove(proximoCodigo);
                }
                // A 14-character document counts as a company (1); anything else, such as an
                // 11-character CPF or an empty cell, gives 0.
                row["fisica_juridica_cli"] = !BLL.util.CellIsNull(row["cnpj"], false) && row["cnpj"].ToString().Length == 14 ? 1 : 0;
                // The local flag is stored inverted: an active cloud credit becomes 0 (a number,
                // which fits the column whatever type the cloud gave it).
                row["credito_ativo"] = BLL.util.Boolean(row["credito_ativo"]) ? 0 : 1;
                // Only the text DESCONTO maps to D%; any other value, including an empty one,
                // becomes A%.
                row["credito_tipo_alt"] = row["credito_tipo_alt"].ToString() == "DESCONTO" ? "D%" : "A%";
                // Cloud timestamps are converted to the machine's local time before being stored
                // as the register and change dates.
                row["createdAt"] = Convert.ToDateTime(row["createdAt"]).ToLocalTime();
                row["updatedAt"] = Convert.ToDateTime(row["updatedAt"]).ToLocalTime();
                // The cloud price table id is resolved to its name, and that name is compared with
                // the four configured local table names to give index 0 to 3. An unknown id or
                // name leaves tabela_preco_cli empty.
                if (!BLL.util.CellIsNull(row["tabelaPrecoId"], false))
                {
                    //procurando tabela preco na table
                    DataRow tabRow = tabelaPrecoTable.AsEnumerable()
                        .Where(r => r["id"].ToString() == row["tabelaPrecoId"].ToString())
                        .FirstOrDefault();
                    if (tabRow != null)
                    {
                        string tabelaNome = tabRow["nome"].ToString();
                        if (tabelaNome == Configuracao.tabela1)
                            row["tabela_preco_cli"] = 0;
                        else if (tabelaNome == Configuracao.tabela2)
                            row["tabela_preco_cli"] = 1;
                        else if (tabelaNome == Configuracao.tabela3)
                            row["tabela_preco_cli"] = 2;
                        else if (tabelaNome == Configuracao.tabela4)
                            row["tabela_preco_cli"] = 3;
                    }
                }

                // Credit amounts and the cliente, funcionario and fornecedor flags default to 0
                // when the cloud sent nothing.
                BLL.util.setCellIfNull(0, row, "credito_limite", false);
                BLL.util.setCellIfNull(0, row, "credito_limite_dia", false);
                BLL.util.setCellIfNull(0, row, "credito_valor_alt", false);
                BLL.util.setCellIfNull(0, row, "cliente", false);
                BLL.util.setCellIfNull(0, row, "funcionario", false);
                BLL.util.setCellIfNull(0, row, "fornecedor", false);

            }

            // Partners that ended up with local code 1 or 2 are removed, so those two local
            // clients are never overwritten by the sync; the address model skips the same codes.
            table.Rows.Cast<DataRow>()
                .Where(r => r["codigo"].ToString() == "1" || r["codigo"].ToString() == "2")
                .ToList()
                .ForEach(r => r.Delete());
            return table;

        }

        public override Dictionary<string, string> getColumnsRename()
        {
            return new Dictionary<string, string> {
                //datatable column, bd column name
                { "codigo", "cod_cli" },
                { "id", "nuvemIdCliente" },
                { "usuario_pdv", "usuario_cli" },
                { "senha_pdv", "senha_cli" },
                { "ativo", "ativo_cli" },
                { "cnpj", "cpf_cli" },
                { "ie", "rg_cli" },
                { "razao_social", "razao_social_cli" },
                { "nome_fantasia", "nome_cli" },
                { "telefone1", "tel_cli" },
                { "telefone2", "tel_cli1" },
                { "telefone3", "tel_cli2" },
                { "telefone4", "tel_cli3" },
                { "email1", "email_cli" },
                { "email2", "email_cli1" },
                { "cliente", "cliente_cli" },
                { "funcionario", "funcionario" },
                { "fornecedor", "fornecedor" },
                { "credito_limite", "limite_cred_cli" },
                { "credito_limite_dia", "limite_dia" },
                { "credito_ativo", "stt_cred_cli" },
                { "credito_tipo_alt", "tipo_alt_cli" },
                { "credito_valor_alt", "valor_alt_cli" },
                { "credito_dia_pagamento", "dia_pgt_cli" },
                { "observacao", "obs_cli" },
                { "createdAt", "dt_cad_cli" },
                { "updatedAt", "dt_alteracao_cli" },
                { "comissao_venda", "comissao_func" },
                { "desconto_maximo", "desconto_max" },
                { "fisica_juridica_cli", "fisica_juridica_cli" },
                { "tabela_preco_cli", "tabela_preco_cli" },
            };
        }

        public override Dictionary<long, long> loadRelation()
        {
            // The query runs once; later calls return the same dictionary even if cliente rows
            // have been added since.
            if (nuvemIdCodCli == null)
            {
                DataTable dt = BD.select("select nuvemIdCliente, cod_cli from cliente where nuvemIdCliente is not null order by nuvemIdCliente");
                nuvemIdCodCli = new Dictionary<long, long>();
                foreach (DataRow rel in dt.Rows)
                {
                    long nuvemId = Convert.ToInt64(rel[0]);
                    long codCli = Convert.ToInt64(rel[1]);
                    // When several clients share one cloud id, the first row read wins and the
                    // rest are ignored.
                    if (!nuvemIdCodCli.ContainsKey(nuvemId))
                        nuvemIdCodCli.Add(nuvemId, codCli);
                }
            }
            return nuvemIdCodCli;
        }
    }
}
