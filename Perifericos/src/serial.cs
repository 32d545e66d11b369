/*
 * Reads one framed response from a serial device under two timeouts. recebeSerial clears the
 * accumulated text, restarts the stopwatch and hands off to the subclass's capturaSerial. That
 * loop keeps reading while continua says the frame is incomplete, and calls timeOut on each pass.
 * serialPC does this over a SerialPort, which only abreSerial opens, so it must run before sending
 * or receiving.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Text;
namespace Perifericos
{
    public abstract class serial
    {
        /// <summary>
        /// Text gathered by the current read; it is also what throwException writes to peso.txt.
        /// </summary>
        protected string texto;
        /// <summary>
        /// With serialPC's 1000/2000: no data after 1000 ms throws "not responding", and a frame
        /// still unfinished after 2000 ms throws through throwException.
        /// </summary>
        private int timeEmpty;
        private int timeNoEmpty;
        /// <summary>
        /// When positive, a read ends once at least this many characters have arrived; otherwise it
        /// ends on a terminator character.
        /// </summary>
        private int length;

        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        public abstract void enviaSerial(char[] dados);
        protected abstract string capturaSerial();
        protected Stopwatch stopWatch = new Stopwatch();
        public serial(int timeEmpty, int timeNoEmpty)
        {
            this.timeEmpty = timeEmpty;
            this.timeNoEmpty = timeNoEmpty;
        }
        public string recebeSerial()
        {
            texto = string.Empty;
            stopWatch.Reset();
            stopWatch.Start();
            return capturaSerial();
        }
        public virtual void abreSerial()
        { }
        protected void timeOut()
        {
            if (texto == string.Empty && stopWatch.ElapsedMilliseconds > timeEmpty)
                throw new Exception("BALANCA NAO RESPONDE");
            else if (stopWatch.ElapsedMilliseconds > timeNoEmpty)
                throwException(true);
        }
        /// <summary>
        /// c is the last byte of the latest chunk, so 3 or 6 ends the read only when it closes a
        /// chunk.
        /// </summary>
        protected bool continua(ref char c, ref string texto)
        {
            if (length > 0)
                return texto.Length < length;
            else
                return c != 3 && c != 6;

        }
        public void throwException(bool timeout)
        {
            // Saves the raw partial text before throwing; the timeout line appears only when
            // timeout is true.
            File.AppendAllText("peso.txt", texto);
            throw new Exception("Erro na comunicação com a balança\r\n" +
                (timeout ? string.Format("Timeout: {0}ms\r\n", timeNoEmpty) : string.Empty) +
                string.Format("Length: {0}\r\nConteudo: {1}\r\nLength mínimo: {2}\r\nVerifique o arquivo peso.txt na pasta do Pallas.", texto.Length, texto, length));
        }
        public virtual void fechaSerial()
        {
            stopWatch.Reset();
        }
    }
    public class serialPC : serial
    {
        private SerialPort portaSerial;
        private int delayEscrita;
        /// <summary>
        /// Builds an 8N1 port named "COM" plus com without opening it; construction errors are
        /// wrapped in a configuration message.
        /// </summary>
        public serialPC(string com, int velocidade, int delayEscrita)
            : base(1000, 2000)
        {
            this.delayEscrita = delayEscrita;
            try
            {
                portaSerial = new SerialPort("COM" + com, velocidade, Parity.None, 8, StopBits.One);
            }
            catch (Exception e)
            {
                throw new Exception("Verifique a configuração da balança na aba Maquinas/Balança", e);
            }
        }
        public override void abreSerial()
        {
            // Flushing an already open port keeps stale bytes out of the next read.
            if (portaSerial.IsOpen)
            {
                portaSerial.DiscardInBuffer();
                portaSerial.DiscardOutBuffer();
            }
            else
                portaSerial.Open();
        }
        public override void enviaSerial(char[] dados)
        {
            // A nonzero delay sends one character at a time, sleeping that many milliseconds after
            // each.
            if (delayEscrita == 0)
                portaSerial.Write(dados, 0, dados.Length);
            else
                for (int x = 0; x < dados.Length; x++)
                {
                    portaSerial.Write(dados, x, 1);
                    System.Threading.Thread.Sleep(delayEscrita);
                }
        }
        protected override string capturaSerial()
        {
            Byte[] buffer;
            ASCIIEncoding ascii = new ASCIIEncoding();
            int lenght = 0;
            // Starting with '0' makes continua return true on the first check.
            char c = '0';
            while (continua(ref c, ref texto))
            {
                timeOut();
                // Polls without sleeping and takes whatever bytes are waiting.
                lenght = portaSerial.BytesToRead;
                if (lenght > 0)
                {
                    buffer = new Byte[lenght];
                    portaSerial.Read(buffer, 0, buffer.Length);
                    c = (char)buffer[buffer.Length - 1];
                    texto += ascii.GetString(buffer);
                }
            }
            return texto;
        }
        public override void fechaSerial()
        {
            // Unlike the base version, this does not reset the stopwatch.
            portaSerial.Close();
        }
    }

}
