/*
 * Applies dated SQL migration scripts from a Migracoes folder to the MySQL database that
 * clsAcessoDados.ObjBD points at. It works over one connection that the constructor opens and
 * Dispose closes. CarregaMigracoes reads the last applied date from system config 100, picks the
 * files named with a later date, sorts them and passes them to CarregaMigracoesArquivos. That
 * method runs each file and records its date once the file succeeds. ExecutaScriptFile drops
 * comment lines, renames the sispallas schema to the connected database and splits the text at
 * DELIMITER into statements; statement errors are gathered and thrown once per file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace AcessoBD
{
    public class Migracao : IDisposable
    {
        /// <summary>
        /// Handler type for onErro; ex is null when the file ran without error.
        /// </summary>
        public delegate void Erro(string fileName, Exception ex);
        public event Erro onErro;
        /// <summary>
        /// Config 100 is read lazily on first access; a stored value that doesn't parse leaves
        /// MinValue, so it is read again on the next access.
        /// </summary>
        public DateTime Last
        {
            get
            {
                if (last == DateTime.MinValue)
                    last = getLast();
                return last;
            }
            set { last = value; }
        }

        private const string sispallas = "sispallas";
        private MySql.Data.MySqlClient.MySqlConnection mySqlConnection;
        /// <summary>
        /// Date of the newest applied script, MinValue until loaded. CarregaMigracoesArquivos
        /// compares with this field, not with the local date CarregaMigracoes reads.
        /// </summary>
        private DateTime last;

        /// <summary>
        /// In development the dir argument is ignored and the folder is found three levels above
        /// the working directory, under Dependencias\Squirrel. Otherwise dir is used, or the
        /// working directory when dir is null or empty. Migracoes is appended in every case.
        /// </summary>
        public static string getPath(bool DESENVOLVIMENTO, string dir = null)
        {
            if (DESENVOLVIMENTO)
            {
                dir = Directory.GetCurrentDirectory();
                dir = Path.GetFullPath(Path.Combine(dir, @"..\..\..\Dependencias\Squirrel"));
            }
            else if (string.IsNullOrEmpty(dir))
                dir = Directory.GetCurrentDirectory();
            return Path.Combine(dir, "Migracoes");
        }

        public Migracao()
        {
            // Both timeouts are one day in seconds, so long scripts are not cut off.
            int dia_segundos = 86400;
            mySqlConnection = new MySql.Data.MySqlClient.MySqlConnection();
            mySqlConnection.ConnectionString = clsAcessoDados.ObjBD.getConnection(null) +
                string.Format(";connect timeout={0}; default command timeout={1}", dia_segundos, dia_segundos);
            // The connection stays open for the object's lifetime, so ObjBD must be set before
            // construction and the instance disposed after use.
            mySqlConnection.Open();
        }

        private DateTime getLast()
        {
            DateTime dt;
            string s = configDAO.getConfigSistema(100, mySqlConnection);
            try
            {
                dt = DateTime.ParseExact(s, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            }
            catch
            {
                // Falls back to a current-culture parse; when that also fails dt stays
                // DateTime.MinValue, so every dated file counts as new.
                DateTime.TryParse(s, out dt);
            }
            return dt;
        }

        public void CarregaMigracoes(bool DESENVOLVIMENTO, string dir = null)
        {
            dir = getPath(DESENVOLVIMENTO, dir);
            var last = getLast();
            DateTime dt;
            List<string> files = new List<string>();
            // The order of Directory.GetFiles is not guaranteed, so the selected files are sorted
            // by the date in their names before they run.
            foreach (var file in Directory.GetFiles(dir))
            {
                var filename = Path.GetFileName(file);
                // A file is taken only when the first ten characters of its name parse as a date
                // strictly later than the stored one; a file with the stored date itself is
                // skipped.
                if (filename.Length > 10 && DateTime.TryParse(filename.Substring(0, 10), out dt) && dt > last)
                    files.Add(file);
            }
            files.Sort((a, b) =>
            {
                int c = DateTime.Parse(Path.GetFileName(a).Substring(0, 10)).CompareTo(DateTime.Parse(Path.GetFileName(b).Substring(0, 10)));
                // Files with the same date run in ordinal order of their full path.
                return c != 0 ? c : string.CompareOrdinal(a, b);
            });
            // paraNoErro is true, so a failure stops the run and keeps the stored date before the
            // failing file.
            CarregaMigracoesArquivos(files, true);
        }

        /// <summary>
        /// A failing script is logged. In the dated run (paraNoErro) it stops the loop, so the stored
        /// date stays before it and it runs again, with the later files, on the next run; a forced
        /// run goes on to the next file. onErro fires for every file attempted, with ex set to null
        /// on success.
        /// </summary>
        public void CarregaMigracoesArquivos(List<string> arquivos, bool paraNoErro = false)
        {
            foreach (var file in arquivos)
            {
                Exception ex = null;
                var filename = Path.GetFileName(file);
                try
                {
                    // Occurrences of sispallas in the script become the name of this connection's
                    // database.
                    ExecutaScriptFile(file, mySqlConnection.Database);
                    // The date is parsed again from the name; a name whose first ten characters
                    // are not a date throws here, after the script has run, and goes to the catch.
                    var dt = Convert.ToDateTime(filename.Substring(0, 10));
                    if (dt > last)
                    {
                        // Stored as dd/MM/yyyy, the format getLast tries first.
                        configDAO.gravaConfigSistema(100, dt.ToString("dd/MM/yyyy"), mySqlConnection);
                        last = dt;
                    }
                }
                catch (Exception ex2)
                {
                    ex = ex2;
                    BLL.Log.Append("LOG", "Migracoes.txt", ex2.Message);
                    if (paraNoErro)
                        break;
                }
                finally
                {
                    onErro?.Invoke(filename, ex);
                }
            }
        }

        private void ExecutaScriptFile(string path, string sispallasReplace)
        {
            StringBuilder texto = new StringBuilder();
            // true lets StreamReader pick the encoding from a byte order mark.
            using (StreamReader sr = new StreamReader(path, true))
            {
                string line;
                bool emComentario = false;
                while ((line = sr.ReadLine()) != null)
                {
                    if (emComentario)
                    {
                        if (line.Contains("*/"))
                            emComentario = false;
                        continue;
                    }
                    if (line.Length > 1)
                    {
                        string prefix = line.Substring(0, 2);
                        if (prefix == "/*" && line.IndexOf("*/", 2) < 0)
                            emComentario = true;
                        if (prefix == "--" || prefix == "/*")
                            continue;
                    }
                    texto.AppendLine(line);
                }
            }
            // Plain text replace, so any name that contains sispallas is renamed as well.
            if (sispallasReplace != sispallas)
                texto = texto.Replace(sispallas, sispallasReplace);

            StringBuilder msg = new StringBuilder();
            var comandos = texto.ToString().Split(new string[] { "DELIMITER " }, StringSplitOptions.None);
            for (int i = 0; i < comandos.Length; i++)
                executarScriptSplit(i, comandos[i], msg);
            if (msg.Length > 0)
                throw new Exception(msg.ToString());
        }

        private void executarScriptSplit(int index, string script, StringBuilder msg)
        {
            // Piece 0 and the pieces opened by DELIMITER ; hold ordinary statements, split at each
            // ; and run one by one with the ; put back.
            if (index == 0 || script.Substring(0, 1) == ";")
            {
                foreach (var cmd in script.Split(';'))
                {
                    string cmdTrim = cmd.Trim();
                    if (cmdTrim.Length > 0)
                        executarScriptCmd(cmdTrim + ";", msg);
                }
            }   
            else
            {
                // The first line of the piece is the delimiter itself; the \r comes from the line
                // break that AppendLine added.
                int indexEOL = script.IndexOf("\r");
                // A piece with a custom delimiter is run whole, with its DELIMITER line restored,
                // and MySqlScript handles the delimiter.
                if (script.Substring(0, indexEOL).Trim() != ";")
                    executarScriptCmd("DELIMITER " + script, msg);
            }
        }

        private void executarScriptCmd(string cmd, StringBuilder msg)
        {
            try
            {
                MySql.Data.MySqlClient.MySqlScript script = new MySql.Data.MySqlClient.MySqlScript(mySqlConnection, cmd);
                script.Execute();
            }
            catch (Exception ex)
            {
                // Errors are collected, not thrown, so the remaining statements still run.
                msg.Append(ex.Message);
                msg.Append("\r\n\r\n");
            }
        }

        public void Dispose()
        {
            try
            {
                // Close errors are swallowed so Dispose does not throw.
                mySqlConnection.Close();
                mySqlConnection = null;
            }
            catch { }
        }
    }
}
