namespace Perifericos
{
    /// <summary>
    /// Alignment of a text line within the printer's columns (Impressora.CompletaTexto,
    /// Comprovante.CompletaTexto).
    /// </summary>
    public enum Alinhamento
    {
        Esquerda,
        Centralizado,
        Direita
    }
}
