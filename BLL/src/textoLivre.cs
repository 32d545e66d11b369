/*
 * Wraps one text string as an iItemPdv item: the text is returned as the description, and every
 * other field is empty, zero or false.
 */
using System;

namespace BLL
{
    public class textoLivre:iItemPdv
    {
        private String texto;

        public String Texto
        {
            get { return texto; }
            set { texto = value; }
        }
        public textoLivre(String texto)
        {
            this.texto = texto;
        }
        /// <summary>
        /// Virtual so subclasses can supply another index; textoAlerta keeps this zero.
        /// </summary>
        public virtual int get_iItemPdv_Index()
        {
            return 0;
        }

        public String get_iItemPdv_Num()
        {
            return String.Empty;
        }

        public String get_iItemPdv_Quantidade()
        {
            return String.Empty;
        }

        public String get_iItemPdv_Descricao()
        {
            return this.texto;
        }

        public String get_iItemPdv_ValorUnitario()
        {
            return String.Empty;
        }

        public String get_iItemPdv_ValorTotal()
        {
            return String.Empty;
        }

        public int get_iItemPdv_ComandaOriginal()
        {
            return 0;
        }

        /// <summary>
        /// Has no effect, so get_iItemPdv_Consulta always stays false.
        /// </summary>
        public void is_iItemPdv_Consulta()
        {
            
        }

        public bool get_iItemPdv_Consulta()
        {
            return false;
        }
    }
}
