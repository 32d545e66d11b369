/*
 * Drives a printer through the SI300 library, on top of ImpressoraTAG. Each wrapper stores its
 * call name in nomeComando and returns the library's code, which analisaRetornoDLL turns into a
 * message. Before text is printed, whether by the library call or raw, arrumaTags reshapes the
 * centre and right alignment tags around line-break tags.
 */
using System;
using System.Text;

namespace Perifericos
{
    class ImpressoraSweda : ImpressoraTAG
    {
        public ImpressoraSweda(string nome, string endereco, int colunas, int linhasPular,string replica, bool cortarPapel, bool abrirGaveta, int colunasCondensado, bool beep, bool RAW) 
            : base(true, nome, endereco,string.Empty, colunas, linhasPular, replica, 50000, cortarPapel, abrirGaveta, "SI300", colunasCondensado, beep, RAW)
        {
        }

        protected override int portaAbreDLL()
        {
            nomeComando = "Buscar Porta Velocidade";
            return SI300.SI300_eBuscarPortaVelocidade();
        }

        protected override int portaFechaDLL()
        {
            nomeComando = "Fecha Porta";
            return SI300.SI300_fecharPorta();
        }

        protected override int imprimirDLL(string texto)
        {
            arrumaTags(ref texto,tagAlinhamentoCentro);
            arrumaTags(ref texto, tagAlinhamentoDireita);

            nomeComando = "Imprime Texto";
            return SI300.SI300_iImprimirTexto(texto, 0);
        }

        protected override void imprimirRAW(string texto)
        {
            arrumaTags(ref texto, tagAlinhamentoCentro);
            arrumaTags(ref texto, tagAlinhamentoDireita);

            base.imprimirRAW(texto);
        }
        
        /// <summary>
        /// For tag T and break tag P, the replacements run in this order. "&lt;/T&gt;P&lt;T&gt;"
        /// and "&lt;/T&gt;&lt;T&gt;" become P, so two aligned lines merge into one block split by a
        /// break. Then a P right after "&lt;/T&gt;" or right before "&lt;T&gt;" is dropped. The
        /// first two must run first, or the later rules would remove the break between blocks.
        /// </summary>
        private void arrumaTags(ref string texto,string tag)
        {
            texto = texto.Replace("</" + tag + ">" + tagPulaLinha + "<" + tag + ">", tagPulaLinha);
            texto = texto.Replace("</" + tag + "><" + tag + ">", tagPulaLinha);
            texto = texto.Replace("</" + tag + ">" + tagPulaLinha, "</" + tag + ">");
            texto = texto.Replace(tagPulaLinha + "<" + tag + ">", "<" + tag + ">");
        }

        protected override int acionaGavetaDLL()
        {
            nomeComando = "Aciona Gaveta";
            return SI300.SI300_iAcionarGaveta();
        }

        protected override string analisaRetornoDLL()
        {
            // 1 means success; 99 and any other code give the two messages below.
            if (iRetorno == 1) return string.Empty;

            if (iRetorno == 99) return "Parâmetro inválido";

            return "Erro de cominucação";
        }

        protected override void addCode128(Linha objLinha)
        {
            base.addCode128(objLinha);
            objLinha.addESC("<altbarras>54</altbarras>");
        }

        protected override bool statusPoucoPapelDLL()
        {
           nomeComando = "Consulta Status Impressora";
           StringBuilder aux = new StringBuilder(256);
           iRetorno = SI300.SI300_rConsultaStatusImpressora(1, 0, aux);
           analisaErro();

           // Any reply other than "0" to the first query is raised as a failure; the method
           // returns true only when the second reply is "0".
           if (aux.ToString() != "0") throw new Exception("Impressora em falha");

           aux = new StringBuilder(256);
           iRetorno = SI300.SI300_rConsultaStatusImpressora(6, 0, aux);
           analisaErro();

           return aux.ToString() == "0";
        }
    }
}
