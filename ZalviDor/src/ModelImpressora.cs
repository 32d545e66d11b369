/*
 * Stores each cloud printer as one parametros row with cod_param 3. numero holds the printer id
 * and desc_param holds a single space-separated settings line. insert and delete are overridden so
 * they touch only cod_param 3 rows.
 */
using BLL;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace ZalviDor
{
    class ModelImpressora : Model
    {
        public ModelImpressora() : base("parametros", "numero", "Impressora") { }

        public async override Task<DataTable> sync(API.nuvemAPI api, Token token, Loja loja, System.DateTime inicio, System.DateTime fim)
        {
            DataTable data = await api.SyncImpressora(token, loja, inicio, fim);

            // The columns are created without a type, so insert's default branch quotes and
            // escapes every value.
            DataTable response = new DataTable();

            //numero(int), cod_param(int), desc_param(text)
            response.Columns.Add("numero");
            response.Columns.Add("cod_param");
            response.Columns.Add("desc_param");

            foreach (DataRow row in data.Rows)
            {
                // Spaces inside nome and endereco become underscores, so spaces only separate
                // fields. Font name and size are fixed text, and flags are reduced to 1 or 0.
                // Every backslash in the finished line becomes a forward slash, so a name "Caixa
                // 1" starts the line as "Caixa_1".
                response.Rows.Add(
                    row["id"], //numero = id
                    3, //cod_param = 3
                    (
                        row["nome"].ToString().Replace(" ", "_") + " " +
                        row["modelo"].ToString() + " " +
                        row["endereco"].ToString().Replace(" ", "_") + " " +
                        row["velocidade"].ToString() + " " +
                        row["colunas"].ToString() + " " +
                        row["linhasPular"].ToString() + " " +
                        "Lucida_Console" + " " +
                        "8,25" + " " +
                        row["impressoraReplica"]?.ToString() + " " +
                        Bool(row["cortaPapel"]) + " " +
                        Bool(row["abreGaveta"]) + " " +
                        row["colunasCondensado"].ToString() + " " +
                        Bool(row["beep"]) + " " +
                        Bool(row["raw"])      
                    ).Replace("\\", "/") 
                );
            }

            return response;
        }

        public override Dictionary<string, string> getColumnsRename()
        {
            return new Dictionary<string, string>()
            {
                { "numero", "numero" },
                { "cod_param", "cod_param" },
                { "desc_param", "desc_param" }
            };
        }

        /// <summary>
        /// Existing printer rows for the page's numeros are deleted first. The base upsert follows
        /// in the same returned string.
        /// </summary>
        public override string insert(DataTable dataPage)
        {
            List<string> nuvemIds = dataPage.AsEnumerable().Select(r => r.Field<object>("numero").ToString()).ToList();
            return "delete from parametros where numero in " + util.getIDs(nuvemIds) + " and cod_param = 3;" + base.insert(dataPage);
        }

        /// <summary>
        /// Deletes by numero only among cod_param 3 rows, leaving other parameters for the same
        /// number intact.
        /// </summary>
        public override string delete(string id)
        {
            return "delete from parametros where numero = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(id) + "' and cod_param = 3";
        }

        /// <summary>
        /// "1" or "true" in any case yields "1". Null, DBNull (whose text is empty) and any other
        /// value yield "0".
        /// </summary>
        private string Bool(object obj)
        {
            if (obj != null)
            {
                string text = obj.ToString().ToLower();
                if (text == "1" || text == "true")
                {
                    return "1";
                }
            }
            return "0";
        }
    }
}
