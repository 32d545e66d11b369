// Stand-in for the Boleto.Net library (not served): a plain data holder with the members that
// CTRL.Boleto fills. Rendering, remittance files and e-mail are not part of it.
namespace BoletoNet
{
    /// <summary>
    /// Kind of document a slip charges (duplicata mercantil, ...), by the bank's code.
    /// </summary>
    public interface IEspecieDocumento
    {
        string Codigo { get; set; }
    }

    public abstract class AbstractEspecieDocumento : IEspecieDocumento
    {
        public string Codigo { get; set; }
    }

    public class EspecieDocumento_Bradesco : AbstractEspecieDocumento
    {
        public EspecieDocumento_Bradesco(string codigo)
        {
            Codigo = codigo;
        }
    }

    public class EspecieDocumento_Caixa : AbstractEspecieDocumento
    {
    }

    public class EspecieDocumento_Itau : AbstractEspecieDocumento
    {
    }

    public class EspecieDocumento_Santander : AbstractEspecieDocumento
    {
    }

    public class EspecieDocumento_Sicoob : AbstractEspecieDocumento
    {
        public EspecieDocumento_Sicoob(string codigo)
        {
            Codigo = codigo;
        }
    }

    public class EspecieDocumento_Sicredi : AbstractEspecieDocumento
    {
    }
}
