/*
 * Runs an action on a thread-pool task while a modal wait window shows the status texts its job
 * reports. OnShown starts the task. Its continuation stores any exception in Erro and posts the
 * close back to the UI thread. There, terminou is set first, so OnFormClosing lets only that close
 * through. Erro can be read once the window has closed.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CustomControls.Classes
{
    /// <summary>
    /// Wait window of MessageBoxHelper.Aguarde: starts the work once shown, follows the job's
    /// OnUpdateStatus texts and closes itself when the work ends. The user cannot close it.
    /// </summary>
    internal class frmAguarde : Form
    {
        private readonly Aguarde job;
        private readonly Action acao;
        private readonly Label lblStatus;
        /// <summary>
        /// Set only on the UI thread, just before the window closes itself.
        /// </summary>
        private bool terminou;

        /// <summary>
        /// What acao threw, null when it ran to the end.
        /// </summary>
        public Exception Erro { get; private set; }

        public frmAguarde(Aguarde job, Action acao)
        {
            this.job = job;
            this.acao = acao;

            Text = "Aguarde...";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(380, 110);

            lblStatus = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(FontFamily.GenericSansSerif, 10F),
                Text = "Aguarde..."
            };
            Controls.Add(lblStatus);

            if (job != null)
                job.OnUpdateStatus += job_OnUpdateStatus;
        }

        private void job_OnUpdateStatus(string status)
        {
            // Texts reported before the handle exists are dropped.
            if (IsHandleCreated)
                BeginInvoke(new Action(() => lblStatus.Text = status));
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Started from OnShown rather than the constructor, so the work cannot end before the
            // window is up to receive its close.
            Task.Run(acao).ContinueWith(t =>
            {
                if (t.Exception != null)
                    Erro = t.Exception.InnerExceptions.Count == 1 ? t.Exception.InnerException : t.Exception;
                BeginInvoke(new Action(() =>
                {
                    terminou = true;
                    Close();
                }));
            });
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Every close except the one posted by the continuation is refused.
            if (!terminou)
                e.Cancel = true;
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes so the job no longer calls into a disposed window.
            if (disposing && job != null)
                job.OnUpdateStatus -= job_OnUpdateStatus;
            base.Dispose(disposing);
        }
    }
}
