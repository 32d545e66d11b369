/*
 * Reads the same delivery-fee source as ModelBairros but keeps the opposite subset: radius entries
 * with a distance and no neighbourhood, stored in distancias under the cloud id.
 */
using System.Collections.Generic;

namespace ZalviDor
{
    class ModelDistancia : Model
    {
        public ModelDistancia() : base("distancias", "id", "Loja_entrega") { }

        public async override System.Threading.Tasks.Task<System.Data.DataTable> sync(API.nuvemAPI api, BLL.Token token, BLL.Loja loja, System.DateTime inicio, System.DateTime fim)
        {
            System.Data.DataTable data = await api.SyncBairro(token, loja, inicio, fim);

            //remove os resgistros com bairro, apenas raio
            for (int i = 0; i < data.Rows.Count; i++)
            {
                // A row survives only when bairro is empty and distancia is present. i-- rechecks
                // the row that moved into the freed index.
                if (!BLL.util.CellIsNull(data.Rows[i]["bairro"], true) || BLL.util.CellIsNull(data.Rows[i]["distancia"], false))
                {
                    data.Rows.RemoveAt(i);
                    i--;
                }
            }

            return data;
        }

        public override Dictionary<string, string> getColumnsRename()
        {
            return new Dictionary<string, string>()
            {
                { "distancia", "distancia" },
                { "valor", "valor" },
                { "id", "id" }
            };
        }
    }
}
