/*
 * A free-text item type that inherits all textoLivre behaviour unchanged.
 */
using System;

namespace BLL
{
    public class textoAlerta : textoLivre
    {
        public textoAlerta(String texto)
            : base(texto)
        {
        }
    }
}
