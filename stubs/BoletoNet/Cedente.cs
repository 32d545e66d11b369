// Stand-in for the Boleto.Net library (not served): a plain data holder with the members that
// CTRL.Boleto fills. Rendering, remittance files and e-mail are not part of it.
namespace BoletoNet
{
    /// <summary>
    /// Issuer (or guarantor) of the slips and its bank account.
    /// </summary>
    public class Cedente
    {
        public string CPFCNPJ { get; set; }
        public string Nome { get; set; }
        public string Codigo { get; set; }
        public long Convenio { get; set; }
        public string CodigoTransmissao { get; set; }
        public bool MostrarCNPJnoBoleto { get; set; }
        public Endereco Endereco { get; set; }
        public ContaBancaria ContaBancaria { get; set; }

        public Cedente(string cpfcnpj, string nome, string agencia, string digAgencia, string conta, string digConta, string operacao)
        {
            CPFCNPJ = cpfcnpj;
            Nome = nome;
            ContaBancaria = new ContaBancaria(agencia, digAgencia, conta, digConta, operacao);
        }
    }

    public class ContaBancaria
    {
        public string Agencia { get; set; }
        public string DigitoAgencia { get; set; }
        public string Conta { get; set; }
        public string DigitoConta { get; set; }
        public string OperacaoConta { get; set; }

        public ContaBancaria(string agencia, string digAgencia, string conta, string digConta, string operacao)
        {
            Agencia = agencia;
            DigitoAgencia = digAgencia;
            Conta = conta;
            DigitoConta = digConta;
            OperacaoConta = operacao;
        }
    }

    public class Endereco
    {
        public string End { get; set; }
        public string Logradouro { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
        public string Email { get; set; }
    }
}
