// Stand-in for System.Printing (not in Mono): a CUPS queue, its status turned into the
// PrintQueueStatus flags, and its unfinished jobs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.Printing
{
    public class PrintQueue
    {
        private readonly string name;
        private Dictionary<string, string> atributos;

        internal PrintQueue(string name, Dictionary<string, string> atributos)
        {
            this.name = name;
            this.atributos = atributos;
        }

        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Reads the queue's state again from the server; a queue that is gone reads as not
        /// available.
        /// </summary>
        public void Refresh()
        {
            Cups.getFilas().TryGetValue(name, out Dictionary<string, string> novos);
            atributos = novos;
        }

        public PrintSystemJobInfoCollection GetPrintJobInfoCollection()
        {
            return new PrintSystemJobInfoCollection(Cups.getJobsAtivos(name).Select(id => new PrintSystemJobInfo(name, id)).ToList());
        }

        /// <summary>
        /// From printer-state (5 = stopped), printer-is-accepting-jobs and the keywords of
        /// printer-state-reasons, whose -error/-warning/-report suffix is dropped; a reason with
        /// the -error suffix also sets Error.
        /// </summary>
        public PrintQueueStatus QueueStatus
        {
            get
            {
                if (atributos == null)
                    return PrintQueueStatus.NotAvailable;

                PrintQueueStatus status = PrintQueueStatus.None;
                if (atributos.TryGetValue("printer-state", out string estado) && estado == "5")
                    status |= PrintQueueStatus.Paused;
                if (atributos.TryGetValue("printer-is-accepting-jobs", out string aceita) && aceita == "false")
                    status |= PrintQueueStatus.NotAvailable;

                atributos.TryGetValue("printer-state-reasons", out string motivos);
                foreach (string motivo in (motivos ?? string.Empty).Split(','))
                {
                    string m = motivo.Trim();
                    if (m.EndsWith("-error"))
                        status |= PrintQueueStatus.Error;
                    foreach (string sufixo in new[] { "-error", "-warning", "-report" })
                        if (m.EndsWith(sufixo))
                            m = m.Substring(0, m.Length - sufixo.Length);

                    switch (m)
                    {
                        case "media-empty": status |= PrintQueueStatus.PaperOut; break;
                        case "media-jam": status |= PrintQueueStatus.PaperJam; break;
                        case "media-needed": status |= PrintQueueStatus.PaperProblem; break;
                        case "door-open":
                        case "cover-open":
                        case "interlock-open": status |= PrintQueueStatus.DoorOpen; break;
                        case "spool-area-full": status |= PrintQueueStatus.OutOfMemory; break;
                        case "output-area-full": status |= PrintQueueStatus.OutputBinFull; break;
                        case "offline": status |= PrintQueueStatus.Offline; break;
                        case "paused": status |= PrintQueueStatus.Paused; break;
                        case "toner-empty":
                        case "marker-supply-empty": status |= PrintQueueStatus.UserIntervention; break;
                    }
                }
                return status;
            }
        }
    }

    /// <summary>
    /// The flag values of the framework's enumeration, for the states this stand-in reports.
    /// </summary>
    [Flags]
    public enum PrintQueueStatus
    {
        None = 0,
        Paused = 0x1,
        Error = 0x2,
        PaperJam = 0x8,
        PaperOut = 0x10,
        PaperProblem = 0x40,
        Offline = 0x80,
        OutputBinFull = 0x800,
        NotAvailable = 0x1000,
        UserIntervention = 0x100000,
        OutOfMemory = 0x200000,
        DoorOpen = 0x400000
    }

    /// <summary>
    /// The jobs of a queue. (The code names it PrintSystemJobInfoCollection; the framework's own
    /// type is PrintJobInfoCollection.)
    /// </summary>
    public class PrintSystemJobInfoCollection : IEnumerable<PrintSystemJobInfo>
    {
        private readonly List<PrintSystemJobInfo> jobs;

        internal PrintSystemJobInfoCollection(List<PrintSystemJobInfo> jobs)
        {
            this.jobs = jobs;
        }

        public IEnumerator<PrintSystemJobInfo> GetEnumerator()
        {
            return jobs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class PrintSystemJobInfo
    {
        private readonly string fila;
        private readonly int id;

        internal PrintSystemJobInfo(string fila, int id)
        {
            this.fila = fila;
            this.id = id;
        }

        public void Cancel()
        {
            Cups.cancelaJob(fila, id);
        }
    }
}
