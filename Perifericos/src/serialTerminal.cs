/*
 * Serial channel that goes through a Terminal object instead of a port: sends and reads pass
 * terminalID, which stays 0 until setTerminalId is called. capturaSerial keeps calling timeOut and
 * the Terminal read while continua allows, appending each nonzero character to texto.
 */
namespace Perifericos
{
    public class serialTerminal : serial
    {
        private Terminal objTerminal;
        private int terminalID;

        public serialTerminal(Terminal objTerminal): base(1000,2000)
        {
            this.objTerminal = objTerminal;
        }

        public void setTerminalId(int id)
        {
            terminalID = id;
        }

        public override void enviaSerial(char[] dados)
        {            
            objTerminal.Serial(terminalID, dados); 
        }

        protected override string capturaSerial()
        {
            char caractere = '0';

            while (continua(ref caractere, ref texto))
            {
                timeOut();
                caractere = objTerminal.CapturaSerial(terminalID);//aguarda o byte chegar

                if (caractere != 0)
                {
                    texto += caractere.ToString();
                }
            }

            return texto;
        }
    }
}
