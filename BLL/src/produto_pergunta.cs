/*
 * Links a product code to a question and deep-copies the question on Clone, so copies can track
 * selections independently.
 */
using System;

namespace BLL
{
    public class produto_pergunta : ICloneable
    {
        int id;
        long cod_prod;
        pergunta pergunta;

        public produto_pergunta()
        {

        }

        /// <summary>
        /// The pergunta passed in is changed in place, its Id overwritten with id_pergunta; a null
        /// pergunta throws NullReferenceException.
        /// </summary>
        public produto_pergunta(string id, string cod_prod, string id_pergunta, pergunta pergunta)
        {
            this.id = Convert.ToInt32(id);
            this.cod_prod = Convert.ToInt64(cod_prod);
            this.pergunta = pergunta;
            this.pergunta.Id = Convert.ToInt32(id_pergunta);
        }

        public int Id
        {
            get => id;
            set => id = value;
        }
        public long Cod_prod
        {
            get => cod_prod;
            set => cod_prod = value;
        }
        public pergunta Pergunta
        {
            get => pergunta;
            set => pergunta = value;
        }
        public object Clone()
        {
            produto_pergunta t = (produto_pergunta)MemberwiseClone();
            if (this.pergunta != null)
                t.pergunta = (pergunta)pergunta.Clone();
            return t;
        }
    }
}
