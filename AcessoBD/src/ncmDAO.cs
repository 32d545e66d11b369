/*
 * Rebuilds the ncm rate table from a DataTable in one SQL batch. The batch drops and recreates the
 * table, bulk-inserts every row while holding a write lock, copies the estadual and nacional rates
 * onto matching produto rows, and stores the source version in parametros.
 */
using System.Data;
using System.Linq;
using System.Text;

namespace AcessoBD
{
    public class ncmDAO
    {
        private string createTable = "DROP TABLE IF EXISTS `ncm`;" +
            "CREATE TABLE `ncm` ( " +
            "`ncm` int(11) NOT NULL, " +
            "`ex` int(11) DEFAULT NULL, " +
            "`tipo` int(11) DEFAULT NULL, " +
            "`descricao` varchar(10000) DEFAULT NULL, " +
            "`nacional` decimal(4,2) DEFAULT NULL, " +
            "`importado` decimal(4,2) DEFAULT NULL, " +
            "`estadual` decimal(4,2) DEFAULT NULL, " +
            "`municipal` decimal(4,2) DEFAULT NULL, " +
            "KEY `IDX_NCM` (`ncm`) " +
            ") ENGINE=InnoDB DEFAULT CHARSET=utf8;";

        private string updateProdutos = "UPDATE produto p INNER JOIN ncm n ON p.ncm_codigo = n.ncm SET p.ncm_alq_estadual = n.estadual,p.ncm_alq_federal = n.nacional;";

        public void atualizaTabela(DataTable table)
        {
            StringBuilder sql = new StringBuilder(createTable + "LOCK TABLES `ncm` WRITE;INSERT INTO `ncm` VALUES");
            // Reads the version from column 10 of the first row before any columns are removed. An
            // empty table throws here.
            string versao = table.Rows[0][10].ToString();
            string param;

            // remove colunas que nao são utilizadas
            for (int i = 0; i < 5; i++)
            {
                // Removing index 8 five times drops the original columns 8 to 12, which leaves
                // columns 0 to 7 for the insert loop. The input must therefore have at least 13
                // columns.
                table.Columns.RemoveAt(8);
            }

            for (int i = 0; i < table.Rows.Count; i++)
            {
                // A missing ex value, which reads as an empty string, becomes 0 so that the value
                // list never has an empty slot.
                table.Rows[i][1] = table.Rows[i][1] == null || table.Rows[i][1].ToString() == string.Empty ? "0" : table.Rows[i][1].ToString();
                sql.Append('(');

                // Writes the eight values of the row as their ToString text, each followed by a
                // comma.
                for (int aux = 0; aux < 8; aux++)
                {
                    sql.Append(table.Rows[i][aux].ToString());
                    sql.Append(',');
                }

                // Drops the comma after the eighth value before closing the tuple. The later
                // Length-- removes the comma after the last tuple, so the list ends cleanly before
                // the semicolon.
                sql.Length--;
                sql.Append("),");
            }

            sql.Length--;
            // Removes any earlier parameter 80 row with a null numero before inserting the new
            // version, so only one such row remains.
            param = "DELETE FROM parametros WHERE numero IS NULL AND cod_param = 80;" +
                "INSERT INTO parametros VALUES (NULL, 80, '" + versao + " YOUR_NCM_VERSION_TOKEN');";

            sql.Append(";UNLOCK TABLES;" + updateProdutos + param);
            clsAcessoDados.executar(sql.ToString());
        }
    }
}
