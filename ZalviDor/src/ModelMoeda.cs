/*
 * Syncs currencies from the cloud into the local moeda table. It reuses the cod_moeda of a
 * currency already present locally so the upsert updates that row, and deletes by nuvemId.
 */
using BLL;
using System.Collections.Generic;

namespace ZalviDor
{
    class ModelMoeda : Model
    {
        public ModelMoeda() : base("moeda", "cod_moeda", "moedas", "nuvemId") { }

        public async override System.Threading.Tasks.Task<System.Data.DataTable> sync(API.nuvemAPI api, Token token, Loja loja, System.DateTime inicio, System.DateTime fim)
        {
            System.Data.DataTable data = await api.SyncMoeda(token, loja, inicio, fim);

            // An empty response returns a fresh empty table, so insert produces no SQL.
            if (data.Columns.Count == 0 || data.Rows.Count == 0)
            {
                return new System.Data.DataTable();
            }

            // cod_moeda is added empty and filled only where a local currency matches.
            data.Columns.Add("cod_moeda", typeof(int));

            List<BLL.moeda> moedas = AcessoBD.moedaDAO.retornaMoedas();

            foreach (System.Data.DataRow row in data.Rows)
            {
                // Matches on NuvemId first. If that fails, it falls back to a local Cod_moeda
                // equal to the cloud id, comparing both as strings. Without a match, cod_moeda
                // stays DBNull and is written as null.
                BLL.moeda moeda = moedas.Find(m => m.NuvemId.ToString() == row["id"].ToString()) ?? moedas.Find(m => m.Cod_moeda.ToString() == row["id"].ToString());
                if (moeda != null)
                {
                    row["cod_moeda"] = moeda.Cod_moeda;
                }
            }

            return data;
        }

        /// <summary>
        /// The cloud status feeds the local ativo column and nome feeds desc_moeda.
        /// </summary>
        public override Dictionary<string, string> getColumnsRename()
        {
            return new Dictionary<string, string>() 
            {
                { "cod_moeda", "cod_moeda" },
                { "nome", "desc_moeda" },
                { "cod_sat", "cod_sat" },
                { "status", "ativo" },
                { "sitef_funcao", "sitef_funcao" },
                { "alteracao", "alteracao" },
                { "id", "nuvemId" }
            };
        }
    }
}
