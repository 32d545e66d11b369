using System;
using System.Runtime.InteropServices; // DllImport
using System.IO; // For FileStream
using System.Printing;
using System.ComponentModel;
using BLL;

// OBS.: Este código roda apenas nas plataforma Win NT, 2000. Não roda no Win 95/98 ou no Me.

namespace Perifericos
{
    class RawPrinterHelper
    {
        // Códigos de estruturas e funções da API do Win32
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public class DOCINFOA
        {
            /// <summary>
            /// Field order must match the Win32 DOC_INFO_1 layout: document name, output file, data
            /// type.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDocName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pOutputFile;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDataType;
        }


        #region Funções do winspool.dll

        #region OpenPrinter
        /// <summary>
        /// The A entry points take ANSI strings, so the printer name is converted to the system
        /// code page.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, IntPtr pd);
        #endregion

        #region ClosePrinter
        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool ClosePrinter(IntPtr hPrinter);
        #endregion

        #region StartDocPrinter
        [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);
        #endregion

        #region EndDocPrinter
        [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool EndDocPrinter(IntPtr hPrinter);
        #endregion

        #region StartPagePrinter
        [DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool StartPagePrinter(IntPtr hPrinter);
        #endregion

        #region EndPagePrinter
        [DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool EndPagePrinter(IntPtr hPrinter);
        #endregion

        #region WritePrinter
        [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);
        #endregion

        #endregion

        // SendBytesToPrinter()
        // When the function is given a printer name and an unmanaged array
        // of bytes, the function sends those bytes to the print queue.
        // Throws an exception on failure.
        public static void SendBytesToPrinter(string szPrinterName, IntPtr pBytes, Int32 dwCount)
        {
            // Takes ownership of pBytes: it is freed with FreeCoTaskMem on every path, success or
            // failure, so it must come from a CoTaskMem allocation and the caller must not free it
            // again.
            Int32 dwWritten = 0;
            IntPtr hPrinter = new IntPtr(0);
            DOCINFOA di = new DOCINFOA();
            bool bSuccess = false; // Assume failure unless you specifically succeed.

            di.pDocName = "RAW Document";
            // RAW makes the spooler pass the bytes on without driver rendering, so printer
            // commands arrive unchanged.
            di.pDataType = "RAW";

            // Open the printer.
            if (OpenPrinter(szPrinterName.Normalize(), out hPrinter, IntPtr.Zero))
            {
                // Start a document.
                if (StartDocPrinter(hPrinter, 1, di))
                {
                    // Start a page.
                    if (StartPagePrinter(hPrinter))
                    {
                        // Write your bytes.
                        bSuccess = WritePrinter(hPrinter, pBytes, dwCount, out dwWritten);
                        // Each End or Close runs only when its matching Open or Start succeeded.
                        EndPagePrinter(hPrinter);
                    }
                    EndDocPrinter(hPrinter);
                }
                ClosePrinter(hPrinter);
            }

            // Free the unmanaged memory that you allocated earlier.
            Marshal.FreeCoTaskMem(pBytes);
            
            if (!bSuccess)
            {
                throw new Exception("Erro com a impressora " + szPrinterName + ".\r\nVeririque se ela está ligada, com papel ou com algum LED vermelho.\r\n" +
                         new Win32Exception(Marshal.GetLastWin32Error()).Message);
            }
        }


        // SendFileToPrinter()
        // When the function is given a file name and a printer name,
        // the function reads the contents of the file and sends the
        // contents to the printer.
        // Presumes that the file contains binary data.
        // Throws an exception on failure.
        public static void SendFileToPrinter(string szPrinterName, string szFileName)
        {
            // Open the file.
            FileStream fs = new FileStream(szFileName, FileMode.Open);

            // Create a BinaryReader on the file.
            BinaryReader br = new BinaryReader(fs);
            Byte[] bytes = new Byte[fs.Length];

            IntPtr pUnmanagedBytes = new IntPtr(0);
            // The file must already exist; files over int.MaxValue bytes throw here.
            int nLength = Convert.ToInt32(fs.Length);

            // Read the contents of the file into the array.
            bytes = br.ReadBytes(nLength);

            // Allocate some unmanaged memory for those bytes.
            pUnmanagedBytes = Marshal.AllocCoTaskMem(nLength);

            // Copy the managed byte array into the unmanaged array.
            Marshal.Copy(bytes, 0, pUnmanagedBytes, nLength);

            // Send the unmanaged bytes to the printer.
             SendBytesToPrinter(szPrinterName, pUnmanagedBytes, nLength);
        }

        // SendBytesToPrinter()
        // When the function is given a byte array and a printer name,
        // the function sends the bytes to the printer.
        public static void SendBytesToPrinter(string szPrinterName, Byte[] data)
        {
            // Allocate some unmanaged memory for those bytes.
            IntPtr pUnmanagedBytes = Marshal.AllocCoTaskMem(data.Length);

            // Copy the managed byte array into the unmanaged array.
            Marshal.Copy(data, 0, pUnmanagedBytes, data.Length);

            // Send the unmanaged bytes to the printer.
            SendBytesToPrinter(szPrinterName, pUnmanagedBytes, data.Length);
        }


        // SendStringToPrinter()
        // When the function is given a string and a printer name,
        // the function sends the string to the printer as raw bytes.
        public static void SendStringToPrinter(string szPrinterName, string szString)
        {
            // One byte per character, in ISO-8859-1, the charset in which the printers build their
            // commands (Impressora.intToString, ImpressoraDLL.ESCPOS).
            SendBytesToPrinter(szPrinterName, System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(szString));
        }


        //send asci to bat
        public static void SendASCiiToPrinter(string szPrinterName, string data)
        {
            // Encoding.ASCII turns every non-ASCII character, accented letters included, into '?'.
            SendBytesToPrinter(szPrinterName, System.Text.Encoding.ASCII.GetBytes(data));
        }

        /// <summary>
        /// Always returns false; problems surface only as the exception from
        /// SpotTroubleUsingQueueAttributes, which can end the wait early.
        /// </summary>
        public static bool StatusPaper(string szPrinterName)
        {
            System.Printing.PrintServer printServer = new PrintServer();

            //get all of our printers
            PrintQueueCollection printQueues = printServer.GetPrintQueues(new[] {
              EnumeratedPrintQueueTypes.Local,
              EnumeratedPrintQueueTypes.Connections});

            //find and check status of our printer
            foreach (PrintQueue printQueue in printQueues)
            {
                // Names are compared exactly, case included; when no queue matches, nothing is
                // checked.
                if (printQueue.Name == szPrinterName)
                {
                    int variasVezes = 0;
                    // Returns only after the queue was seen empty on two polls, not necessarily
                    // consecutive, 100 ms apart; while jobs stay queued with no problem flag it
                    // keeps polling.
                    while (variasVezes < 2)
                    {
                        //refresh printer status
                        printQueue.Refresh();

                        //count the jobs still in the queue
                        int totprintIssues = 0;
                        PrintSystemJobInfoCollection jobCollection = printQueue.GetPrintJobInfoCollection();
                        foreach (PrintSystemJobInfo job in jobCollection)
                        {
                            totprintIssues = totprintIssues + 1;
                        }

                        if (totprintIssues == 0)
                        {
                            variasVezes++;
                        }

                        //determine real printer issues using Windows printer status handling
                        SpotTroubleUsingQueueAttributes(printQueue);

                        System.Threading.Thread.Sleep(100);
                    }
                    break;
                }
            }

            //retorno de impressora desligada
            return false;
        }

        private static void QueueCancel(PrintQueue printQueue)
        {
            // Cancels every job in the queue, not only the one just sent.
            foreach (PrintSystemJobInfo job in printQueue.GetPrintJobInfoCollection())
            {
                //cancel problem job
                job.Cancel();
            }
        }

        /// <summary>
        /// All set flags go into one message, and pending jobs are cancelled before throwing so
        /// none prints once the problem is cleared.
        /// </summary>
        private static void SpotTroubleUsingQueueAttributes(PrintQueue printQueue)
        {
            string mensagem = string.Empty;

            if ((printQueue.QueueStatus & PrintQueueStatus.PaperOut) == PrintQueueStatus.PaperOut)
                mensagem += "Sem papel\r\n";

            if ((printQueue.QueueStatus & PrintQueueStatus.PaperJam) == PrintQueueStatus.PaperJam)
                mensagem += "Papel atolado\r\n";

            if ((printQueue.QueueStatus & PrintQueueStatus.PaperProblem) == PrintQueueStatus.PaperProblem)
                mensagem += "Problema com o papel\r\n";

            if ((printQueue.QueueStatus & PrintQueueStatus.DoorOpen) == PrintQueueStatus.DoorOpen)
                mensagem += "Tampa aberta\r\n";

            if ((printQueue.QueueStatus & PrintQueueStatus.Error) == PrintQueueStatus.Error)
                mensagem += "Estado de erro\r\n";

            if ((printQueue.QueueStatus & PrintQueueStatus.NotAvailable) == PrintQueueStatus.NotAvailable)
                mensagem += "Não disponível\r\n";

            if ((printQueue.QueueStatus & PrintQueueStatus.OutOfMemory) == PrintQueueStatus.OutOfMemory)
                mensagem += "Falta de memória\r\n";

            if ((printQueue.QueueStatus & PrintQueueStatus.OutputBinFull) == PrintQueueStatus.OutputBinFull)
                mensagem += "Compartimento de saida cheio\r\n";

            if ((printQueue.QueueStatus & PrintQueueStatus.Offline) == PrintQueueStatus.Offline)
                mensagem += "Offline\r\n";

            if ((printQueue.QueueStatus & PrintQueueStatus.Paused) == PrintQueueStatus.Paused)
                mensagem += "Pausada, verifique a fila de impressão no windows\r\n";

            if ((printQueue.QueueStatus & PrintQueueStatus.UserIntervention) == PrintQueueStatus.UserIntervention)
                mensagem += "Precisa de intervenção do usuário, verifique a impressora fisicamente";

            if (mensagem.Length > 0)
            {
                QueueCancel(printQueue);
                throw new Exception(mensagem.Trim());
            }
        }
    }
}
