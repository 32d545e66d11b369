/*
 * Syncs product groups into the local grupo table. A second API call fetches add-on group links,
 * and both sources are flattened into the path and grupos_add text columns.
 */
using BLL;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace ZalviDor
{
    class ModelGrupo : Model
    {
        public ModelGrupo() : base("grupo", "id", "Grupo") { }

        public async override Task<DataTable> sync(API.nuvemAPI api, Token token, Loja loja, System.DateTime inicio, System.DateTime fim)
        {
            DataTable grupos = await api.SyncGrupo(token, loja, inicio, fim);
            // An empty response returns a fresh empty table, so insert later produces no SQL.
            if (grupos.Columns.Count == 0 || grupos.Rows.Count == 0)
            {
                return new DataTable();
            }

            // Add-on links are requested only for the groups returned in this sync.
            List<object> grupoIds = util.getColumnDistinct<object>(grupos.Columns["id"]);
            DataTable grupoAdd = await api.SyncGrupoAdd(token, loja, grupoIds);

            grupos.Columns.Add("path", typeof(string));
            grupos.Columns.Add("grupos_add", typeof(string));

            foreach (DataRow row in grupos.Rows)
            {
                // Links are matched by comparing ids as strings, so numeric type differences
                // between the two responses do not break the match.
                List<string> grupoAddIds = grupoAdd
                    .AsEnumerable()
                    .Where(r => r.Field<object>("grupoId").ToString() == row["id"].ToString())
                    .Select(r => r.Field<object>("grupoAddId").ToString())
                    .ToList();

                // A root group gets "/". A child with paiId 7 gets "/7/", which records only its
                // direct parent.
                row["path"] = util.CellIsNull(row, "paiId", true) ? "/" : "/" + row["paiId"]?.ToString() + "/";
                // Add-on ids 3 and 9 become "3|9". A group without links stores an empty string.
                row["grupos_add"] = grupoAddIds.Count() > 0 ? grupoAddIds.Aggregate((i, j) => i + "|" + j) : "";
            }

            return grupos;
        }

        public override Dictionary<string, string> getColumnsRename()
        {
            return new Dictionary<string, string>()
            {
                { "id", "id" },
                { "path", "path" },
                { "nome", "nome" },
                { "android", "android" },
                { "categoria", "categoria" },
                { "remove_prod", "remove_prod" },
                { "cor", "cor" },
                { "ordem", "ordem" },
                { "grupos_add", "grupos_add" }
            };
        }
    }
}
