/*
 * Runs the back office backup controller with a copy folder and takes the newest bkp-*.sql dump
 * from the BackupWeltalor folder at the root of the current directory's drive. It then checks the
 * dump's size, its copy and its content, restores it into a separate database and compares row
 * counts there, dropping that database at the end.
 */
using System;
using System.IO;
using System.Linq;
using AcessoBD;
using Xunit;

namespace Tests.Telas
{
    [Collection("Banco")]
    public class BackupTests
    {
        [Fact]
        public void Backup_gravado_copiado_e_restaurado_em_outro_banco()
        {
            // Utilitários → Realizar BackUp: the dump in the drive's BackupWeltalor folder and its
            // copy in the folder chosen
            string copia = Path.Combine(Path.GetTempPath(), "copia-backup-teste");
            new global::CTRL.ControlerBackup(copia).set_iCommand_Execute();
            // The newest file by LastWriteTime is taken because the folder may hold dumps from
            // earlier runs; First throws if there is none.
            var dump = new DirectoryInfo(Path.Combine(Path.GetPathRoot(Directory.GetCurrentDirectory()), "BackupWeltalor"))
                .GetFiles("bkp-*.sql").OrderByDescending(f => f.LastWriteTime).First();
            Assert.True(dump.Length > 900, dump.FullName + " " + dump.Length);
            Assert.True(File.Exists(Path.Combine(copia, dump.Name)));
            Assert.Contains("INSERT INTO `estado`", File.ReadAllText(dump.FullName));

            // the restore, under another name, as the database is created from a script
            clsAcessoDados.SourceFile(dump.FullName, "sispallasrestaurado", new BancoDados("localhost", "root", Banco.SENHA, "sispallasrestaurado"));
            try
            {
                // The restored estado table must hold 27 rows, and the restored produto count must
                // equal the live database's.
                Assert.Equal(27L, Convert.ToInt64(Banco.Valor("select count(*) from sispallasrestaurado.estado")));
                Assert.Equal(Banco.Valor("select count(*) from produto"), Banco.Valor("select count(*) from sispallasrestaurado.produto"));
            }
            finally
            {
                // This runs in finally, so a failed assertion still leaves no restored database
                // behind for the next run.
                clsAcessoDados.executar("drop database if exists sispallasrestaurado");
            }
        }
    }
}
