/*
 * Holds movement fields and exposes mov, boxed as object, as its iCodigo code.
 */
namespace BLL
{
    public class LastMovimento : iCodigo
    {
        public int tipoMovimentoId { get; set; }
        public int mov { get; set; }
        public int nsp { get; set; }
        public decimal valor_movimento { get; set; }
        public object getCodigo()
        {
            return this.mov;
        }
    }
}
