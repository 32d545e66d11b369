/*
 * Drives an ESC/POS printer through the MP2032 library. The constructor fills the inherited
 * command strings and selects a library printer model from the modelo number. The base classes
 * then use those strings and call the overrides here to open the port, send text and close it.
 * After every library call, analisaErro runs analisaRetornoDLL, which treats 1 as success and
 * otherwise reads the printer status to build the error message.
 */
using CustomControls;

namespace Perifericos
{
    class ImpressoraBematech : ImpressoraESCPOS
    {
        public ImpressoraBematech(string nome, string endereco, int colunas, int linhasPular, string replica,
            int modelo, bool cortarPapel, bool abrirGaveta, int colunasCondensado, bool beep, bool RAW)
            : base(true, nome, endereco, string.Empty, colunas, linhasPular, replica, 2048, cortarPapel, abrirGaveta, "mp2032", colunasCondensado, false, beep, RAW)
        {
            cmdLogo = intToString(29, 249, 32, 0, 27, 116, 8) + intToString(28, 112, 1, 0); // assumir esse modo caso seja necessario usar logo <l>teste</l>
            cmdLineFeed = intToString(13, 10);
            cmdNegritoAtiva = intToString(27, 69);
            cmdNegritoDesativa = intToString(27, 70);
            cmdExpandidoDesativa = intToString(27, 87, 48);
            cmdExpandidoAtiva = intToString(27, 87, 49);
            cmdCondensadoAtiva = intToString(15);
            cmdCondensadoDesativa = intToString(18);
            cmdAlinhamentoCentralizado = intToString(27, 97, 49);
            cmdAlinhamentoDireita = intToString(27, 97, 50);
            cmdAcionaGuilhotina = intToString(27, 109);
            cmdAcionaGaveta = intToString(27, 118, 140);

            // Values 2 to 10 map to the library's model argument; for any other modelo no call is
            // made, and analisaErro checks whatever iRetorno already holds.
            switch (modelo)
            {
                case 2: iRetorno = MP2032.ConfiguraModeloImpressora(1); break;
                case 3: iRetorno = MP2032.ConfiguraModeloImpressora(1); break;
                case 4: iRetorno = MP2032.ConfiguraModeloImpressora(0); break;
                case 5: iRetorno = MP2032.ConfiguraModeloImpressora(0); break;
                case 6: iRetorno = MP2032.ConfiguraModeloImpressora(0); break;
                case 7: iRetorno = MP2032.ConfiguraModeloImpressora(0); break;
                case 8: iRetorno = MP2032.ConfiguraModeloImpressora(8); break;
                case 9: iRetorno = MP2032.ConfiguraModeloImpressora(5); break;
                case 10: iRetorno = MP2032.ConfiguraModeloImpressora(7); break;
            }
            analisaErro();
        }

        protected override void configPrimeiroComando()
        {
            base.configPrimeiroComando();
            // In RAW mode the library is never used, so the barcode setup is skipped.
            if (RAW)
                return;

            // Opening through iPortaAbre also applies its one-second wait and its error check
            // before the barcode configuration is sent.
            iPortaAbre();
            iRetorno = MP2032.ConfiguraCodigoBarras(100, 0, 0, 0, 0);
            analisaErro();
            iPortaFecha();
        }

        protected override void addCode128(Linha objLinha)
        {
            // Only the command prefix is added, ending with the text length as one character; a
            // 12-character code ends with character 12.
            objLinha.addESC(charToString(29) + charToString(107) + charToString(73) + charToString(objLinha.Texto.Length));
        }

        protected override void addQRCode(Linha objLinha)
        {
            int tamanhoQRCode = objLinha.Texto.Length;
            // The length is split into low and high parts: 300 characters give pfunc2 44 and pL 1.
            int pfunc2 = tamanhoQRCode % 256;
            int pL = tamanhoQRCode / 256;
            objLinha.addESC(charToString(27) + charToString(97) + charToString(49)
                + charToString(29) + charToString(107) + charToString(81) + charToString(0) + charToString(0) // QRCode - passo inicial
                + charToString(2) + charToString(1) + charToString(pfunc2) + charToString(pL), cmdLineFeed);
        }

        protected override int portaAbreDLL()
        {
            nomeComando = "IniciaPorta";
            return MP2032.IniciaPorta(endereco);
        }

        protected override int portaFechaDLL()
        {
            nomeComando = "FechaPorta";
            return MP2032.FechaPorta();
        }

        protected override int imprimirDLL(string texto)
        {
            nomeComando = "FormataTX";
            return MP2032.ComandoTX(texto, texto.Length);
        }

        protected override int acionaGavetaDLL()
        {
            // The drawer command is sent as ordinary text, so it is recorded under the FormataTX
            // command name.
            return imprimirDLL(cmdAcionaGaveta);
        }

        protected override string analisaRetornoDLL()
        {
            if (iRetorno == 1)
                return string.Empty;

            // Any return other than 1 triggers a status read, and iRetorno is replaced by that
            // status, so the field no longer holds the original call result.
            iRetorno = MP2032.Le_Status();
            switch (iRetorno)
            {
                case 0: return "0 - Erro de comunicação / OFFLINE ";
                case 40: return "40 - Erro de comunicação / OFFLINE ";
                case 79: return "79 - Erro de comunicação / OFFLINE ";
                case 68: return "68 - Erro de comunicação / OFFLINE ";
                case 9: return "9 - Tampa Aberta";
                case 32: return "32 - Impressora sem PAPEL";
                // Status codes not listed still count as an error, with the generic text "Erro".
                default: return "Erro";
            }
        }

    }
}
