namespace CustomControls
{
    /// <summary>
    /// Screen side of a controller (CTRL.ControlerPDV and the TEF controllers): the controller
    /// calls back to redraw, ask, warn or get an authorizing employee.
    /// </summary>
    public interface iObservador
    {
        /// <summary>
        /// Redraws the screen for the controller's current phase.
        /// </summary>
        void atualizar();

        /// <summary>
        /// Yes/no question; true when the user confirms.
        /// </summary>
        bool confirma(string titulo, string mensagem);

        void mensagem(string titulo, string mensagem, bool erro);

        /// <summary>
        /// Free text typed by the user (description, reason...).
        /// </summary>
        string texto(string titulo, bool permiteVazio = true);

        /// <summary>
        /// Employee who authorizes an operation (typed credentials), or null when none did.
        /// </summary>
        BLL.cliente privilegio();
    }
}
