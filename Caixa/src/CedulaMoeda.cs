/*
 * Pairs a cash face value with a count of units and supplies the fixed set of denominations.
 * getAll builds them from largest (100) to smallest (0.05), each with quantity zero.
 */
using System;
using System.Collections.Generic;

namespace Caixa
{
    public class CedulaMoeda
    {
        private decimal valor;
        private Int32 quantidade;

        #region Propriedades
        public decimal Valor
        {
            get { return valor; }
            set { valor = value; }
        }

        public Int32 Quantidade
        {
            get { return quantidade; }
            set { quantidade = value; }
        }
        #endregion

        /// <summary>
        /// Quantidade is not set here, so it starts at zero until a caller assigns it.
        /// </summary>
        public CedulaMoeda(decimal valor)
        {
            this.valor = valor;
        }

        /// <summary>
        /// Each call builds new instances, so quantities set on one returned list never carry over
        /// to another.
        /// </summary>
        public static List<CedulaMoeda> getAll()
        {
            return new List<CedulaMoeda>()
            {
                new CedulaMoeda(100),
                new CedulaMoeda(50),
                new CedulaMoeda(20),
                new CedulaMoeda(10),
                new CedulaMoeda(5),
                new CedulaMoeda(2),
                new CedulaMoeda(1),
                new CedulaMoeda(0.5M),
                new CedulaMoeda(0.25M),
                new CedulaMoeda(0.1M),
                new CedulaMoeda(0.05M)
            };
        }
    }
}
