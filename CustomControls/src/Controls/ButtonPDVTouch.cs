using System;
using System.Drawing;

namespace CustomControls
{
    /// <summary>
    /// ButtonPDV of the touch screens: Arredondamento rounds the corners (size of the corner arc,
    /// 0 = square), FontAtalho is the font of the Atalho caption, and EncontraFonte fits the
    /// font to the caption whenever the text or the size changes, never above the size the form
    /// gave.
    /// </summary>
    public class ButtonPDVTouch : ButtonPDV
    {
        private int arredondamento;
        private bool encontraFonte;
        private Font fontAtalho;

        // Font size set by the form: the ceiling for EncontraFonte.
        private float tamanhoFonte;
        private bool ajustandoFonte;

        public ButtonPDVTouch()
        {
            tamanhoFonte = Font.Size;
        }

        public int Arredondamento
        {
            get { return arredondamento; }
            set
            {
                arredondamento = value;
                DesenhoControles.aplicaRegiao(this, arredondamento);
            }
        }

        public bool EncontraFonte
        {
            get { return encontraFonte; }
            set
            {
                encontraFonte = value;
                ajustaFonte();
            }
        }

        public Font FontAtalho
        {
            get { return fontAtalho; }
            set
            {
                fontAtalho = value;
                Invalidate();
            }
        }

        protected override Font fonteAtalho()
        {
            return fontAtalho ?? base.fonteAtalho();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            if (!ajustandoFonte)
                tamanhoFonte = Font.Size;
            base.OnFontChanged(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            ajustaFonte();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (arredondamento > 0)
                DesenhoControles.aplicaRegiao(this, arredondamento);
            ajustaFonte();
        }

        private void ajustaFonte()
        {
            if (!encontraFonte || ajustandoFonte)
                return;
            ajustandoFonte = true;
            try
            {
                ResizeFont(0, 1, (int)Math.Max(1F, tamanhoFonte));
            }
            finally
            {
                ajustandoFonte = false;
            }
        }
    }
}
