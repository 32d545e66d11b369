/*
 * Holds the carrier and volume data of an NF-e: freight mode, volume count, species, brand,
 * numbering, weights and an optional linked cliente. One constructor starts empty, with the text
 * fields set to empty strings. The other parses the values from strings and takes the carrier code
 * from the linked cliente when one is given.
 */
using System;

namespace BLL
{
    /// <summary>
    /// Class que representa a transportadora da carga
    /// emitido na NFe.
    /// </summary>
    public class transp
    {
        //código da transp.
        private string cod_transp;

        //modalidade do frete
        private int modFrete;

        //quantidade
        private int qVol;

        //espécie dos volumes
        private string esp;

        //marca dos volumes
        private string marca;

        //numeração
        private string nVol;

        //peso líquido
        private decimal pesoL;

        //peso bruto
        private decimal pesoB;

        /// <summary>
        /// Linked carrier record; when it is null, cod_transp comes from the string argument
        /// instead.
        /// </summary>
        private cliente objTransp;

        // getters e setters
        public String Cod_transp
        {
            get
            {
                return cod_transp;
            }
            set
            {
                cod_transp = value;
            }
        }

        public int ModFrete
        {
            get
            {
                return modFrete;
            }
            set
            {
                modFrete = value;
            }
        }

        public int QVol
        {
            get
            {
                return qVol;
            }
            set
            {
                qVol = value;
            }
        }

        public String Esp
        {
            get
            {
                return esp;
            }
            set
            {
                esp = value;
            }
        }

        public String Marca
        {
            get
            {
                return marca;
            }
            set
            {
                marca = value;
            }
        }

        public String NVol
        {
            get
            {
                return nVol;
            }
            set
            {
                nVol = value;
            }
        }

        public decimal PesoL
        {
            get
            {
                return pesoL;
            }
            set
            {
                pesoL = value;
            }
        }

        public decimal PesoB
        {
            get
            {
                return pesoB;
            }
            set
            {
                pesoB = value;
            }
        }

        public cliente ObjTransp
        {
            get
            {
                return objTransp;
            }
            set
            {
                objTransp = value;
            }
        }

        /// <summary>
        /// Construtor
        /// </summary>
        public transp()
        {
            // Only the three text fields become empty strings; cod_transp and objTransp stay null
            // and the numbers stay 0.
            this.esp = this.marca = this.nVol = String.Empty;
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="cod_transp"> código da transp. </param>
        /// <param name="objTransp"> cadastro da transp. </param>
        public transp(
            string cod_transp,
            cliente objTransp,
            string modFrete,
            string qVol,
            string esp,
            string marca,
            string nVol,
            string pesoL,
            string pesoB)
        {
            // A linked cliente takes precedence over the passed code: its Cod_cli is stored as
            // text, and the cod_transp argument is used only when objTransp is null.
            this.cod_transp = objTransp == null ? cod_transp : objTransp.Cod_cli.ToString();
            this.objTransp = objTransp;

            // Failed parses leave modFrete and qVol at 0, since the TryParse results are ignored.
            Int32.TryParse(modFrete, out this.modFrete);
            Int32.TryParse(qVol, out this.qVol);
            // Text fields are stored as given, so null arguments stay null here, unlike in the
            // parameterless constructor.
            this.esp = esp;
            this.marca = marca;
            this.nVol = nVol;

            // Weights parse with the current culture; an empty or invalid string stores 0.
            Decimal.TryParse(pesoL, out this.pesoL);
            Decimal.TryParse(pesoB, out this.pesoB);
        }

    }

}
