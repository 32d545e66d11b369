namespace CustomControls
{
    /// <summary>
    /// Controller watched by an iObservador (see CTRL.ControlerPDV).
    /// </summary>
    public interface iObservavel
    {
        void adicionaObservador(iObservador o);

        void removeObservador(iObservador o);

        /// <summary>
        /// Tells the observer to redraw.
        /// </summary>
        void notificar();
    }
}
