namespace BLL
{
    /// <summary>
    /// The state of a PIX or POS payment, as the payment host reports it.
    /// </summary>
    public interface pagamentoStatus
    {
        string Status();
        bool isPaid();
        bool isRejected();
    }
}
