/*
 * Copies each partner's first address from the cloud onto the matching local cliente row. Instead
 * of inserting, insert builds one UPDATE per fetched address, matching the client by
 * nuvemIdCliente, and joins them into a single SQL string. delete clears only the stored address
 * id.
 */
using API;
using BLL;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace ZalviDor
{
    class ModelParceiroEndereco : Model
    {
        public ModelParceiroEndereco() : base("cliente", "cod_cli", "Parceiro", null) { }

        public override Task<DataTable> sync(nuvemAPI api, Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            return api.GetPrimeiroEndereco(token, loja, inicio, fim);
        }

        /// <summary>
        /// Clients with cod_cli 1 or 2 are excluded, the same codes the partner sync drops, so
        /// their addresses are never replaced.
        /// </summary>
        public override string insert(DataTable dataPage)
        {
            // Every value is escaped and quoted. Aggregate has no seed, so an empty page throws
            // instead of returning an empty string.
            return dataPage.AsEnumerable().Select(r =>
                "UPDATE cliente SET " +
                $"nuvemIdEndereco = '{MySqlHelper.EscapeString(r["id"].ToString())}', " +
                $"cep_cli = '{MySqlHelper.EscapeString(r["cep"].ToString())}', " +
                $"endereco_cli = '{MySqlHelper.EscapeString(r["logradouro"].ToString())}', " +
                $"num_end_cli = '{MySqlHelper.EscapeString(r["numero"].ToString())}', " +
                $"comp_cli = '{MySqlHelper.EscapeString(r["complemento"].ToString())}', " +
                $"bairro_cli = '{MySqlHelper.EscapeString(r["bairro"].ToString())}', " +
                $"cidade_cli = '{MySqlHelper.EscapeString(r["cidade"].ToString())}', " +
                $"estado_cli = '{MySqlHelper.EscapeString(r["uf"].ToString())}', " +
                $"cod_municipio_cli = '{MySqlHelper.EscapeString(r["codigo_municipio"].ToString())}' " +
                $"WHERE cod_cli NOT IN (1, 2) AND nuvemIdCliente = '{MySqlHelper.EscapeString(r["parceiroId"].ToString())}';"
                ).Aggregate((current, next) => current + next);
        }

        public override Dictionary<string, string> getColumnsRename()
        {
            return new Dictionary<string, string>
            {
                { "cep", "cep_cli" },
                { "logradouro", "endereco_cli" },
                { "numero", "num_end_cli" },
                { "complemento", "comp_cli" },
                { "bairro", "bairro_cli" },
                { "cidade", "cidade_cli" },
                { "uf", "estado_cli" },
                { "codigo_municipio", "cod_municipio_cli" },
            };
        }

        public override string delete(string id)
        {
            // Only the link to the cloud address is removed, and the address fields stay on the
            // client. A null id is turned into an empty string before escaping.
            return "update cliente set nuvemIdEndereco = null where nuvemIdEndereco = '" + MySqlHelper.EscapeString(id ?? "") + "'";
        }
    }
}
