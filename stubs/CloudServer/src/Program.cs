// Stand-in for the vendor cloud REST service, which cannot be reached from here: this is not the
// real server. Start: mono CloudServer.exe [port, default 5080] [state file .json, "" for none]
// [mail relay host:port, through which its e-mails are also sent]
using System;
using System.Threading;

namespace CloudServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            int porta = 5080;
            if (args.Length > 0 && !int.TryParse(args[0], out porta))
            {
                Console.Error.WriteLine("Uso: CloudServer.exe [porta] [arquivo-estado.json]");
                return 2;
            }
            string arquivo = args.Length > 1 && args[1].Length > 0 ? args[1] : null;
            RotasDiversos.Relay = args.Length > 2 ? args[2] : null;

            var servidor = new Servidor(porta, new Banco(arquivo));
            servidor.Inicia();
            Console.WriteLine($"CloudServer (stand-in) ouvindo em http://127.0.0.1:{porta}/" + (arquivo == null ? "" : $" estado em {arquivo}"));

            var fim = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; fim.Set(); };
            servidor.Executa();
            fim.WaitOne();
            servidor.Para();
            return 0;
        }
    }
}
