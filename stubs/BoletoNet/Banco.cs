// Stand-in for the Boleto.Net library (not served): a plain data holder with the members that
// CTRL.Boleto fills. Rendering, remittance files and e-mail are not part of it.
namespace BoletoNet
{
    /// <summary>
    /// Bank identified by its compensation code (237 Bradesco, 341 Itaú, 104 Caixa, ...).
    /// </summary>
    public class Banco
    {
        public int Codigo { get; set; }

        public Banco(int codigo)
        {
            Codigo = codigo;
        }
    }
}
