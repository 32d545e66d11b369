/*
 * Plain holder pairing a wallet code (Sigla) with a description, built in the bank classes'
 * getCarteiras lists.
 */
using System;

namespace CTRL.Boleto
{
    public class Carteira
    {
        private String sigla;
        private String descricao;
        public String Sigla { get { return sigla; } set { sigla = value; } }
        public String Descricao { get { return descricao; } set { descricao = value; } }

        public Carteira(String sigla, String descricao)
        {
            this.sigla = sigla;
            this.descricao = descricao;
        }
    }
}
