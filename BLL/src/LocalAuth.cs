namespace BLL
{
    /// <summary>
    /// Credentials used to open the customer's digital card page on the local network.
    /// </summary>
    public class LocalAuth
    {
        /// <summary>
        /// Código único de comanda do cliente local. Esse código será o login e a senha da tabela user
        /// </summary>
        public string comanda { get; set; }

        /// <summary>
        /// Token que será utilizado para logar no apppedido, tal qual um newToken, que será descriptografado no apppedido
        /// </summary>
        public string tokenText { get; set; }

        /// <summary>
        /// Token que será utilizado, porém em número para evitar erros causados por encoding
        /// </summary>
        public string tokenNumber { get; set; }

        /// <summary>
        /// Endereço onde será aberto o browser com uma página de cartão digital
        /// </summary>
        public string url { get; set; }
    }
}
