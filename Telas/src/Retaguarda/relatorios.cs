namespace Retaguarda
{
    /// <summary>
    /// Report ids passed to Telas.frmRelatorio.getCommand: the case numbers of frmRelatorio (the
    /// same ones the Fiscal menu of frmRetaguarda opens).
    /// </summary>
    public static class relatorios
    {
        public const int l_icms = 29;
        public const int l_cfop = 30;
        public const int l_moedas = 31;
    }
}
