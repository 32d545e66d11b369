using CustomControls.Classes;
using System;
using System.Text;
using System.Windows.Forms;

namespace CustomControls
{
    public static class MessageBoxHelper
    {
        /// <summary>
        /// Error box with the message of the exception and of each inner exception, one per line.
        /// </summary>
        public static void Show(Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                if (sb.Length > 0)
                    sb.Append("\r\n");
                sb.Append(e.Message);
            }
            MessageBox.Show(sb.ToString(), "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowAviso(string msg)
        {
            MessageBox.Show(msg, "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ShowYesNo(string msg)
        {
            return MessageBox.Show(msg, "Aviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Runs acao on a worker thread behind a modal wait window that shows the job's notify
        /// texts, and returns when it ends. fim then gets null on success or the exception acao
        /// threw, on the calling thread after the window has closed.
        /// </summary>
        public static void Aguarde(Aguarde obj, Action acao, Action<Exception> fim)
        {
            Exception erro;
            using (frmAguarde frm = new frmAguarde(obj, acao))
            {
                frm.ShowDialog();
                erro = frm.Erro;
            }
            fim?.Invoke(erro);
        }
    }
}
