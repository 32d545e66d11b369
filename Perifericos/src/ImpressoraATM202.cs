/*
 * Drives a printer through the SP1222A0000.dll functions, on top of ImpressoraESCPOS: LigaPortaUSB
 * opens the port, Envia sends text as a char array, and getStatus returns a status bit field. Each
 * wrapper stores its call name in nomeComando before the DLL call.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Perifericos
{
    class ImpressoraATM202 : ImpressoraESCPOS
    {
        //Protocolo Universal
        //setup
        [DllImport("SP1222A0000.dll")]
        public static extern Int32 LigaPortaUSB();

        [DllImport("SP1222A0000.dll")]
        public static extern Int32 Envia(char[] buffer, Int32 tamanho);

        [DllImport("SP1222A0000.dll")]
        public static extern void DesligaPortaUSB();

        //status
        [DllImport("SP1222A0000.dll")]
        public static extern Int32 getStatus();

        /// <summary>
        /// The address is upper-cased before it reaches the base constructor.
        /// </summary>
        public ImpressoraATM202(string nome, string endereco, int colunas, int linhasPular,string replica, string velocidade, bool cortarPapel, bool abrirGaveta, int colunasCondensado, bool beep)
            : base(true, nome, endereco.ToUpper(), velocidade,colunas, linhasPular, replica, 4096, cortarPapel, abrirGaveta, "SP1222A0000",colunasCondensado,false,beep,false)
        {
           
        }

        /// <summary>
        /// No DLL call is made here; 1 is returned.
        /// </summary>
        protected override int acionaGavetaDLL()
        {
            return 1;
        }

        protected override void addCode128(Linha objLinha)
        {
            // The length value is the text length plus 2, which matches the two characters of the
            // "{A" prefix that follows it.
            objLinha.addESC(intToString(new Int32[] { 29, 104, 50, 29, 119, 1, 29, 102, 0, 29, 72, 0 }) + 
                intToString(new Int32[] { 29, 107, 73, objLinha.Texto.Length + 2 })+
                "{A", cmdLineFeed);
        }

        protected override void addQRCode(Linha objLinha)
        {
            
        }

        protected override string analisaRetornoDLL()
        {
            string msgRetorno = string.Empty;
            
            // A zero left in iRetorno by the previous call is reported as printer off, and the
            // status is not read.
            if (iRetorno == 0) return "Impressora desligada\r\n";

            // iRetorno now holds the status word, and later readers see these bits. Example: 0xA0
            // has bit 0x20 set and bit 0x80 set, so only "Impressora sem papel" is returned.
            iRetorno = getStatus();

            if ((iRetorno & 0x20) == 0) msgRetorno += "Tampa aberta\r\n"; // impressora aberta

            if ((iRetorno & 0x80) == 0x80) msgRetorno += "Impressora sem papel";

            return msgRetorno;
        }

        protected override int imprimirDLL(string texto)
        {
            char[] txt = texto.ToCharArray();
            nomeComando = "Envia";
            // The return value of Envia is not used; 1 is reported either way.
            Envia(txt, txt.Length);
            return 1;
        }

        protected override int portaAbreDLL()
        {
            nomeComando = "LigaPortaUSB";
            return LigaPortaUSB();
        }

        protected override int portaFechaDLL()
        {
            nomeComando = "DesligaPortaUSB";
            DesligaPortaUSB();
            return 1;
        }

        /// <summary>
        /// Waits 3 seconds, opens the port and runs the error check, then reads bit 0x10 of
        /// iRetorno before closing the port.
        /// </summary>
        protected override bool statusPoucoPapelDLL()
        {
            Thread.Sleep(3000); //tempo até a impressora dar a resposta correta
            iPortaAbre();
            analisaErro();
            bool poucoPapel = (iRetorno & 0x10) == 0x10;
            iPortaFecha();
            return poucoPapel;
        }
        
        /// <summary>
        /// Writes bit i of n at position 31 - i, so the most significant bit comes first, then
        /// keeps the last 8 characters, the low byte; n = 5 gives "00000101".
        /// </summary>
        static string GetIntBinaryString(int n)
        {
            var b = new char[32];
            var pos = 31;
            var i = 0;

            while (i < 32)
            {
                if ((n & (1 << i)) != 0)
                {
                    b[pos] = '1';
                }
                else
                {
                    b[pos] = '0';
                }
                pos--;
                i++;
            }
            return new string(b).Substring(24);
        }
    }
}
