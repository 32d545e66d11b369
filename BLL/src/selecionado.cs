/*
 * Pairs a long code with a description for selection lists.
 */
namespace BLL
{
    public class selecionado : iCodigo
    {
        private long codigo;
        private string descricao;
        
        public selecionado(long cod, string desc) { codigo = cod; descricao = desc; }

        public long Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }

        public string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }

        /// <summary>
        /// Returns the code boxed as an object, so callers must unbox it as long.
        /// </summary>
        public object getCodigo() { return codigo; }
    }
}
