namespace Perifericos
{
    /// <summary>
    ///     Classe para implementar uma impressora Epson. Pode utilizar qualquer meio de dispositivo
    ///     disponíveis. LPT, USB e Serial (COM)
    /// </summary>
    public class ImpressoraEpson : ImpressoraESCPOS
    {
        /// <summary>
        ///     Construtor que utiliza parâmetros mais comumente utilizados
        /// </summary>
        public ImpressoraEpson(bool existe, string nome, string endereco, string velocidade, int colunas, int linhasPular,
            string replica, int tamanhoTexto, bool cortarPapel, bool abrirGaveta, string nomeDLL, int colunasCondensado,
            bool negritoInicio, bool beep, bool RAW)
            : base(existe, nome, endereco, velocidade, colunas, linhasPular, replica, tamanhoTexto, cortarPapel, abrirGaveta,
                nomeDLL, colunasCondensado, negritoInicio, beep, RAW)
        {
            this.cmdCharset = intToString(27, 116, 40);

            this.cmdBeep = intToString(16, 20, 1, 0, 8, 16, 20, 1, 1, 8);
            this.cmdLineFeed = intToString(13, 10);
            this.cmdAcionaGaveta = intToString(27, 112, 0, 250, 0, 27, 112, 1, 250, 0);
            // Three line feeds go out before the cut command.
            this.cmdAcionaGuilhotina = intToString(10, 10, 10, 29, 86, 0);
            this.cmdNegritoAtiva = intToString(27, 69, 1);
            this.cmdNegritoDesativa = intToString(27, 69, 0);
            this.cmdExpandidoDesativa = intToString(29, 33, 0);
            // 17 sets double width and double height.
            this.cmdExpandidoAtiva = intToString(29, 33, 17);
            // ESC ! 1 selects the smaller font B, which is used here as condensed text.
            this.cmdCondensadoAtiva = intToString(27, 33, 1);
            this.cmdCondensadoDesativa = intToString(27, 33, 0);
            this.cmdAlinhamentoEsquerda = intToString(27, 97, 0);
            this.cmdAlinhamentoCentralizado = intToString(27, 97, 1);
            this.cmdAlinhamentoDireita = intToString(27, 97, 2);
            // The logo centers first and doesn't restore alignment afterwards.
            this.cmdLogo = intToString(27, 97, 1) +
                           intToString(29, 40, 76, 6, 0, 48, 69, 32, 32, 1, 1);
        }

        /// <summary>
        ///     Construtor simplificado
        /// </summary>
        public ImpressoraEpson(string nome, string endereco, int colunas, int linhasPular, string replica,
            bool cortarPapel, bool abrirGaveta, int colunasCondensado, bool beep, bool RAW) :
                this(true, nome, endereco, string.Empty, colunas, linhasPular, replica, 4096, cortarPapel, 
                abrirGaveta, (RAW ? "RAW" : "InterfaceEpsonNF"), colunasCondensado, false, 
                beep, RAW)
        {
        }

        protected override void configPrimeiroComando()
        {
            base.configPrimeiroComando();
            // In RAW mode the vendor library isn't used, so the barcode setup is skipped. The base
            // setup always runs first.
            if (this.RAW) return;
            // define parâmetros iniciais do código de barras
            InterfaceEpsonNF.ConfiguraCodigoBarras(60, 0, 0, 0, 5);
        }

        protected override void formataAlinhamento(Linha objLinha)
        {
            base.formataAlinhamento(objLinha);
            // The printer keeps alignment between lines, so left lines send it explicitly.
            // Otherwise they would keep the centering left by the logo or a previous line.
            if (objLinha.getAlinhamento()) // esquerda
            {
                objLinha.addESC(this.cmdAlinhamentoEsquerda);
            }
        }

        protected override void addCode128(Linha objLinha)
        {
            // The count covers the two-character "{A" prefix plus the line text, so "12345" gives
            // 7. The count is sent as a single byte.
            objLinha.addESC(
                intToString(29, 104, 50, 29, 119, 1, 29, 102, 0,
                    29, 72, 0, 29, 107, 73, (objLinha.Texto.Length + 2)) +
                "{A", this.cmdLineFeed);
        }

        protected override void addQRCode(Linha objLinha) {
            // EPSON------------------------------------------------------------------
            int tamanho = objLinha.Texto.Length + 3;
            byte pL = 0;
            byte pH = 0;
            // The store command's byte count covers the three bytes 49, 80, 48 as well as the
            // text, hence the +3. For example, 300 chars gives 303, so pL = 47 and pH = 1.
            pL = (byte)(tamanho & 0xFF);
            pH = (byte)((tamanho >> 8) & 0xFF);
            // ESC @ resets the printer first, so bold, size and other modes set earlier are
            // cleared before the QR code. The code is centered unless the printer is small.
            objLinha.addESC(
                intToString(27, 64,         // Inicializa impressora (equivalente a ESC @)
                    27, 97, (!this.pequena ? 1 : 0),    // Alinhamento
                    29, 76, 0, 0,           // Margem esquerda
                    29, 40, 107, // Modelo do QR code:
                    4, 0, 49, 65, 50, 0,     // Função 165 – selecione o modelo do código QR:Modelo 2 - Padrão internacional
                    // Tamanho do módulo
                    // 3 – Função 167 – selecione o tamanho do módulo Nn
                    // Baseado na largura em pontos.
                    // Cada ponto tem 0,125mm x 0,125mm
                    // Somente foi testada a impressora com Nn = 1 até 5
                    // Nn = 2 Largura do ponto = 0,25mm
                    29, 40, 107, 
                    3, 0, 49, 67, 
                    4,                       // Tamanho do módulo, testado 1 até 5
                    // Correção de erros
                    // 3 – Função 169 – selecione o nivel de correção de erros
                    // L = 07% - M = 15% - Q = 25 % - H = 30%
                    // Somente foi testada a impressora com Nn = 48 (L), 49 (M), 50 (Q)
                    29, 40, 107, 
                    3, 0, 49, 69, 
                    48,                      // Correção de erro, L = 48, M = 49, Q = 50
                    // Armazena dados na memória do código QR
                    // 5 – Função 180 – Armazena dados na memória do código QR e
                    // imprime o QR Code
                    29, 40, 107, 
                    (byte)pL, (byte)pH, 
                    49, 80, 48), 
                intToString(29, 40, 107, 3, 0, 49, 81, 48) + // Imprime o QR Code
                cmdLineFeed);
        }

        protected override int portaAbreDLL()
        {
            this.nomeComando = "IniciaPorta";
            return InterfaceEpsonNF.IniciaPorta(this.endereco);
        }

        protected override int portaFechaDLL()
        {
            this.nomeComando = "FechaPorta";
            return InterfaceEpsonNF.FechaPorta();
        }

        protected override int imprimirDLL(string texto)
        {
            this.nomeComando = "ComandoTX";
            return InterfaceEpsonNF.ComandoTX(texto, texto.Length);
        }

        protected override int acionaGavetaDLL()
        {
            return imprimirDLL(this.cmdAcionaGaveta);
        }

        protected override string analisaRetornoDLL()
        {
            // Only a vendor return of 1 counts as success. Every other value becomes the same
            // generic message.
            if (this.iRetorno == 1) return string.Empty;
            return "Erro";
        }

        protected override bool statusPoucoPapelDLL()
        {
            this.iPortaAbre();
            bool falta = false;
            this.nomeComando = "Le Status";
            // Only 5 reports low paper. Codes 0, 9 and 32 raise errors, and any other code counts
            // as enough paper.
            this.iRetorno = InterfaceEpsonNF.EPSON_Le_Status();
            switch (this.iRetorno)
            {
                case 0:
                    this.throwException("Erro durante a execução.");
                    break;
                case 5:
                    falta = true;
                    break;
                case 9:
                    this.throwException("Tampa aberta.");
                    break;
                case 32:
                    this.throwException("Impressora sem papel.");
                    break;
            }

            this.iPortaFecha();
            return falta;
        }
    } // ImpressoraEpson
} // Perifericos
