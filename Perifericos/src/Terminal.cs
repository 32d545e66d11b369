using System;
using System.Collections.Generic;

namespace Perifericos
{
    /// <summary>
    /// Keypad terminal ("tecladinho") driver: a small network device with a text display, a
    /// keypad and a serial port where a scale may hang. One driver object per configured
    /// terminal; the calls name the terminal by its id (getIndexModelo).
    /// </summary>
    public abstract class Terminal
    {
        /// <summary>
        /// How many terminals of each model were created, so the n-th terminal of a model gets
        /// index n - 1.
        /// </summary>
        private static Dictionary<string, int> quantidadePorModelo = new Dictionary<string, int>();

        protected int indexModelo;

        protected Terminal(string modelo)
        {
            lock (quantidadePorModelo)
            {
                quantidadePorModelo.TryGetValue(modelo, out indexModelo);
                quantidadePorModelo[modelo] = indexModelo + 1;
            }
        }

        /// <summary>
        /// modelo is the name chosen in Parametros -> Tecladinho. handle is the window that a
        /// vendor library would notify; the network drivers here poll and do not use it.
        /// </summary>
        public static Terminal getTerminal(string modelo, IntPtr handle)
        {
            switch (modelo)
            {
                case "Gertec": return new TerminalGertec();
                default: throw new Exception("Terminal modelo " + modelo + " não suportado!\r\nVerifique os parametros (Tecladinho).");
            }
        }

        /// <summary>
        /// Position of this terminal among the terminals of its model, starting at 0; it is the id
        /// the terminal announces and the id the other calls take.
        /// </summary>
        public int getIndexModelo()
        {
            return indexModelo;
        }

        public abstract int getColunas();

        /// <summary>
        /// Writes the text at the cursor, which moves past it; text past the end of the line is
        /// cut.
        /// </summary>
        public abstract void Display(int id, string texto);

        /// <summary>
        /// Clears the display and puts the cursor at line 0, column 0.
        /// </summary>
        public abstract void LimpaDisplay(int id);

        public abstract void PosicionaCurson(int id, int linha, int coluna);

        /// <summary>
        /// The next key pressed on the terminal, or '\0' when there is none.
        /// </summary>
        public abstract char Captura(int id);

        /// <summary>
        /// The next byte that arrived on the terminal's serial port, or '\0' when none arrives
        /// within a short wait.
        /// </summary>
        public abstract char CapturaSerial(int id);

        /// <summary>
        /// Sends the bytes out of the terminal's serial port.
        /// </summary>
        public abstract void Serial(int id, char[] dados);
    }
}
