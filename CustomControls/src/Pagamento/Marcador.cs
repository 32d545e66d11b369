namespace CustomControls.Pagamento
{
    /// <summary>
    /// Holds the namespace CustomControls.Pagamento, which Perifericos' Comprovante imports
    /// (a namespace exists only while it has a type); nothing in it is used.
    /// </summary>
    internal static class Marcador
    {
    }
}
