/*
 * Holds the state of one interactive CliSiTef exchange between a controller and the UI. This
 * covers the ref fields and byte buffer passed to ContinuaFuncaoSiTefInterativo, the decoded
 * message, the answer the UI writes into Resposta, and the fields collected so far, keyed by field
 * type. wait and notify share an AutoResetEvent, so a controller step blocks until the UI signals
 * it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using BLL;

namespace CTRL
{
    public class SiTefEventArgs : EventArgs
    {
        /// <summary>
        /// Starts unsignalled; each notify releases one wait, or the next one if none is waiting
        /// yet.
        /// </summary>
        private AutoResetEvent waitHandle;
        private sitef.operacoes operacao;
        private int retorno;
        private string mensagem;
        public int comando, tipoCampo, continua;
        public Int16 tamMinimo, tamMaxixmo;
        public byte[] buffer;
        private Dictionary<int, String> campos;
        private String resposta;

        public sitef.operacoes Operacao
        {
            get { return this.operacao; }
        }

        public Dictionary<int, string> Campos
        {
            get { return this.campos; }
        }

        public string Resposta
        {
            get { return this.resposta; }
            set { this.resposta = value; }
        }

        /// <summary>
        /// gerencial only sets the starting operation; addCampo may later switch it to
        /// Cancelamento.
        /// </summary>
        public SiTefEventArgs(bool gerencial)
        {
            this.operacao = gerencial ? sitef.operacoes.Gerencial : sitef.operacoes.Pagamento;
            this.comando = this.tipoCampo = this.continua = this.tamMinimo = this.tamMaxixmo = 0;
            this.buffer = new byte[20000];
            this.campos = new Dictionary<int, string>();
            this.waitHandle = new AutoResetEvent(false);
        }

        public bool Comprovante
        {
            // True only when the final return is 0 and field 121 has been collected.
            get { return this.retorno == 0 && this.campos.ContainsKey(121); }
        }

        public int Retorno
        {
            get { return this.retorno; }
            set { this.retorno = value; }
        }

        public void decodeMensagem()
        {
            // Reads UTF-8 bytes up to the first zero, then replaces the buffer with a fresh zeroed
            // one so the next call starts empty.
            this.mensagem = Encoding.UTF8.GetString(this.buffer, 0, this.getLengthMessage());
            this.buffer = new byte[20000];
        }

        /// <summary>
        /// Null or whitespace-only messages are ignored. A repeated field type keeps the latest
        /// value, and field type 110 marks the operation as a cancellation.
        /// </summary>
        public void addCampo()
        {
            if (this.mensagem == null) return;
            this.mensagem = this.mensagem.Trim();
            if (this.mensagem == String.Empty) return;
            if (this.campos.ContainsKey(this.tipoCampo))
                this.campos[this.tipoCampo] = this.mensagem;
            else this.campos.Add(this.tipoCampo, this.mensagem);
            if (this.tipoCampo == 110)
                this.operacao = sitef.operacoes.Cancelamento;
        }

        private int getLengthMessage()
        {
            int i;
            for (i = 0; this.buffer[i] != 0; i++) ;
            return i;
        }

        public int BufferLength
        {
            get { return this.buffer.Length; }
        }

        public string Mensagem
        {
            get { return this.mensagem; }
            set { this.mensagem = value; }
        }

        public void CopyRespostaToBuffer()
        {
            if (!String.IsNullOrEmpty(this.resposta))
            {
                // The bytes are written from position 0 with no terminator, so the zeros left by
                // decodeMensagem end the text. The answer is then cleared, so it is sent only
                // once.
                Encoding.UTF8.GetBytes(this.resposta).CopyTo(this.buffer, 0);
                this.resposta = String.Empty;
            }
        }

        public bool CapturaMascarado
        {
            // Field type 500 is the one the controllers treat as the supervisor password prompt.
            get { return this.comando == 41 || this.tipoCampo == 500; }
        }

        public void notify()
        {
            this.waitHandle.Set();
        }

        public void wait()
        {
            this.waitHandle.WaitOne();
        }
    }
}
