using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using BLL;
using CustomControls;
using global::Perifericos;
using Xunit;

namespace Tests.Perifericos
{
    [Collection("Banco")]
    public class ImpressoraRawTests
    {
        /// <summary>
        /// The text (one character a byte) of the last job that the print sends to the raw CUPS
        /// queue "Etiqueta", which writes each job into this file (.ci/cups.sh), once no job of the
        /// queue is left.
        /// </summary>
        public static string NaFilaEtiqueta(Action imprime)
        {
            File.Delete("/tmp/Etiqueta.prn");
            imprime();
            for (int i = 0; i < 100; i++)
            {
                Thread.Sleep(100);
                if (PerifericosTests.FilaVazia("Etiqueta") && File.Exists("/tmp/Etiqueta.prn"))
                    return File.ReadAllText("/tmp/Etiqueta.prn", Encoding.GetEncoding("ISO-8859-1"));
            }
            return null;
        }

        [Fact]
        public void Cupom_ESCPOS_em_RAW_e_gaveta_na_fila()
        {
            // printer 1 as the settings load it: an Epson (ESC/POS) sent RAW to the queue
            // Etiqueta, which cuts the paper and opens the drawer
            var impressoras = (Dictionary<int, object>)Configuracao.dicImpressoras;
            object antes = impressoras.ContainsKey(1) ? impressoras[1] : null;
            try
            {
                PerifericosTests.ConfiguraImpressora();
                impressoras[1] = Configuracao.getParamsImpressora("EPSON 11 Etiqueta  48 0 Lucida_Console 8,25  1 1 64 0 1");
                var p = new pedido { Cmd_ped = 43 };
                p.setAddItem(PerifericosTests.Item("101", "X-BURGUER ESPECIAL", "2", "39,80"));
                var m = new movimento(7, "CAIXA 1");
                m.ObjListMovimentoMoeda.Add(new movimento_moeda(new moeda("1", "DINHEIRO", "01"), 39.80m));
                Impressora impressora = Impressora.getImpressora();

                string cupom = NaFilaEtiqueta(() => impressora.caixaImprimeComprovantes(p, m, false, false));
                Assert.NotNull(cupom);
                // the charset first, the drawer, the text, the cut
                Assert.StartsWith("\x1bt(\x1bp\0\xfa\0", cupom);
                Assert.Contains("X-BURGUER ESPECIAL", cupom);
                Assert.Contains("39,80", cupom);
                Assert.Contains("\x1dV\0", cupom);
                Assert.True(impressora.verificaStatus_Papel());

                // Abre Gaveta: ESC p on both drawer pins, byte for byte
                Assert.Equal("\x1bp\0\xfa\0\x1bp\x01\xfa\0", NaFilaEtiqueta(impressora.abreGaveta));
            }
            finally
            {
                if (antes == null) impressoras.Remove(1); else impressoras[1] = antes;
            }
        }

        [Fact]
        public void Fila_desconhecida_da_erro_com_o_nome_da_impressora()
        {
            Impressora impressora = Impressora.getImpressoraTeste("EPSON 11 Nenhuma  48 0 Lucida_Console 8,25  1 1 64 0 1");
            var ex = Assert.Throws<Exception>(() => impressora.abreGaveta());
            Assert.StartsWith("Erro com a impressora EPSON.", ex.Message);
        }
    }
}
