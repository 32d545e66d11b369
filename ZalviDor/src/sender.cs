/*
 * Base for the cloud uploaders. A subclass picks the next record through Next, and sendQuery times
 * that lookup, posts the record's JSON to the resource's method endpoint and reads back the
 * returned cloud id. Subclasses keep a queue of local codes in codigos and trim it in
 * OnSuccessSend or OnErrorSend. The caller reads Ultimo, EnviouTudo and the timings between calls.
 * When a table, an id column and a key column are given, the returned id is also written to the
 * local row keyed by the query's MaxId. Errors are logged to a file, then either rethrown wrapped
 * or, when IgnoreErrors is true, passed to OnErrorSend and swallowed.
 */
using AcessoBD;
using BLL;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using static CustomControls.Configuracao;

namespace ZalviDor {
    public abstract class sender {

        private Stopwatch watch;
        protected BLL.Token token;
        protected Loja loja;
        protected Equipamento equipamento;
        private DateTime data;
        private DateTime dataUltimoEnivo;
        private int versaoPallasInt;
        protected string recurso { get; set; }
        private string tabela;
        private string nuvemId;
        private string pk;
        private double segQuery;
        private double segSend;
        private bool enviouTudo;
        private DateTime dataEnviouTudo;
        protected string method { get; set; }
        /// <summary>
        /// Queue of local keys waiting to be sent. Next reads the head, and the subclasses'
        /// pendente methods append to it; Pendentes reports its length.
        /// </summary>
        protected List<string> codigos = new List<string>();
        /// <summary>
        /// Cursor set from the last sent query's MaxId, which sequential senders use to find the
        /// next record.
        /// </summary>
        protected long ultimo;
        public long Ultimo { get { return ultimo; } }
        public long Pendentes { get { return codigos.Count; } }
        protected API.nuvemAPI api;

        public string Recurso { get => recurso;
            set { recurso = value; }
        }
        public double SegQuery { get => segQuery;
            set { segQuery = value; }
        }
        public double SegSend { get => segSend;
            set { segSend = value; }
        }
        public bool EnviouTudo { get => enviouTudo;
            set { enviouTudo = value; }
        }
        public DateTime DataEnviouTudo { get => dataEnviouTudo;
            set { dataEnviouTudo = value; }
        }
        public DateTime Data { get => data; set { data = value; } }
        public DateTime DataUltimoEnivo { get => dataUltimoEnivo; set { dataUltimoEnivo = value; } }
        public int VersaoPallasInt { get => versaoPallasInt; }

        public sender(string recurso, BLL.Token token, Loja loja, Equipamento equipamento, DateTime data, string tabela = null, string nuvemId = "nuvemId", string pk = null) {
            this.recurso = recurso;
            this.token = token;
            this.loja = loja;
            this.equipamento = equipamento;
            this.data = data;
            this.tabela = tabela;
            this.nuvemId = nuvemId;
            this.pk = pk;
            api = new API.nuvemAPI();
            watch = new Stopwatch();
            // Strips the dots from the version text, so "1.2.3" becomes 123; any other non-digit
            // character makes Convert.ToInt32 throw.
            versaoPallasInt = Convert.ToInt32(CustomControls.Configuracao.versaoPallas.Replace(".", ""));
            // Virtual call made during construction: an override runs before the subclass
            // constructor body, so it must not rely on subclass fields.
            method = Method();
        }

        public virtual string Method() {
            return "save";
        }

        public virtual bool IgnoreErrors() {
            return false;
        }

        protected abstract Query Next();

        public async Task sendQuery() {
            watch.Restart();
            Query query = Next();
            watch.Stop();
            segQuery = watch.Elapsed.TotalSeconds;
            string json = null;
            try {
                if( query.ExistData ) {
                    query.AddLojaId(loja);
                    json = query.JSON;
                    // In development mode the JSON is built but nothing is posted, and neither the
                    // cursor nor EnviouTudo changes.
                    if( DESENVOLVIMENTO ) {
                        return;
                    }
                    watch.Restart();
                    string response = await api.post(API.nuvemAPI.URL_NUVEM + recurso + "/" + method, json, token);
                    watch.Stop();
                    segSend = watch.Elapsed.TotalSeconds;
                    dataUltimoEnivo = DateTime.Now;
                    Id jsonRetorno = new Id();
                    // An empty response leaves the id at its default, so the write-back below is
                    // skipped.
                    if( response.Length > 0 ) {
                        util.JSONpopulate(response, jsonRetorno);
                        query.NuvemId = jsonRetorno.id;
                        query.ResponseString = response;
                    }
                    OnSuccessSend(query);
                    // The write-back runs after OnSuccessSend and is keyed by MaxId. For example,
                    // with tabela "moeda", nuvemId "nuvemId", pk "cod_moeda", id 55 and MaxId 7,
                    // it runs: update moeda set nuvemId = 55 where cod_moeda = 7.
                    if(!string.IsNullOrEmpty(tabela) && !string.IsNullOrEmpty(pk) && jsonRetorno.id > 0 ) {
                        clsAcessoDados.executar(string.Format("update {0} set {1} = {2} where {3} = {4}", tabela, nuvemId, jsonRetorno.id, pk, query.MaxId));
                    }
                }
                // A MaxId of 0 is taken to mean nothing is left to send; any other value advances
                // the cursor.
                if( query.MaxId == 0 ) {
                    enviouTudo = true;
                    dataEnviouTudo = DateTime.Now;
                } else {
                    enviouTudo = false;
                    ultimo = query.MaxId;
                }
            } catch( WebException ex ) {
                // This handler must come before the general one. For a protocol error, the log
                // records the HTTP status code.
                LogError(recurso, ex, json);
                if( IgnoreErrors() ) {
                    OnErrorSend(query, ex);
                    return;
                } else {
                    throw new WebException("Erro ao enviar dados do recurso " + recurso, ex, ex.Status, ex.Response);
                }
            } catch( Exception ex ) {
                // Failures other than web errors are logged with status 0.
                LogError(0, recurso, ex, json);
                if( IgnoreErrors() ) {
                    OnErrorSend(query, ex);
                    return;
                } else {
                    throw new Exception("Erro ao enviar dados do recurso " + recurso, ex);
                }
            }
        }

        public static void LogError(string metodo, WebException ex, string json) { 
            if( ex.Status == WebExceptionStatus.ProtocolError ) {
                HttpWebResponse res = ex.Response as HttpWebResponse;
                if( res != null ) {
                    LogError((int)res.StatusCode, metodo, ex, json);
                } else {
                    LogError(0, metodo, ex, json);
                }
            } else {
                LogError(0, metodo, ex, json);
            }
        }

        public static void LogError(int status, string metodo, Exception ex, string json) {
            CustomControls.Util.DiretorioCria("LOG SINC");
            // Each call appends to a file under LOG SINC named after the current second, so errors
            // within the same second share one file.
            File.AppendAllText($"LOG SINC\\{DateTime.Now.ToString("yyyy-MM-dd hh-mm-ss")}.txt", $"STATUS: {status}\r\nMETODO: {metodo}\r\nERRO: {util.ExceptionString(ex)}\r\nJSON: {json}");
        }

        public virtual bool Send(long count) {
            return true;
        }

        protected virtual void OnSuccessSend(Query query) { 
        }

        protected virtual void OnErrorSend(Query query, Exception ex) { 
        }        
    }
}
