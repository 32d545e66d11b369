// Stand-in for System.Printing (not in Mono): the calls into the CUPS client library that the
// print-queue classes of this stand-in are built on. "libcups" is mapped to libcups.so.2 by
// Mono's own configuration.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace System.Printing
{
    internal static class Cups
    {
        private const string LIB = "libcups";
        private const int CUPS_WHICHJOBS_ACTIVE = 0;
        private const int CUPS_PRINTER_REMOTE = 0x0002;

        [StructLayout(LayoutKind.Sequential)]
        private struct cups_option_t
        {
            public IntPtr name;
            public IntPtr value;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct cups_dest_t
        {
            public IntPtr name;
            public IntPtr instance;
            public int is_default;
            public int num_options;
            public IntPtr options;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct cups_job_t
        {
            public int id;
            public IntPtr dest;
            public IntPtr title;
            public IntPtr user;
            public IntPtr format;
            public int state;
            public int size;
            public int priority;
            public IntPtr completed_time;
            public IntPtr creation_time;
            public IntPtr processing_time;
        }

        [DllImport(LIB)]
        private static extern int cupsGetDests(out IntPtr dests);

        [DllImport(LIB)]
        private static extern void cupsFreeDests(int num_dests, IntPtr dests);

        [DllImport(LIB)]
        private static extern int cupsGetJobs(out IntPtr jobs, string name, int myjobs, int whichjobs);

        [DllImport(LIB)]
        private static extern void cupsFreeJobs(int num_jobs, IntPtr jobs);

        [DllImport(LIB)]
        private static extern int cupsCancelJob(string name, int job_id);

        [DllImport(LIB)]
        private static extern IntPtr cupsLastErrorString();

        /// <summary>
        /// Queue name → its attributes (printer-state, printer-state-reasons, printer-type,
        /// printer-is-accepting-jobs…), for every queue the CUPS server knows. Instances
        /// ("queue/instance") share the queue and are skipped.
        /// </summary>
        internal static Dictionary<string, Dictionary<string, string>> getFilas()
        {
            Dictionary<string, Dictionary<string, string>> filas = new Dictionary<string, Dictionary<string, string>>();
            int n = cupsGetDests(out IntPtr dests);
            try
            {
                int tamDest = Marshal.SizeOf(typeof(cups_dest_t));
                int tamOpcao = Marshal.SizeOf(typeof(cups_option_t));
                for (int i = 0; i < n; i++)
                {
                    cups_dest_t d = (cups_dest_t)Marshal.PtrToStructure(dests + i * tamDest, typeof(cups_dest_t));
                    if (d.instance != IntPtr.Zero)
                        continue;
                    Dictionary<string, string> opcoes = new Dictionary<string, string>();
                    for (int o = 0; o < d.num_options; o++)
                    {
                        cups_option_t op = (cups_option_t)Marshal.PtrToStructure(d.options + o * tamOpcao, typeof(cups_option_t));
                        opcoes[Marshal.PtrToStringAnsi(op.name)] = Marshal.PtrToStringAnsi(op.value);
                    }
                    filas[Marshal.PtrToStringAnsi(d.name)] = opcoes;
                }
            }
            finally
            {
                if (n > 0) cupsFreeDests(n, dests);
            }
            return filas;
        }

        internal static bool remota(Dictionary<string, string> atributos)
        {
            return atributos.TryGetValue("printer-type", out string tipo) && int.TryParse(tipo, out int t) && (t & CUPS_PRINTER_REMOTE) != 0;
        }

        /// <summary>
        /// Ids of the jobs of the queue that are not finished yet (pending, held, processing).
        /// </summary>
        internal static List<int> getJobsAtivos(string fila)
        {
            List<int> ids = new List<int>();
            int n = cupsGetJobs(out IntPtr jobs, fila, 0, CUPS_WHICHJOBS_ACTIVE);
            try
            {
                int tam = Marshal.SizeOf(typeof(cups_job_t));
                for (int i = 0; i < n; i++)
                    ids.Add(((cups_job_t)Marshal.PtrToStructure(jobs + i * tam, typeof(cups_job_t))).id);
            }
            finally
            {
                if (n > 0) cupsFreeJobs(n, jobs);
            }
            return ids;
        }

        internal static void cancelaJob(string fila, int id)
        {
            if (cupsCancelJob(fila, id) == 0)
                throw new InvalidOperationException(string.Format("Job {0} da fila {1}: {2}", id, fila, Marshal.PtrToStringAnsi(cupsLastErrorString())));
        }
    }
}
