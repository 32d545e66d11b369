/*
 * Builds MySQL text that copies rows fetched from a cloud API into a local table. A subclass's
 * sync returns a DataTable for one store and date range. insert then turns one page of those rows
 * into a single INSERT ... ON DUPLICATE KEY UPDATE statement, and delete and posInsert supply the
 * statements for removal and follow-up work. getColumnsRename is the central contract: its keys
 * are source columns in the DataTable and its values are local column names. Subclasses can also
 * name a sibling Model through the shared models property, so foreign ids are translated through
 * that model's loadRelation map before the values are written.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZalviDor
{
    abstract class Model
    {
        /// <summary>
        /// Empty or null tableNuvem and pkDel fall back to tableLocal and pk, so new ModelGrupo()
        /// ends with tableNuvem "Grupo" and pkDel "id".
        /// </summary>
        public Model(string tableLocal, string pk = "id", string tableNuvem = null, string pkDel = null)
        {
            this.tableLocal = tableLocal;
            this.pk = pk;
            this.tableNuvem = string.IsNullOrEmpty(tableNuvem) ? tableLocal : tableNuvem;
            this.pkDel = string.IsNullOrEmpty(pkDel) ? pk : pkDel;
        }
        public Models models { get; set; }
        public string tableLocal { get; set; }
        public string pk { get; set; }
        public string tableNuvem { get; set; }
        public string pkDel { get; set; }
        public System.Data.DataTable data { get; set; }
        /// <summary>
        /// An empty page yields an empty string. The column list and every value tuple iterate the
        /// same getColumnsRename keys, which keeps field positions aligned with value positions.
        /// </summary>
        public virtual string insert(System.Data.DataTable dataPage)
        {
            if (dataPage.Rows.Count == 0)
            {
                return string.Empty;
            }

            List<string> dataType = new List<string>();
            foreach (System.Data.DataColumn column in dataPage.Columns)
            {
                dataType.Add(column.DataType.ToString());
            }

            Dictionary<string, string> nameReplace = getColumnsRename();

            List<string> toRelation = new List<string>();
            System.Text.StringBuilder update = new System.Text.StringBuilder();
            System.Text.StringBuilder fields = new System.Text.StringBuilder();
            foreach (string key in nameReplace.Keys)
            {
                string columm = nameReplace[key];
                // A target name ending in "_TROCA" marks the source column as a foreign id to
                // translate. The suffix is removed before the name reaches SQL, so
                // "cod_prod_TROCA" writes the cod_prod column.
                if (columm.Contains("_TROCA"))
                {
                    toRelation.Add(key);
                    columm = columm.Replace("_TROCA", string.Empty);
                }
                fields.Append(columm);
                fields.Append(",");

                // Columns listed by getForbiddenOnDuplicate are written on first insert but left
                // out of the update clause, so an existing row keeps its stored value.
                if (!getForbiddenOnDuplicate().Contains(columm))
                {
                    update.Append(columm);
                    update.Append("=VALUES(");
                    update.Append(columm);
                    update.Append("),");
                }
            }

            // Drops the trailing comma that each loop leaves after its last column.
            fields.Length--;
            update.Length--;

            // Each non-null marked cell is read as an int and replaced in place in dataPage by the
            // mapped value. A missing id raises an exception naming the relation's table and the
            // id, and no SQL is returned.
            Model relation = getRelation();
            if (relation != null && toRelation.Count > 0)
            {
                Dictionary<long, long> relationMap = relation.loadRelation();
                foreach (System.Data.DataRow row in dataPage.Rows)
                {
                    foreach (string column in toRelation)
                    {
                        if (!BLL.util.CellIsNull(row, column))
                        {
                            int id = System.Convert.ToInt32(row[column]);
                            try
                            {
                                row[column] = relationMap[id];
                            }
                            catch (System.Exception ex)
                            {
                                throw new System.Exception(string.Format("Relação não encontrada {0} id {1}", relation.tableLocal, id), ex);
                            }
                        }
                    }
                }
            }

            // Nulls become SQL null and dates become quoted "yyyy-MM-dd HH:mm:ss". Integers and
            // booleans are written bare. Fractional numbers get commas turned into dots, so 12,5
            // under a comma culture becomes 12.5. Anything else is escaped and single-quoted.
            System.Text.StringBuilder values = new System.Text.StringBuilder();
            foreach (System.Data.DataRow row in dataPage.Rows)
            {
                values.Append("(");
                foreach (string column in nameReplace.Keys)
                {
                    if (BLL.util.CellIsNull(row, column))
                    {
                        values.Append("null,");
                        continue;
                    }
                    object data = row[column];
                    switch (data.GetType().ToString())
                    {
                        case "System.DateTime":
                            values.Append("'");
                            values.Append(((System.DateTime)data).ToString("yyyy-MM-dd HH:mm:ss"));
                            values.Append("'");
                            break;
                        case "MySql.Data.Types.MySqlDateTime":
                            MySql.Data.Types.MySqlDateTime d = (MySql.Data.Types.MySqlDateTime)data;
                            System.DateTime dt = new System.DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second);
                            values.Append("'");
                            values.Append(dt.ToString("yyyy-MM-dd HH:mm:ss"));
                            values.Append("'");
                            break;
                        case "System.SByte":
                        case "System.Int32":
                        case "System.Int64":
                        case "System.Boolean":
                            values.Append(data);
                            break;
                        case "System.Decimal":
                        case "System.Double":
                        case "System.Single":
                            values.Append(data.ToString().Replace(",", "."));
                            break;
                        default:
                            values.Append("'");
                            values.Append(MySql.Data.MySqlClient.MySqlHelper.EscapeString(data.ToString()));
                            values.Append("'");
                            break;
                    }
                    values.Append(",");
                }
                // Turns the trailing comma of the tuple into its closing parenthesis.
                values.Length--;
                values.Append("),");
            }
            if (values.Length > 0)
            {
                values.Length--;
            }

            // With keys id and nome and two rows, the result is INSERT INTO grupo (id,nome) VALUES
            // (1,'A'),(2,'B') ON DUPLICATE KEY UPDATE id=VALUES(id),nome=VALUES(nome);
            return string.Format(@"INSERT INTO {0} ({1}) VALUES {2} ON DUPLICATE KEY UPDATE {3};", tableLocal, fields, values, update);
        }
        /// <summary>
        /// Extra SQL to run after a page is inserted; empty unless a subclass overrides it.
        /// </summary>
        public virtual string posInsert(System.Data.DataTable dataPage)
        {
            return string.Empty;
        }
        /// <summary>
        /// The id is escaped and quoted, then matched against pkDel, which may differ from pk, for
        /// example nuvemId.
        /// </summary>
        public virtual string delete(string id)
        {
            return "delete from " + tableLocal + " where " + pkDel + " = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(id) + "'";
        }
        /// <summary>
        /// Default relation map is empty; only models referenced through getRelation need to fill
        /// it.
        /// </summary>
        public virtual Dictionary<long, long> loadRelation()
        {
            return new Dictionary<long, long>();
        }
        /// <summary>
        /// Null here makes insert skip "_TROCA" translation entirely.
        /// </summary>
        public virtual Model getRelation()
        {
            return null;
        }
        public virtual string[] getForbiddenOnDuplicate()
        {
            return new string[] {
            };
        }
        /// <summary>
        /// Fetches and reshapes the cloud rows so that every key of getColumnsRename exists as a
        /// column.
        /// </summary>
        public abstract System.Threading.Tasks.Task<System.Data.DataTable> sync(API.nuvemAPI api, BLL.Token token, BLL.Loja loja, System.DateTime inicio, System.DateTime fim);
        public abstract Dictionary<string, string> getColumnsRename();
    }
}
