/*
 * Static MySQL access layer: ObjBD holds the connection settings, and AbreConexao opens three
 * shared connections, one for queries, one for transactions and one for stored procedures. The
 * executar, TransactionExecute and executaStoredProcedure calls go through these connections.
 * Commands on them run under the monitor lock, and a failure on a closed connection goes to
 * verificaConexao, which may reopen all three and lets the caller retry. The class also prepares a
 * server (port file, connection test, user and database creation), loads SQL files through
 * mysqlRestore.bat, and writes, copies, prunes and checks mysqldump backups in the drive's
 * BackupWeltalor folder.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Diagnostics;
using BLL;
using MySql.Data.MySqlClient;

namespace AcessoBD
{
    public static class clsAcessoDados
    {
        private static BancoDados objBD;
        public static BancoDados ObjBD
        {
            get { return clsAcessoDados.objBD; }
            set { clsAcessoDados.objBD = value; }
        }
        /// <summary>
        /// Shared connections set by AbreConexao and cleared by FechaConexao or a reconnect; they
        /// are null before AbreConexao has run.
        /// </summary>
        public static MySqlConnection connQuery;
        public static MySqlConnection connTransaction;
        public static MySqlConnection connStoreProc;
        /// <summary>
        /// TestConnection sets this to true when the server has a database named sispallas; nothing
        /// in this class sets it back to false.
        /// </summary>
        public static bool database_sispallas_exist = false;
        /// <summary>
        /// Serializes use of the shared connections across threads, the keep-alive task included,
        /// since one connection runs one command at a time.
        /// </summary>
        private static object monitor = new object();
        /// <summary>
        /// Reconnect attempts since the last successful command; verificaConexao stops after two.
        /// </summary>
        private static int reconnect = 0;
        private static Task taskKeepAlive;

        public static void SetPort(string pathData)
        {
            // pathData\port.txt is written by DB_OK when the server answered only on 3306; its
            // trimmed content becomes the port for later connection strings.
            string file = pathData + "\\port.txt";
            if (File.Exists(file))
            {
                string port = File.ReadAllText(file).Trim();
                if (!string.IsNullOrEmpty(port))
                    BancoDados.PORT = port;
            }
        }

        public static bool DB_OK(string ip, string pathData)
        {
            try
            {
                // null asks getConnection for its default port.
                TestConnection(ip, null);
                return true;
            }
            catch
            {
                try
                {
                    // Fallback to MySQL's standard port, saved to port.txt so that SetPort uses it
                    // on the next start.
                    TestConnection(ip, "3306");
                    BancoDados.PORT = "3306";
                    File.WriteAllText(pathData + "\\port.txt", BancoDados.PORT);
                    return true;
                }
                catch 
                {
                    return false;
                }
            }
        }

        public static void TestConnection(string ip, string port)
        {
            // Connects to the mysql system schema, so the test does not depend on the application
            // database existing.
            var banco = new BancoDados(ip, "root", "<ROOT_PASSWORD>", "mysql");
            var conn = new MySqlConnection(banco.getConnection(port));
            conn.Open();
            var all = executar("show databases", conn);
            foreach (DataRow row in all.Rows)
            {
                if (row[0].ToString() == "sispallas")
                    database_sispallas_exist = true;
            }
            conn.Close();
        }

        public static void CreateDbIfNotExist(string cnpj, string pathSource)
        {
            MySqlConnection conn = null;
            try
            {
                var banco = new BancoDados("localhost", "root", "<ROOT_PASSWORD>", "mysql");
                conn = new MySqlConnection(banco.getConnection(null));
                conn.Open();
                // Each store gets its own schema, named sispallas followed by cnpj.
                var banco_cnpj = "sispallas" + cnpj;
                // The store's other PCs connect to this server as root (USUARIO_BD/SENHA_BD of
                // Weltalor.ini, the same password by default); they grant nothing, so the account
                // gets no grant option. Creating the user fails when it already exists, and that
                // error is ignored. The GRANT that follows still runs every time.
                try
                {
                    executar("CREATE USER 'root'@'%' IDENTIFIED BY '<ROOT_PASSWORD>'", conn);
                }
                catch { }
                executar("GRANT ALL PRIVILEGES ON *.* TO 'root'@'%'", conn);
                var all = executar("show databases", conn);
                foreach (DataRow row in all.Rows)
                {
                    // An existing database is left untouched, so the scripts run only when it is
                    // first created.
                    if (row[0].ToString() == banco_cnpj)
                        return;
                }
                if (string.IsNullOrEmpty(pathSource))
                {
                    // With no path, script.sql and then ncm.sql are loaded, each with sispallas
                    // rewritten to the new name.
                    SourceFile("script.sql", banco_cnpj, banco);
                    SourceFile("ncm.sql", banco_cnpj, banco);
                }
                else
                {
                    SourceFile(pathSource, banco_cnpj, banco);
                }
            }
            catch (Exception ex)
            {
                log(ex, conn);
                // The cause is kept as the inner exception; the connection is closed in finally
                // either way.
                throw new Exception("Erro ao criar base de dados.", ex);
            }
            finally
            {
                try
                {
                    conn?.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Each connection is closed in its own try, so a failure on one still lets the others
        /// close; the fields are nulled so AbreConexao can replace them.
        /// </summary>
        public static void FechaConexao()
        {
            try
            {
                if (connQuery != null)
                {
                    connQuery.Close();
                    connQuery.Dispose();
                    connQuery = null;
                }
            }
            catch { }

            try
            {
                if (connTransaction != null)
                {
                    connTransaction.Close();
                    connTransaction.Dispose();
                    connTransaction = null;
                }
            }
            catch { }
            try
            {
                if (connStoreProc != null)
                {

                    connStoreProc.Close();
                    connStoreProc.Dispose();
                    connStoreProc = null;
                }
            }
            catch { }
        }

        public static void AbreConexao()
        {
            var conn = new MySqlConnection(objBD.getConnection(null));
            conn.Open();
            connQuery = conn;
            // Raises the GROUP_CONCAT length limit to 65535 for the query session only; the other
            // two connections keep the server default.
            executar("SET SESSION group_concat_max_len=65535");
            var connTran = new MySqlConnection(objBD.getConnection(null));
            connTran.Open();
            connTransaction = connTran;
            var connSp = new MySqlConnection(objBD.getConnection(null));
            connSp.Open();
            connStoreProc = connSp;
            // Started once per process; while taskKeepAlive is non-null no second loop starts. The
            // loop reads the static fields on each pass, so it pings whichever connections are
            // current.
            if (taskKeepAlive == null)
                taskKeepAlive = Task.Run(LoopKeepAlive);
        }

        /// <summary>
        /// Every three minutes runs a one-row select on each shared connection so the server does
        /// not drop them while idle. It uses the private executar with no reconnect, so the first
        /// failure is logged to mysql-&lt;app name&gt;.txt and ends the loop.
        /// </summary>
        private static void LoopKeepAlive()
        {
            try
            {
                while (true)
                {
                    AcessoBD.clsAcessoDados.executar("select cod_prod from produto limit 1", AcessoBD.clsAcessoDados.connQuery);
                    AcessoBD.clsAcessoDados.executar("select cod_prod from produto limit 1", AcessoBD.clsAcessoDados.connTransaction);
                    AcessoBD.clsAcessoDados.executar("select cod_prod from produto limit 1", AcessoBD.clsAcessoDados.connStoreProc);
                    Thread.Sleep(3 * 60 * 1000);
                }
            }
            catch (Exception ex)
            {
                Log.Append("LOG", "mysql-" + AppDomain.CurrentDomain.FriendlyName + ".txt", ex);
            }
        }

        /// <summary>
        /// Executa uma lista de comandos com transaction (Rollback em caso de excessão). Retorna exception caso um comando falhe.
        /// </summary>
        /// <param name="comandos">Lista dos comandos mysql</param>
        public static void TransactionExecute(params string[] comandos)
        {
            TransactionExecute(comandos.ToList());
        }

        /// <summary>
        /// Executa uma lista de comandos com transaction (Rollback em caso de excessão). Retorna exception caso um comando falhe.
        /// </summary>
        /// <param name="comandos">Lista dos comandos mysql</param>
        public static void TransactionExecute(List<string> comandos)
        {
            int index = 0;
            // Runs on connTransaction without the monitor lock; null or empty entries are skipped.
            using (var trans = connTransaction.BeginTransaction())
            {
                try
                {
                    foreach (var item in comandos)
                    {
                        index++;
                        if (string.IsNullOrEmpty(item))
                            continue;

                        MySqlCommand myCommand = connTransaction.CreateCommand();
                        myCommand.Connection = connTransaction;
                        myCommand.Transaction = trans;
                        myCommand.CommandText = item;
                        myCommand.ExecuteNonQuery();
                    }
                    // Commits only after every command has succeeded; any failure goes to the
                    // catch, which rolls all of them back and rethrows.
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    try
                    {
                        trans.Rollback();
                    }
                    catch (System.Data.SqlClient.SqlException exc)
                    {
                        if (trans.Connection != null)
                            throw new Exception(exc.Message, ex);
                    }
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Retorna o ultima chave primaria gerada na transação atual.
        /// </summary>
        public static int TransactionExecuteLastId()
        {
            // last_insert_id is per session, so this must run on connTransaction, the connection
            // the insert used.
            return Convert.ToInt32(executar("select last_insert_id()", connTransaction).Rows[0][0]);
        }

        public static int LastId()
        {
            // Same for inserts made with executar on connQuery.
            return Convert.ToInt32(executar("select last_insert_id()").Rows[0][0]);
        }

        #region "Automatico"

        public static DataTable executarCon(string comando, MySqlConnection conn = null)
        {
            // No reconnect here: errors reach the caller.
            return executar(comando, conn ?? connQuery);
        }

        /// <summary>
        /// ATENÇÃO NÃO USAR PARA SELECTS OU PARA ALTER TABLE
        /// NÃO USAR STORED PROCEDURE PARA RETORNOS COM DATATABLE, USE O EXECUTAR() PADRÃO
        /// </summary>
        /// <param name="comando">Comando Mysql ex="update produtos where prod_cod = 4 and prod_qtd = 3"</param>
        /// <returns>Retorna uma DataTable com o retorno do Banco</returns>
        private static DataTable executar(string comando, MySqlConnection conn)
        {
            DataTable table = new DataTable();
            using (MySqlDataAdapter adpt = new MySqlDataAdapter(comando, conn))
            {
                // Timeout is in seconds; 32767 lets long commands finish.
                adpt.SelectCommand.CommandTimeout = 32767;
                lock (monitor)
                {
                    adpt.Fill(table);
                    // A success resets the reconnect counter, so later failures get two fresh
                    // attempts.
                    reconnect = 0;
                    return table;
                }
            }
        }

        /// <summary>
        /// Opens its own connection per call, so it needs no lock and does not wait for the shared
        /// ones; the connection is closed in finally even when Fill throws.
        /// </summary>
        public static DataTable executarNoLock(string comando)
        {
            DataTable dt = new DataTable();
            MySqlConnection conn = new MySqlConnection(objBD.getConnection(null));
            try
            {
                conn.Open();
                MySqlDataAdapter msda = new MySqlDataAdapter(comando, conn);
                msda.SelectCommand.CommandTimeout = 32767;
                msda.Fill(dt);
                return dt;
            }
            finally
            {
                try
                {
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                }
                catch { }
            }
        }

        /// <summary>
        /// If the connection is still open, the error came from the command and is rethrown. If it
        /// is not open and fewer than two attempts were made, the counter goes up, and when a test
        /// connection opens all three shared connections are reopened and the counter reset.
        /// Returning lets the caller run the command again; with the server down the counter goes 0
        /// to 1, 1 to 2, and the third failure throws.
        /// </summary>
        private static void verificaConexao(Exception ex, MySqlConnection mySqlConnection)
        {
            log(ex, mySqlConnection);
            if (!mySqlConnection.State.Equals(ConnectionState.Open) && reconnect < 2)
            {
                reconnect++;
                if (TestConnectonString())
                {
                    connQuery = null;
                    connTransaction = null;
                    connStoreProc = null;
                    AbreConexao();
                    reconnect = 0;
                }
            }
            else
            {
                throw ex;
            }
        }

        static bool TestConnectonString()
        {
            try
            {
                // Clears pooled connections so dead ones are not reused, then waits two seconds
                // before the test open.
                MySqlConnection.ClearAllPools();
                Thread.Sleep(2000);
                var conn = new MySqlConnection(objBD.getConnection(null));
                conn.Open();
                conn.Close();
                return true;
            }
            catch (Exception ex)
            {
                Log.Append("LOG", "mysql.txt", ex);
                return false;
            }
        }

        private static void log(Exception ex, MySqlConnection con)
        {
            // Records the retry count and the connection state with the exception.
            var msg = string.Format("reconnect: {0}\r\nconnection: {1}",
                reconnect, con == null ? "connection null" : con.State.ToString());
            Log.Append("LOG", "mysql.txt", ex, msg);
        }

        /// <summary>
        /// ATENÇÃO NÃO USAR PARA SELECTS OU PARA ALTER TABLE
        /// NÃO USAR STORED PROCEDURE PARA RETORNOS COM DATATABLE, USE O EXECUTAR() PADRÃO
        /// </summary>
        /// <param name="comando">Comando Mysql ex="update produtos where prod_cod = 4 and prod_qtd = 3"</param>
        /// <returns>Retorna uma DataTable com o retorno do Banco</returns>
        public static DataTable executar(string comando)
        {
            try
            {
                return executar(comando, connQuery);
            }
            catch (Exception ex)
            {
                // Retries through this same method, so the retry is bounded by verificaConexao
                // too.
                verificaConexao(ex, connQuery);
                return executar(comando);
            }
        }

        /// <summary>
        /// Query with MySQL parameters (cmd.Parameters.AddWithValue("?Nome", valor)), run on connQuery
        /// under the same lock and reconnect rules as executar(comando).
        /// </summary>
        public static DataTable executar(MySqlCommand cmd)
        {
            try
            {
                return executar(cmd, connQuery);
            }
            catch (Exception ex)
            {
                verificaConexao(ex, connQuery);
                return executar(cmd);
            }
        }

        private static DataTable executar(MySqlCommand cmd, MySqlConnection conn)
        {
            DataTable table = new DataTable();
            // Takes over the command's connection, so a retry with the same command uses the
            // reopened connQuery.
            cmd.Connection = conn;
            cmd.CommandTimeout = 32767;
            using (MySqlDataAdapter adpt = new MySqlDataAdapter(cmd))
            {
                lock (monitor)
                {
                    adpt.Fill(table);
                    reconnect = 0;
                    return table;
                }
            }
        }

        public static void executaStoredProcedure(MySqlCommand cmd, MySqlConnection conn = null)
        {
            // The lock is held across the retry; lock is reentrant on the same thread, so the
            // recursive call does not block.
            lock (monitor)
            {
                try
                {
                    // With no explicit connection, connStoreProc is used and a failure may
                    // reconnect and retry; with one, errors are rethrown unchanged.
                    cmd.Connection = conn ?? connStoreProc;
                    cmd.ExecuteNonQuery();
                    reconnect = 0;
                }
                catch (Exception ex)
                {
                    if (conn == null)
                    {
                        verificaConexao(ex, connStoreProc);
                        executaStoredProcedure(cmd);
                    }
                    else
                    {
                        throw ex;
                    }
                }
            }
        }

        #endregion

        #region "Source file"

        public static void SourceFile(string path)
        {
            // Targets connQuery's database, so AbreConexao must have run.
            SourceFile(path, null, objBD);
        }

        public static void SourceFile(string path, string sispallasReplace, BancoDados bd)
        {
            if (string.IsNullOrEmpty(sispallasReplace))
                sispallasReplace = connQuery.Database;

            const string match = "sispallas";
            string path_create;
            // When the target differs, a rewritten copy goes to source.sql in the working
            // directory, overwritten each call, with every sispallas replaced; for target
            // sispallas123, use sispallas; becomes use sispallas123;.
            bool replace = (sispallasReplace != match);
            if (replace)
            {
                path_create = Directory.GetCurrentDirectory() + "\\source.sql";
                using (StreamWriter sw = new StreamWriter(path_create, false))
                using (StreamReader sr = new StreamReader(path, true))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (replace)
                            line = line.Replace(match, sispallasReplace);
                        sw.WriteLine(line);
                    }
                }
            }
            else
            {
                path_create = path;
            }
            // getBatchArgs supplies the arguments, joined with spaces, for mysqlRestore.bat in the
            // working directory.
            var args = bd.getBatchArgs(path_create)
                .Aggregate((i, j) => i + " " + j);
            ProcessStartInfo startInfo = new ProcessStartInfo("mysqlRestore.bat", args);
            startInfo.WorkingDirectory = System.IO.Directory.GetCurrentDirectory();
            startInfo.WindowStyle = ProcessWindowStyle.Minimized;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.UseShellExecute = false;
            Process p = new Process();
            p.StartInfo = startInfo;
            // The batch's output lines are appended to db source.txt as they arrive.
            p.OutputDataReceived += new DataReceivedEventHandler(DbProcess_OutputDataReceived);
            p.Start();
            p.BeginOutputReadLine();
            // Blocks until the batch ends, checking every two seconds.
            while (!p.HasExited)
                p.WaitForExit(2000);
        }

        static void DbProcess_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e != null && !string.IsNullOrEmpty(e.Data))
                Log.Append("Log", "db source.txt", e.Data);
        }

        #endregion

        #region "Backup"

        /// <summary>
        /// Always checks the local BackupWeltalor folder in addition to the CR-separated list.
        /// Errors from each folder are collected and thrown together at the end.
        /// </summary>
        public static void VerificaBackupCopias(string pathCopias)
        {
            string erros = string.Empty;
            // The local BackupWeltalor folder on the working directory's drive comes first, then
            // each CR-separated entry; blank entries are skipped.
            pathCopias = Directory.GetDirectoryRoot(Directory.GetCurrentDirectory()) + "BackupWeltalor" + '\r' + pathCopias;
            foreach (var dir in pathCopias.Split('\r'))
            {
                try
                {
                    string path = dir.Trim().TrimEnd('\\');
                    if (path.Length > 0)
                    {
                        // A missing folder is created and then reported as having no backup.
                        if (!Directory.Exists(path))
                            Directory.CreateDirectory(path);
                        DirectoryInfo di = new DirectoryInfo(path);
                        // Newest by creation time among the files whose name contains both bkp and
                        // .sql.
                        FileInfo[] files = di.GetFiles()
                            .Where(f => f.Name.Contains("bkp"))
                            .Where(f => f.Name.Contains(".sql"))
                            .OrderByDescending(f => f.CreationTime)
                            .ToArray();
                        if (files.Length == 0)
                            throw new Exception("Não existe backup no diretório: " + path);

                        FileInfo ultimo_backup_realizado = files[0];
                        // Files under 900 bytes count as failed dumps.
                        if (ultimo_backup_realizado.Length < 900d)
                            throw new Exception("Tamanho do backup está incorreto(" +
                                ultimo_backup_realizado.Length.ToString() + ")");

                        // Whole days since the last write, truncated: 1.9 days gives 1 and passes,
                        // 2 days fails.
                        int dias = (int)DateTime.Now.Subtract(ultimo_backup_realizado.LastWriteTime).TotalDays;
                        if (dias > 1)
                            throw new Exception("Backup existente está atrasado em " + dias.ToString() + (dias > 1 ? " dias!" : " dia!"));
                    }
                }
                catch (Exception ex)
                {
                    // One message per folder, so every folder is checked before the throw.
                    erros += ex.Message + "\r\n";
                }
            }
            if (erros != string.Empty)
                throw new Exception(erros);
        }

        /// <summary>
        /// Runs mysqldump twice, first the structure to schema.sql and then a timestamped bkp file,
        /// both in the local BackupWeltalor folder, waiting for each process to end. It then prunes
        /// the local folder and copies the file to every CR-separated target.
        /// </summary>
        public static void Backup(string pathCopias)
        {
            try
            {
                Process process = new Process()
                {
                    StartInfo = {
                        CreateNoWindow = true,
                        WindowStyle = ProcessWindowStyle.Minimized,
                        FileName = "mysqldump",
                        Arguments = objBD.getBackupEstrutura(getBackupName("schema.sql")) }
                };
                process.Start();
                process.WaitForExit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao relizar o backup da estrutura!", ex);
            }

            // A timestamp down to the second keeps names unique and in sortable order.
            var filename = "bkp-" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".sql";
            var path_source = getBackupName(filename);
            try
            {
                Process process = new Process()
                {
                    StartInfo = {
                        CreateNoWindow = true,
                        WindowStyle = ProcessWindowStyle.Minimized,
                        FileName = "mysqldump",
                        Arguments = objBD.getBackup(path_source) }
                };
                process.Start();
                process.WaitForExit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao relizar o backup!", ex);
            }

            try
            {
                DeletaBackup(path_source);
                // Entries are trimmed and lose trailing backslashes before Distinct, so C:\X and
                // C:\X\ count once.
                string[] backupDir = pathCopias.Split(new[] { '\r' }).ToList()
                    .Select(s => s.Trim().TrimEnd('\\')).Distinct().ToArray();
                string erro = string.Empty;
                foreach (var bDir in backupDir)
                {
                    string path_target = bDir.Trim();
                    try
                    {
                        if (path_target.Length > 0)
                        {
                            // An entry ending in .sql is the target file itself; any other entry
                            // is a folder, created if needed, that gets the same file name.
                            if (path_target.Length <= 4 || path_target.Substring(path_target.Length - 4) != ".sql")
                            {
                                if (!Directory.Exists(path_target))
                                    Directory.CreateDirectory(path_target);
                                path_target += "\\" + filename;
                            }
                            // Skips copying onto the source, as when the list names the local
                            // BackupWeltalor folder.
                            if (!path_source.Equals(path_target, StringComparison.OrdinalIgnoreCase))
                            {
                                File.Copy(path_source, path_target, true);
                                // Each target folder is pruned by the same rules as the local one.
                                DeletaBackup(path_target);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        erro += $"{path_target} - {ex.Message}\r\n";
                    }
                }
                if (erro != string.Empty)
                    throw new Exception("Falha ao copiar o backup para os diretórios:\r\n" + erro);
            }
            catch (Exception ex)
            {
                // Only the message text is carried over.
                throw new Exception("Erro ao copiar o backup!\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Prunes .sql files other than schema.sql in filePath's folder, always keeping up to
        /// seven. With more than 14 files, or under 20% free space, files created over 14 days ago
        /// are deleted. With 10 files and 15% free the old ones go; with 10 files and 50% free none
        /// do.
        /// </summary>
        public static void DeletaBackup(string filePath)
        {
            // Starts at 100% free, so when the drive is not found or not ready the space rule
            // never applies.
            double freeSpace = 1;
            string diskName = Path.GetPathRoot(filePath);
            var Drivers = DriveInfo.GetDrives();
            foreach (var driveInfo in Drivers)
                if (driveInfo.IsReady && driveInfo.Name == diskName)
                    freeSpace = (double)driveInfo.TotalFreeSpace / (double)driveInfo.TotalSize;
            System.Text.RegularExpressions.Regex myRegex = new System.Text.RegularExpressions.Regex(".sql$");
            var localDir = new DirectoryInfo(Path.GetDirectoryName(filePath));
            var files = localDir.GetFiles()
                .Where(f => f.Name != "schema.sql")
                .Where((FileInfo f) => myRegex.IsMatch(f.Name));

            if (files.Count() <= 7)
                return;

            var retention14 = DateTime.Now.AddDays(-14);
            bool excluirByEspaco = (freeSpace < 0.2);         
            if (excluirByEspaco || files.Count() > 14)
            {
                files.Where(f => f.CreationTime < retention14).ToList()
                    .ForEach(file => File.Delete(file.FullName));
            }
        }

        /// <summary>
        /// Returns BackupWeltalor under the root of the working directory's drive, such as
        /// C:\BackupWeltalor\schema.sql, creating the folder if needed; backslashes at either end
        /// of filename are dropped.
        /// </summary>
        private static string getBackupName(string filename = "backup.sql")
        {
            var drive = Directory.GetDirectoryRoot(Directory.GetCurrentDirectory());
            string path = drive + "BackupWeltalor";
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            return Path.Combine(path, filename.Trim(new[] { '\\' }));
        }

        #endregion
    }
}
