/*
 * Drives a printer through the DarumaFramework library, using the markup tags from ImpressoraTAG.
 * Port open and close return 1 without calling the library, so iPortaAbre keeps only its wait and
 * its error check. Before printing, configPrimeiroComando registers the port, speed and product
 * with the library. analisaRetornoDLL maps the library's codes, where 1 is success and 0 or
 * negatives are errors.
 */
using CustomControls;

namespace Perifericos
{
    class ImpressoraDaruma : ImpressoraTAG
    {
        public ImpressoraDaruma(string nome, string endereco, int colunas, int linhasPular, string replica,
            string velocidade, bool cortarPapel, bool abrirGaveta, int colunasCondensado, bool beep, bool RAW)
            : base(true, nome, endereco, velocidade, colunas, linhasPular, replica, 2000, cortarPapel, abrirGaveta, "DarumaFrameWork", colunasCondensado, beep, RAW)
        { }

        protected override void configPrimeiroComando()
        {
            base.configPrimeiroComando();
            if (RAW)
                return;

            // Em alguns casos é necessario as configurações de porta e velocidade.
            // Em outros, por padrão a porta e velocidade é sem necessidade de configurações
            if (endereco == string.Empty || velocidade == string.Empty)
            {
                nomeComando = "eBuscarPortaVelocidade_DUAL_DarumaFramework";
                iRetorno = DarumaFramework_Declaracoes_CSharp.eBuscarPortaVelocidade_DUAL_DarumaFramework();
                analisaErro();
            }
            else
            {
                nomeComando = "regPortaComunicacao_DUAL_DarumaFramework";
                iRetorno = DarumaFramework_Declaracoes_CSharp.regPortaComunicacao_DUAL_DarumaFramework(endereco);
                analisaErro();

                nomeComando = "regVelocidade_DUAL_DarumaFramework";
                iRetorno = DarumaFramework_Declaracoes_CSharp.regVelocidade_DUAL_DarumaFramework(velocidade);
                analisaErro();
            }

            // The product is defined in both branches, after the port settings.
            nomeComando = "eDefinirProduto_Daruma";
            iRetorno = DarumaFramework_Declaracoes_CSharp.eDefinirProduto_Daruma("DUAL");
            analisaErro();
        }

        protected override int portaAbreDLL()
        {
            // 1 is the success code in analisaRetornoDLL, so analisaErro passes.
            return 1;
        }

        protected override int portaFechaDLL()
        {
            return 1;
        }

        protected override int imprimirDLL(string texto)
        {
            nomeComando = "iImprimirTexto_DUAL_DarumaFramework";
            return DarumaFramework_Declaracoes_CSharp.iImprimirTexto_DUAL_DarumaFramework(texto, texto.Length);
        }

        protected override int acionaGavetaDLL()
        {
            nomeComando = "iAcionarGaveta_DUAL_DarumaFramework";
            return DarumaFramework_Declaracoes_CSharp.iAcionarGaveta_DUAL_DarumaFramework();
        }

        protected override string analisaRetornoDLL()
        {
            switch (iRetorno)
            {
                case 0: return "Erro de comunicação, não foi possível enviar o método";
                case 1: return string.Empty;
                case -1: return "Erro de atualização de Chave";
                case -2: return "Linhas e Colunas inválidas";
                case -27: return "Erro Genérico";

                case -50: return "Impressora OFF-LINE";
                case -51: return "Impressora sem Papel";
                case -52: return "Impressora Inicializando";
                case -99: return "Método não executado, parâmetro inválido";
                // Any positive code other than 1, and any unlisted negative code, reports the
                // generic "Erro".
                default: return "Erro";
            }
        }

        protected override void addQRCode(Linha objLinha)
        {
            // The module-size markup is added before the base class applies the qrcode tag.
            objLinha.addESC("<lmodulo>3</lmodulo>");
            base.addQRCode(objLinha);
        }
    }
}
