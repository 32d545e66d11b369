/*
 * Talks to a TEF manager only through files in its directory. Each request is written under a
 * temporary name in REQ and then renamed, and the code polls RESP for a status file and, for some
 * requests, a full response. Every public request first sends an ATV request and waits for its
 * status. The parsed key/value pairs go into one static list, which all getters read, so they
 * always reflect the last file read. A second request replaces that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using BLL;
using System.Text.RegularExpressions;
using System.Threading;

namespace CTRL
{
    public class INTPOS
    {
        /// <summary>
        /// The request is written to the .tmp path and then moved, so it appears under INTPOS.001
        /// only when complete.
        /// </summary>
        static string pathReqTmp = Path.Combine(CustomControls.Configuracao.tefGerenciadorPadraoDiretorio, @"REQ", @"INTPOS.tmp");
        static string pathReqInt = Path.Combine(CustomControls.Configuracao.tefGerenciadorPadraoDiretorio, @"REQ", @"INTPOS.001");
        static string pathRespInt = Path.Combine(CustomControls.Configuracao.tefGerenciadorPadraoDiretorio, @"RESP", @"INTPOS.001");
        static string pathRespSts = Path.Combine(CustomControls.Configuracao.tefGerenciadorPadraoDiretorio, @"RESP", @"INTPOS.sts");

        /// <summary>
        /// Set to null at the start of each request and refilled by ReadResponse. If waiting times
        /// out, it stays null and the getters throw NullReferenceException.
        /// </summary>
        static List<KeyValuePair<string, string>> respose;

        /// <summary>
        /// Confirms an earlier transaction using the network name, NSU and finalization values
        /// taken from its response. Only the status file is awaited.
        /// </summary>
        public static void CreateConfirmacao(int seq, string nomeRede, string nsu, string finalizacao)
        {
            CreateAtivo(seq);
            var lines = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("000-000", "CNF"),
                    new KeyValuePair<string, string>("001-000", seq.ToString()),
                    new KeyValuePair<string, string>("010-000", nomeRede),
                    new KeyValuePair<string, string>("012-000", nsu),
                    new KeyValuePair<string, string>("027-000", finalizacao),
                    new KeyValuePair<string, string>("999-999", "0"),
                };
            CreateFile(seq, lines, true);
        }

        public static void CreateNaoConfirmacao(int seq, string nomeRede, string nsu, string finalizacao)
        {
            CreateAtivo(seq);
            var lines = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("000-000", "NCN"),
                    new KeyValuePair<string, string>("001-000", seq.ToString()),
                    new KeyValuePair<string, string>("010-000", nomeRede),
                    new KeyValuePair<string, string>("012-000", nsu),
                    new KeyValuePair<string, string>("027-000", finalizacao),
                    new KeyValuePair<string, string>("999-999", "0"),
                };
            CreateFile(seq, lines, true);
        }

        /// <summary>
        /// Waits for both the status file and the full response, like a sale.
        /// </summary>
        public static void CreateAdministratrivo(int seq)
        {
            CreateAtivo(seq);
            var lines = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("000-000", "ADM"),
                    new KeyValuePair<string, string>("001-000", seq.ToString()),
                    new KeyValuePair<string, string>("999-999", "0"),
                };
            CreateFile(seq, lines, false);
        }

        /// <summary>
        /// Passes 0 to CreateFile, so the cancellation's responses skip the sequence check. The ATV
        /// sent before it is still checked against seq.
        /// </summary>
        public static void CreateCancelamento(int seq)
        {
            CreateAtivo(seq);
            var lines = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("000-000", "CNC"),
                    new KeyValuePair<string, string>("001-000", seq.ToString()),
                    new KeyValuePair<string, string>("999-999", "0"),
                };
            CreateFile(0, lines, false);
        }

        /// <summary>
        /// The amount is sent in cents rounded up, e.g. 10.005 gives 1000.5 and then "1001". A
        /// function of "CARTDIGI" sends a message with that header and no 011 field.
        /// </summary>
        public static void CreateVenda(int seq, decimal valor, string funcao)
        {
            CreateAtivo(seq);

            if (funcao == "CARTDIGI")
            {
                CreateVendaCarteiraDigital(seq, Math.Ceiling(valor*100).ToString());
            }
            else
            {
                CreateVendaCartao(seq, Math.Ceiling(valor * 100).ToString(), funcao);
            }
            
        }

        /// <summary>
        /// Waits only for the status file, whose 001 field must equal seq.
        /// </summary>
        static void CreateAtivo(int seq)
        {
            var lines = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("000-000", "ATV"),
                    new KeyValuePair<string, string>("001-000", seq.ToString()),
                    new KeyValuePair<string, string>("999-999", "0"),
                };
            CreateFile(seq, lines, true);
        }

        static void CreateVendaCartao(int seq, string valorString, string funcao)
        {
            var lines = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("000-000", "CRT"),
                    new KeyValuePair<string, string>("001-000", seq.ToString()),
                    new KeyValuePair<string, string>("003-000", valorString),
                    new KeyValuePair<string, string>("004-000", "0"),
                    new KeyValuePair<string, string>("011-000", funcao),
                    new KeyValuePair<string, string>("018-000", "0"),
                    new KeyValuePair<string, string>("999-999", "0"),
                };
            CreateFile(seq, lines, false);
        }

        static void CreateVendaCarteiraDigital(int seq, string valorString)
        {
            var lines = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("000-000", "CARTDIGI"),
                    new KeyValuePair<string, string>("001-000", seq.ToString()),
                    new KeyValuePair<string, string>("003-000", valorString),
                    new KeyValuePair<string, string>("004-000", "0"),
                    new KeyValuePair<string, string>("018-000", "0"),
                    new KeyValuePair<string, string>("999-999", "0"),
                };
            CreateFile(seq, lines, false);
        }

        /// <summary>
        /// Deletes leftover request and response files first, so an old response can't be read as
        /// this one's and File.Move finds no target. waitForStatus true means status only. False
        /// also waits for the full response.
        /// </summary>
        static void CreateFile(int seq, List<KeyValuePair<string, string>> lines, bool waitForStatus)
        {
            respose = null;
            CustomControls.Util.DiretorioCriaPeloArquivo(pathReqTmp);
            if (File.Exists(pathReqTmp)){
                File.Delete(pathReqTmp);
            }
            if (File.Exists(pathReqInt))
            {
                File.Delete(pathReqInt);
            }
            if (File.Exists(pathRespInt))
            {
                File.Delete(pathRespInt);
            }
            if (File.Exists(pathRespSts))
            {
                File.Delete(pathRespSts);
            }
            using (StreamWriter sw = File.AppendText(pathReqTmp))
            {
                foreach (var item in lines)
                {
                    sw.WriteLine(item.Key + " = " + item.Value);
                }
            }
            File.Move(pathReqTmp, pathReqInt);
            GetResponse(seq, true);
            if (!waitForStatus)
            {
                GetResponse(seq, false);
            }
        }
        static void GetResponse(int seq, bool statusFile) {
            WaitForResponse(statusFile);
            ReadResponse(statusFile);
            // A missing 001 field gives 0 from Convert.ToInt32(null), so with a positive seq it
            // counts as a mismatch and throws.
            if (seq > 0 && getSequencia() != seq) {
                throw new Exception("Sequencia do TEF incorreta.");
            }
        }
        /// <summary>
        /// Polls once a second. Opening with FileShare.None succeeds only when the file exists and
        /// no other handle is open on it. A status wait gives up after 6 failed attempts, and a
        /// response wait after 121. It then removes the pending request before throwing.
        /// </summary>
        static void WaitForResponse(bool waitForStatus)
        {
            var cycle = 0;
            var maxCycle = waitForStatus ? 5 : 120;
            while (true)
            {
                try
                {
                    cycle++;
                    Thread.Sleep(1000);
                    using (File.Open(waitForStatus ? pathRespSts : pathRespInt, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    if (cycle > maxCycle)
                    {
                        if (File.Exists(pathReqInt))
                        {
                            File.Delete(pathReqInt);
                        }
                        throw new Exception("Arquivo de resposta do TEF nao encontrado!", ex);
                    }
                }
            }
        }

        static void ReadResponse(bool waitForStatus)
        {
            respose = new List<KeyValuePair<string, string>>();
            using (StreamReader sr = File.OpenText(waitForStatus ? pathRespSts : pathRespInt))
            {
                string s = String.Empty;
                while ((s = sr.ReadLine()) != null)
                {
                    // Expects "key = value" per line, split at the first "=". A line without "="
                    // is skipped, and a value containing "=" is kept whole.
                    var items = s.Split(new[] { '=' }, 2);
                    if (items.Length < 2)
                    {
                        continue;
                    }
                    // The key loses trailing spaces and the value loses one leading space, so
                    // "009-000 = 0" becomes ("009-000", "0").
                    respose.Add(new KeyValuePair<string, string>(items[0].TrimEnd(' '), items[1].StartsWith(" ") ? items[1].Substring(1) : items[1]));
                }
            }
            // The file is consumed, so each response can be read only once.
            File.Delete(waitForStatus ? pathRespSts : pathRespInt);
        }

        /// <summary>
        /// Approved only when a 009 field exists and parses to 0, so "00" also counts as approved.
        /// </summary>
        public static Boolean isAprovada()
        {
            var statusCode = respose.Where(x => x.Key.StartsWith("009")).FirstOrDefault();
            return statusCode.Value != null && Int32.TryParse(statusCode.Value, out var code) && code == 0;
        }

        /// <summary>
        /// Like the getters below, this returns the value of the first key with the given
        /// three-digit prefix, or null when none exists.
        /// </summary>
        public static string getHeader()
        {
            return respose.Where(x => x.Key.StartsWith("000")).FirstOrDefault().Value;
        }

        /// <summary>
        /// Returns 0 when no 001 field exists.
        /// </summary>
        public static Int32 getSequencia()
        {
            return Convert.ToInt32(respose.Find(x => x.Key.StartsWith("001")).Value);
        }

        public static decimal getValor()
        {
            var valor = respose.Where(x => x.Key.StartsWith("003")).FirstOrDefault();
            // Converts cents back, e.g. "1001" gives 10.01. A missing field gives 0.
            return Convert.ToDecimal(valor.Value == null ? "0" : valor.Value) / 100;
        }
        public static string getNomeRede()
        {
            return respose.Where(x => x.Key.StartsWith("010")).FirstOrDefault().Value;
        }

        public static string getTipo()
        {
            return respose.Where(x => x.Key.StartsWith("011")).FirstOrDefault().Value;
        }

        public static string getNSU()
        {
            return respose.Where(x => x.Key.StartsWith("012")).FirstOrDefault().Value;
        }

        public static string getAutorizacao()
        {
            return respose.Where(x => x.Key.StartsWith("013")).FirstOrDefault().Value;
        }

        public static string getNSUCancelada()
        {
            return respose.Where(x => x.Key.StartsWith("025")).FirstOrDefault().Value;
        }

        public static string getData()
        {
            var data = respose.Where(x => x.Key.StartsWith("022")).FirstOrDefault().Value;
            if (data == null)
            {
                return null;
            }
            // Reorders the first eight digits from DDMMYYYY to YYYYMMDD, e.g. "12345678" gives
            // "56783412". Text that doesn't match yields an empty string.
            var match = Regex.Match(data, @"^(\d{2})(\d{2})(\d{4})");
            return String.Format("{0}{1}{2}", match.Groups[3], match.Groups[2], match.Groups[1]);
        }

        public static string getHora()
        {
            var data = respose.Where(x => x.Key.StartsWith("023")).FirstOrDefault().Value;
            return data;
        }

        public static string getFinalizacao()
        {
            return respose.Where(x => x.Key.StartsWith("027")).FirstOrDefault().Value;
        }

        public static string getStatus()
        {
            return respose.Where(x => x.Key.StartsWith("030")).FirstOrDefault().Value;
        }

        public static string getBandeiraNome()
        {
            return respose.Where(x => x.Key.StartsWith("040")).FirstOrDefault().Value;
        }

        public static string getCNPJRede()
        {
            return respose.Where(x => x.Key.StartsWith("600")).FirstOrDefault().Value;
        }
        public static string getViaCliente()
        {
            var keys = respose.Where(x => x.Key.StartsWith("713")).ToList();
            // Joins every 713 line, with surrounding quotes stripped, using newlines. It returns
            // null when there are none.
            return keys.Count > 0 ? keys.Select(x => x.Value.Trim('"')).Aggregate((s1, s2) => s1 + "\n" + s2) : null;
        }
        public static string getViaLoja()
        {
            var keys = respose.Where(x => x.Key.StartsWith("715")).ToList();
            return keys.Count > 0 ? keys.Select(x => x.Value.Trim('"')).Aggregate((s1, s2) => s1 + "\n" + s2)  : null;
        }


        public static string getAllValues()
        {
            // Skips keys with these prefixes and joins the rest as "key=value" lines separated by
            // CRLF. If nothing remains, Aggregate throws InvalidOperationException.
            string[] notSave = { "028", "029", "710", "711", "712", "713", "714", "715" };
            return respose.Where(x => notSave.All(k => !x.Key.StartsWith(k))).Select(x => x.Key + "=" + x.Value).Aggregate((a, b) => a + "\r\n" + b);
        }

    }
}
