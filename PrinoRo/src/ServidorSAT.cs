/*
 * Runs a background thread that sends or cancels sales through CTRL.ControlerSAT for entries read
 * from the sat_fila queue. Each pass handles every entry in the local list, then reads the queue
 * again through satFilaDAO, reports it, appends it and sleeps 500 ms. Results go out through three
 * events (queue, success and error), all raised on that thread, so subscribers that touch controls
 * must marshal to the UI thread. Start launches the thread, and Stop clears the flag that is
 * checked once per pass.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrinoRo
{
    class ServidorSAT
    {
        /// <summary>
        /// Set by Start and cleared by Stop; the worker sees the change only after it finishes its
        /// current pass and sleep.
        /// </summary>
        private bool start;
        private System.Threading.Thread objThread;
        private CTRL.ControlerSAT objSAT;
        /// <summary>
        /// Entries waiting to be sent, in queue order; after construction only the worker thread
        /// reads or writes this list.
        /// </summary>
        private List<sat_fila> objImpressao;

        public event EventHandler eventUpdateQueue;
        public event EventHandler eventUpdateSuccess;
        public event EventHandler eventUpdateError;

        public ServidorSAT()
        {
            this.objSAT = new CTRL.ControlerSAT(CustomControls.Configuracao.num_cx.ToString(),
                CustomControls.Configuracao.objUser, CustomControls.Configuracao.caixaSATCodigoAtivacao,
                CustomControls.Configuracao.caixaSATDiretorioMsg, true, true);
            this.objImpressao = new List<sat_fila>();
            // Created once here, and a Thread can be started only once, so calling Start again
            // after Stop throws instead of restarting the loop.
            this.objThread = new System.Threading.Thread(imprimirSAT);
        }

        public void Start()
        {
            this.start = true;
            this.objThread.Start();
        }

        public void Stop()
        {
            this.start = false;
        }

        private void imprimirSAT()
        {
            List<sat_fila> objFila;
            while (this.start)
            {
                // Handles entries front first: with [A, B], A is removed and processed before B,
                // and the list is empty before the queue is read again.
                while (this.objImpressao.Count > 0)
                {
                    sat_fila objSat = this.objImpressao[0];
                    this.objImpressao.RemoveAt(0);

                    try
                    {
                        // When Cod_mov is 0, the order and client come from the tab looked up by
                        // Num_seq_ped; otherwise the movement is read again and the entry's
                        // Cpf_cnpj is copied onto its order before sending.
                        if (objSat.ObjMovimento.Cod_mov == 0)
                        {
                            comanda objComanda = AcessoBD.pdvDAO.retornaComandaNSP(objSat.Num_seq_ped.ToString());
                            objSat.setDados(objComanda.ObjPedido, objComanda.ObjCliente);
                        }
                        else
                        {
                            objSat.ObjMovimento = AcessoBD.caixaDAO.getMovimento(1, objSat.Num_seq_ped);
                            objSat.ObjMovimento.ObjPedido.Cpf_cnpj = objSat.Cpf_cnpj;
                        }

                        // The success event carries the cancellation CFe for a cancellation and
                        // the sale CFe otherwise, both read from the order after the call returns.
                        if (objSat.Cancelamento)
                        {
                            objSAT.cancelarVenda(objSat.ObjMovimento);
                            this.updateSuccess(objSat.ObjMovimento, objSat.ObjMovimento.ObjPedido.ObjCFeCancelamento);
                        }
                        else
                        {
                            objSAT.enviarVenda(objSat.ObjMovimento);
                            this.updateSuccess(objSat.ObjMovimento, objSat.ObjMovimento.ObjPedido.ObjCFe);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure becomes an error event for that order, so one bad item does
                        // not stop the loop. The order comes from the queue entry: a failure before
                        // the tab or movement is loaded leaves the movement without one.
                        this.updateError(objSat.Num_seq_ped, ex.Message);
                    }
                }

                try
                {
                    // Read only after the list is empty, and reported before it is added, so the
                    // event shows exactly what this pass picked up.
                    objFila = AcessoBD.satFilaDAO.getFilaCFe();
                    this.updateQueue(objFila);
                    this.objImpressao.AddRange(objFila);
                }
                catch (Exception)
                {
                    // The queue is read again on the next pass.
                }

                // Sets the pause between passes, which is also how long a Stop can wait to be seen
                // when the queue is empty.
                System.Threading.Thread.Sleep(500);
            }
        }

        private void updateQueue(List<sat_fila> objSats)
        {
            // No event is raised for an empty read or when nobody has subscribed; the caller still
            // queues the entries in both cases.
            if (this.eventUpdateQueue != null && objSats.Count > 0)
            {
                // Builds one row per entry with four columns: Id, Num_seq_ped, Cpf_cnpj and the
                // kind; two entries give a 2×4 array.
                string[,] fila = new string[objSats.Count, 4];
                for (int i = 0; i < objSats.Count; i++)
                {
                    fila[i, 0] = objSats[i].Id.ToString();
                    fila[i, 1] = objSats[i].Num_seq_ped.ToString();
                    fila[i, 2] = objSats[i].Cpf_cnpj;
                    fila[i, 3] = objSats[i].Cancelamento ? "Cancelamento" : "Venda";
                }
                this.eventUpdateQueue(this, new SATQueueEventArgs(objSats.Count, fila));
            }
        }

        private void updateSuccess(movimento objMov, sat_cfe objCFe)
        {
            if (this.eventUpdateSuccess != null)
            {
                // The order number is read from the movement's order, not from the queue entry.
                this.eventUpdateSuccess(this, new SATSuccessEventArgs(objMov.ObjPedido.Num_seq_ped, objCFe));
            }
        }

        private void updateError(int num_seq_ped, string erro)
        {
            if (this.eventUpdateError != null)
            {
                this.eventUpdateError(this, new SATErrorEventArgs(num_seq_ped, erro));
            }
        }
    }

    /// <summary>
    /// Queue snapshot for subscribers; as built by updateQueue, Count equals the number of rows in
    /// Fila.
    /// </summary>
    public class SATQueueEventArgs : EventArgs
    {
        private int count;
        private string[,] fila;

        public int Count { get { return this.count; } }
        public string[,] Fila { get { return this.fila; } }

        public SATQueueEventArgs(int count, string[,] fila)
        {
            this.count = count;
            this.fila = fila;
        }
    }

    /// <summary>
    /// Failure report: the order's sequence number and the exception message.
    /// </summary>
    public class SATErrorEventArgs : EventArgs
    {
        private int num_seq_ped;
        private string msgErro;

        public int Num_seq_ped { get { return this.num_seq_ped; } }
        public string MsgErro { get { return this.msgErro; } }

        public SATErrorEventArgs(int num_seq_ped, string msgErro)
        {
            this.num_seq_ped = num_seq_ped;
            this.msgErro = msgErro;
        }
    }

    /// <summary>
    /// Success report: the order's sequence number and the CFe produced by the send or the
    /// cancellation.
    /// </summary>
    public class SATSuccessEventArgs : EventArgs
    {
        private int num_seq_ped;
        private sat_cfe objCFe;

        public int Num_seq_ped { get { return this.num_seq_ped; } }
        public sat_cfe ObjCFe { get { return this.objCFe; } }

        public SATSuccessEventArgs(int num_seq_ped, sat_cfe objCFe)
        {
            this.num_seq_ped = num_seq_ped;
            this.objCFe = objCFe;
        }
    }
}
