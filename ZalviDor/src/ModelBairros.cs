/*
 * Copies the delivery-fee list, read from the same source as ModelDistancia, into the local
 * bairros table. It keeps only active entries with a neighbourhood name, and deletes by nuvemId.
 */
using System.Collections.Generic;

namespace ZalviDor
{
    class ModelBairros : Model
    {
        public ModelBairros() : base("bairros", "bairro", "Loja_entrega", "nuvemId") { }

        public async override System.Threading.Tasks.Task<System.Data.DataTable> sync(API.nuvemAPI api, BLL.Token token, BLL.Loja loja, System.DateTime inicio, System.DateTime fim)
        {
            System.Data.DataTable data = await api.SyncBairro(token, loja, inicio, fim);

            // Drops rows with no bairro name or a null or false status. The i-- after RemoveAt
            // makes the loop recheck the row that shifted into position i.
            for (int i = 0; i < data.Rows.Count; i++)
            {
                object status = data.Rows[i]["status"];
                if (BLL.util.CellIsNull(data.Rows[i]["bairro"], true) || BLL.util.CellIsNull(status, false) || !(bool)status)
                {
                    data.Rows.RemoveAt(i);
                    i--;
                }
            }

            return data;
        }

        /// <summary>
        /// The cloud id is stored as nuvemId, which is the column delete matches.
        /// </summary>
        public override Dictionary<string, string> getColumnsRename()
        {
            return new Dictionary<string, string>()
            {
                { "bairro", "bairro" },
                { "valor", "valor" },
                { "id", "nuvemId" }
            };
        }
    }
}
