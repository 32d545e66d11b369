using BLL;

namespace API
{
    /// <summary>
    /// The cloud session of this PC: the access token, the store of the account and this PC's
    /// registered device. Filled by nuvemAPI.VerificaDadosCache and kept in
    /// CustomControls.Configuracao.nuvemDados.
    /// </summary>
    public class nuvemDados
    {
        public Token Token { get; set; }
        public Loja Loja { get; set; }
        public Equipamento Equipamento { get; set; }
    }
}
