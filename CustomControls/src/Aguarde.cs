using System;

namespace CustomControls
{
    /// <summary>
    /// Base of long background jobs (CTRL.SiteMercado, Telas.Squirrel, ZalviDor.SincProdutos):
    /// the job reports its progress with notify and whoever shows it listens to OnUpdateStatus
    /// (MessageBoxHelper.Aguarde shows the texts in a wait dialog).
    /// </summary>
    public abstract class Aguarde
    {
        /// <summary>
        /// Raised on the job's own thread with each progress text.
        /// </summary>
        public event Action<string> OnUpdateStatus;

        protected void notify(string msg)
        {
            OnUpdateStatus?.Invoke(msg);
        }
    }
}
