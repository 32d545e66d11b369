/*
 * Runs a database backup as a command. The iCommand members report a wait flag of true and a
 * progress text, and on Execute they pass the stored destination string to
 * AcessoBD.clsAcessoDados.Backup.
 */
using CustomControls;
namespace CTRL
{
    public class ControlerBackup : iCommand
    {
        private string copyTo;

        public ControlerBackup(string copyTo)
        {
            // The stored value joins Configuracao.backupCopias and the given path with a carriage
            // return between them. That whole string is what Backup receives and what the result
            // and FilePath report.
            this.copyTo = Configuracao.backupCopias + "\r" + copyTo;
        }

        public void realizaBakup()
        {
            AcessoBD.clsAcessoDados.Backup(copyTo);
        }

        #region iCommand Members

        public bool get_iCommand_Wait()
        {
            return true;
        }

        public string get_iCommand_Mensagem()
        {
            return "Realizando Backup . . .";
        }

        public string get_iCommand_Resultado()
        {
            string retorno = "Backup realizado com sucesso!";
            if (!string.IsNullOrEmpty(copyTo))
            {
                retorno += "\r\nSalvo em: " + copyTo;
            }
            return retorno;
        }

        public string get_iCommand_FilePath()
        {
            return copyTo;
        }

        public void set_iCommand_Execute()
        {
            realizaBakup();
        }

        #endregion
    }
}
