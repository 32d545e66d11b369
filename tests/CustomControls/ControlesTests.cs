/*
 * Drives TextBoxCustom boxes on a shown FormCustom to check two things: Enter moves focus along
 * the tab order only when TabSend is on, and a decimal box rewrites its text in DecimalFormat when
 * it loses focus. Application.DoEvents after each step lets the queued focus and validation
 * messages run before the asserts.
 */
using System.Windows.Forms;
using CustomControls;
using Xunit;

namespace Tests.CustomControls
{
    [Collection("Banco")]
    public class ControlesTests
    {
        /// <summary>A money box whose keys a test can press.</summary>
        class Caixa : TextBoxCustom
        {
            /// <summary>
            /// OnKeyDown is protected, so this subclass exposes it and the key goes through the
            /// box's own handler without a real keyboard.
            /// </summary>
            public void Tecla(Keys k) { OnKeyDown(new KeyEventArgs(k)); }
        }

        [Fact]
        public void Valor_reformatado_ao_sair_e_Enter_passa_ao_proximo()
        {
            using (var f = new FormCustom())
            {
                var valor = new Caixa { DecimalConverte = true, DecimalFormat = "0.00", TabIndex = 0 };
                var qtd = new Caixa { TabIndex = 1, Top = 30 };
                var obs = new Caixa { TabIndex = 2, Top = 60, TabSend = false };
                f.Controls.AddRange(new Control[] { valor, qtd, obs });
                f.Show();
                Application.DoEvents();

                valor.Focus();
                valor.Text = "12,5";
                valor.Tecla(Keys.Enter);
                Application.DoEvents();
                Assert.True(qtd.Focused);
                // "12,5" is read with a comma as the decimal separator, giving 12.5, and is
                // written back through "0.00" as "12,50", so these asserts need a culture whose
                // decimal separator is a comma.
                Assert.Equal("12,50", valor.Text);
                Assert.Equal(12.5m, valor.DecimalValue);

                qtd.Text = "3";
                qtd.Tecla(Keys.Enter);
                Application.DoEvents();
                Assert.True(obs.Focused);
                Assert.Equal(3, qtd.IntegerValue);

                // without TabSend Enter stays in the box
                obs.Tecla(Keys.Enter);
                Application.DoEvents();
                Assert.True(obs.Focused);

                // text that is no number reads as zero and is rewritten as such
                valor.Focus();
                valor.Text = "abc";
                // Moving focus away is what triggers the reformat; no Enter is pressed here.
                qtd.Focus();
                Application.DoEvents();
                Assert.Equal("0,00", valor.Text);
            }
        }
    }
}
