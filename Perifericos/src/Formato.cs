namespace Perifericos
{
    /// <summary>
    /// What one receipt line is: text in one of three sizes, or a printer command (barcode,
    /// QR code, logo, paper cut, drawer). ImpressoraImage indexes its fonts by the first three
    /// values, so NORMAL, EXPANDIDO and CONDENSADO stay 0, 1 and 2; appPrintText parses the names.
    /// </summary>
    public enum Formato
    {
        NORMAL = 0,
        EXPANDIDO = 1,
        CONDENSADO = 2,
        CODE128,
        QRCODE,
        LOGO,
        CORTA_PAPEL,
        ABRE_GAVETA
    }
}
