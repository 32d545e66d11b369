/*
 * Drives an ESC/POS printer through the MEGENCOM32 library, passing endereco to each call to name
 * the device. The constructor upper-cases endereco and fills the inherited command strings.
 * Formatting in ImpressoraESCPOS then uses those strings and calls addCode128 and addQRCode here
 * for barcodes. MEGENCOM32 returns 0 for success, and analisaRetornoDLL turns every other listed
 * code into a message.
 */
using BLL;
using CustomControls;
using System;

namespace Perifericos
{
    class ImpressoraDiebold : ImpressoraESCPOS
    {
        public ImpressoraDiebold(string nome, string endereco, int colunas, int linhasPular,
            string replica, string velocidade, bool cortarPapel, bool abrirGaveta, int colunasCondensado, bool beep, bool RAW)
            : base(true, nome, endereco.ToUpper(), velocidade, colunas, linhasPular, replica, 4096, cortarPapel, abrirGaveta, "MEGENCOM32", colunasCondensado, false, beep, RAW)
        {
            cmdLineFeed = intToString(13, 10);
            cmdAcionaGaveta = intToString(27, 38, 48, 12, 48);
            cmdAcionaGuilhotina = intToString(10, 27, 119);
            cmdNegritoAtiva = intToString(27, 69);
            cmdNegritoDesativa = intToString(27, 70);
            cmdExpandidoDesativa = intToString(27, 87, 48);
            cmdExpandidoAtiva = intToString(27, 87, 49);
            cmdCondensadoAtiva = intToString(15);
            cmdCondensadoDesativa = intToString(18);
            cmdAlinhamentoCentralizado = intToString(27, 97, 49);
            cmdAlinhamentoDireita = intToString(27, 97, 50);
        }

        protected override void addCode128(Linha objLinha)
        {
            // The prefix ends with the text length as one character, and cmdLineFeed goes to
            // addESC as the second argument.
            objLinha.addESC(charToString(27) + "|3x" + charToString(2) + charToString(0) + charToString(objLinha.Texto.Length), cmdLineFeed);
        }

        protected override void addQRCode(Linha objLinha)
        {
            // The length field carries the text length plus 3. For example, 20 characters give 23,
            // written as low byte 23 and high byte 0, and 300 give 303, written as 47 and 1.
            int textoLength = objLinha.Texto.Length + 3;
            // The three setup blocks and the store block form the first argument to addESC; the
            // final print block is the second argument.
            objLinha.addESC(charToString(27) + charToString(40) + charToString(107) + charToString(3) + charToString(0) + charToString(49) + charToString(66) + charToString(49) // QRCode - modelo
                        + charToString(27) + charToString(40) + charToString(107) + charToString(3) + charToString(0) + charToString(49) + charToString(67) + charToString(4) // QRCode - tamanho
                        + charToString(27) + charToString(40) + charToString(107) + charToString(textoLength % 256) + charToString(textoLength / 256) + charToString(49) + charToString(80) + charToString(48), // QRCode - passo inicial
                        charToString(27) + charToString(40) + charToString(107) + charToString(3) + charToString(0) + charToString(49) + charToString(81) + charToString(48)); // QRCode - final
        }

        protected override int portaAbreDLL()
        {
            nomeComando = "MEGENCOM32_EscrevernoDispositivo";
            // Any address containing COM is opened as a serial port, with velocidade as the speed.
            // Convert.ToInt32 throws for an empty or non-numeric velocidade, and that exception
            // bypasses analisaRetornoDLL.
            if (endereco.Contains("COM"))
                return MEGENCOM32.MEGENCOM32_AbrirDispositivo(endereco, Convert.ToInt32(this.velocidade), 'S', 8, 1, 1);

            // Other addresses are opened with zeroed serial parameters.
            return MEGENCOM32.MEGENCOM32_AbrirDispositivo(endereco, 0, '\0', 0, 0, 0);
        }

        protected override int portaFechaDLL()
        {
            nomeComando = "MEGENCOM32_FecharDispositivo";
            return MEGENCOM32.MEGENCOM32_FecharDispositivo(endereco);
        }

        protected override int imprimirDLL(string texto)
        {
            int bytesenviados = 0;
            nomeComando = "MEGENCOM32_EscrevernoDispositivo";
            // Only the return code is checked; the bytes-sent count is not read.
            return MEGENCOM32.MEGENCOM32_EscrevernoDispositivo(endereco, texto, texto.Length, ref bytesenviados);
        }

        protected override int acionaGavetaDLL()
        {
            // The drawer command goes out as ordinary text through the write call.
            return imprimirDLL(cmdAcionaGaveta);
        }

        protected override string analisaRetornoDLL()
        {
            // 0 is success here, unlike the 1 used by the Bematech and Daruma classes.
            switch (iRetorno)
            {
                case -1/*Erro*/: return "DLL não está carregada. A DLL ou função não foi encontrada.";
                case 0/*Sucesso*/: return string.Empty;
                case 1/*Erro*/: return "Falha na operação.";
                case 2/*Erro*/: return "Argumentos inválidos.";
                case 3/*Erro*/: return "Falha na alocação de memória.";
                case 4/*Erro*/: return "Não conseguiu restringir acesso a uma região de memória";
                case 5/*Erro*/: return "Timeout durante realização da operação.";
                case 6/*Erro*/: return "Erro durante o processo de comunicação";
                case 7/*Erro*/: return "Existe uma função, ou comando, em execução.";
                case 8/*Erro*/: return "Arquivo de configuração (.INI) inválido.";
                case 9/*Erro*/: return "Dispositivo não foi aberto.";
                case 10/*Erro*/: return "Erro ao abrir dispositivo serial.";
                case 11/*Erro*/: return "String de configuração do dispositivo inválido.";
                case 12/*Erro*/: return "Erro ao configurar a porta serial.";
                case 13/*Erro*/: return "Erro ao definir tamanho dos buffers de recepção e transmissão.";
                case 14/*Erro*/: return "Erro ao configurar os valores de timeout para operações de envio e recepção.";
                case 15/*Erro*/: return "Erro na criação do evento de leitura.";
                case 16/*Erro*/: return "Erro na criação do evento de escrita.";
                case 20/*Erro*/: return "Valor da porta inválido.";
                case 21/*Erro*/: return "Valor da velocidade de transmissão inválido.";
                case 22/*Erro*/: return "Valor da paridade inválido.";
                case 23/*Erro*/: return "Valor do número de bits inválido.";
                case 24/*Erro*/: return "Valor do número de stop bits inválido.";
                case 80/*Erro*/: return "Dispositivo já está aberto.";
                case 81/*Erro*/: return "Número máximo de dispositivos foi excedido.";
                case 82/*Erro*/: return "Comando inexistente.";
                case 83/*Erro*/: return "Existem JOBs pendentes.";
                case 84/*Erro*/: return "Fim de papel durante a impressão.";
                // Unlisted codes, such as 17 to 19, give the generic "Erro".
                default: return "Erro";
            }
        }
    }
}
