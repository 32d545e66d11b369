// Stand-in for the Boleto.Net library (not served): a plain data holder with the members that
// CTRL.Boleto fills. Rendering, remittance files and e-mail are not part of it.
namespace BoletoNet
{
    /// <summary>
    /// Instruction printed on the slip and sent in the remittance: the bank's code with a value
    /// (fine, interest) or a number of days (protest, write-off).
    /// </summary>
    public interface IInstrucao
    {
        int Codigo { get; set; }
        double Valor { get; set; }
        int QuantidadeDias { get; set; }
        AbstractInstrucao.EnumTipoValor TipoValor { get; set; }
    }

    public abstract class AbstractInstrucao : IInstrucao
    {
        /// <summary>
        /// Whether Valor is a percentage or an amount of money.
        /// </summary>
        public enum EnumTipoValor
        {
            Percentual,
            valor
        }

        public int Codigo { get; set; }
        public double Valor { get; set; }
        public int QuantidadeDias { get; set; }
        public EnumTipoValor TipoValor { get; set; }

        protected AbstractInstrucao(int codigo)
        {
            Codigo = codigo;
        }

        protected AbstractInstrucao(int codigo, int quantidadeDias) : this(codigo)
        {
            QuantidadeDias = quantidadeDias;
        }

        protected AbstractInstrucao(int codigo, double valor, EnumTipoValor tipoValor = EnumTipoValor.Percentual) : this(codigo)
        {
            Valor = valor;
            TipoValor = tipoValor;
        }
    }

    public class Instrucao_Bradesco : AbstractInstrucao
    {
        public Instrucao_Bradesco(int codigo, int quantidadeDias) : base(codigo, quantidadeDias) { }
        public Instrucao_Bradesco(int codigo, double valor) : base(codigo, valor) { }
    }

    public class Instrucao_Caixa : AbstractInstrucao
    {
        public Instrucao_Caixa(int codigo, int quantidadeDias) : base(codigo, quantidadeDias) { }
        public Instrucao_Caixa(int codigo, decimal valor) : base(codigo, (double)valor) { }
    }

    public class Instrucao_Itau : AbstractInstrucao
    {
        public Instrucao_Itau(int codigo) : base(codigo) { }
        public Instrucao_Itau(int codigo, int quantidadeDias) : base(codigo, quantidadeDias) { }
        public Instrucao_Itau(int codigo, double valor) : base(codigo, valor) { }
    }

    public class Instrucao_Santander : AbstractInstrucao
    {
        public Instrucao_Santander(int codigo, int quantidadeDias) : base(codigo, quantidadeDias) { }
        public Instrucao_Santander(int codigo, double valor, EnumTipoValor tipoValor) : base(codigo, valor, tipoValor) { }
    }

    public class Instrucao_Sicoob : AbstractInstrucao
    {
        public Instrucao_Sicoob(int codigo) : base(codigo) { }
        public Instrucao_Sicoob(int codigo, double valor) : base(codigo, valor) { }
    }

    public class Instrucao_Sicredi : AbstractInstrucao
    {
        public Instrucao_Sicredi(int codigo, double valor) : base(codigo, valor) { }
    }

    /// <summary>
    /// Itaú instruction codes; the suffix of each name is the code.
    /// </summary>
    public static class INSTRUCAO_ITAU
    {
        public const int CobrarJurosAposVencimento_010 = 10;
        public const int ProtestarAposXDiasCorridos_091 = 91;
        public const int MultaDiaria_997 = 997;
        public const int JurosDiaSemIsencao_998 = 998;
    }

    /// <summary>
    /// Santander instruction codes: 2 write-off/return after the days (titles without permanence
    /// fee), 3 the same with permanence fee.
    /// </summary>
    public static class INSTRUCAO_SANTANDER
    {
        public const int baixar_devolver = 2;
        public const int bai_devolver_com_taxa = 3;
        public const int Juros_98 = 98;
        public const int Multa_99 = 99;
    }

    public static class INSTRUCAO_SICREDI
    {
        public const int MoraDia900 = 900;
        public const int Multa901 = 901;
    }
}
