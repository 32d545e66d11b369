namespace CustomControls
{
    /// <summary>
    /// The address of a postal code (CEP), as the cloud's look-up returns it
    /// (API.APIWeltalor.getCEP).
    /// </summary>
    public class clsEndereco
    {
        public string Logradouro { get; set; }
        public string Bairro { get; set; }
        public string Localidade { get; set; }
        public string UF { get; set; }
        /// <summary>
        /// The municipality's IBGE code.
        /// </summary>
        public string IBGE { get; set; }
    }
}
