// Stand-in for System.Printing (not in Mono): the local print server is the CUPS server this
// machine's client library talks to.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.Printing
{
    public class PrintServer
    {
        /// <summary>
        /// Local = queues of this CUPS server, Connections = remote queues it shares from other
        /// servers.
        /// </summary>
        public PrintQueueCollection GetPrintQueues(EnumeratedPrintQueueTypes[] enumerationFlag)
        {
            bool locais = enumerationFlag.Contains(EnumeratedPrintQueueTypes.Local);
            bool conexoes = enumerationFlag.Contains(EnumeratedPrintQueueTypes.Connections);
            List<PrintQueue> filas = new List<PrintQueue>();
            foreach (KeyValuePair<string, Dictionary<string, string>> fila in Cups.getFilas())
            {
                bool remota = Cups.remota(fila.Value);
                if ((remota && conexoes) || (!remota && locais))
                    filas.Add(new PrintQueue(fila.Key, fila.Value));
            }
            return new PrintQueueCollection(filas);
        }
    }

    public enum EnumeratedPrintQueueTypes
    {
        Local,
        Connections
    }

    public class PrintQueueCollection : IEnumerable<PrintQueue>
    {
        private readonly List<PrintQueue> filas;

        internal PrintQueueCollection(List<PrintQueue> filas)
        {
            this.filas = filas;
        }

        public IEnumerator<PrintQueue> GetEnumerator()
        {
            return filas.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
