/*
 * Pulls cloud changes made between the last complete sync event and a pending one, and applies
 * them to the local MySQL database. start first deletes the rows reported as deleted, then fetches
 * each model's data and inserts it in chunks, then optionally downloads product images. All
 * database work goes through the static BD helper; start opens its shared connection and always
 * closes and clears it in finally. Only a run that ends without an exception moves the pending
 * event into Completo, so after a failure the next call starts from the same point.
 */
using API;
using AcessoBD;
using BLL;
using CustomControls;
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using static CustomControls.Configuracao;

namespace ZalviDor
{
    class SincProdutos : Aguarde
    {
        #region Propriedadades

        BLL.Loja loja;
        BLL.Evento completo;
        BLL.Evento pendente;
        DateTime ini;
        DateTime fim;

        #endregion

        #region Eventos

        public BLL.Evento Completo
        {
            get
            {
                return completo; 
            }
            set
            {
                completo = value;
            }
        }
        public BLL.Evento Pendente 
        {
            get
            {
                return pendente; 
            }
            set
            {
                pendente = value;
            }
        }

        #endregion

        #region Construtores

        public SincProdutos(BLL.Loja loja, BLL.Evento completo)
        {
            this.loja = loja;
            this.completo = completo;

        }

        #endregion

        /// <summary>
        /// Prints "null" for whichever event is unset.
        /// </summary>
        public string status()
        {
            return string.Format("Última Completa: {0}\r\nPendente: {1}", completo == null ? "null" : completo.ToString(), pendente == null ? "null" : pendente.ToString());
        }

        public async Task start(API.nuvemAPI api, Token token, BLL.Evento p)
        {
            notify("Iniciando...");
            
            // completo must already be set, because its createdAt opens the window. The window
            // closes at the pending event's createdAt.
            pendente = p;

            ini = completo.createdAt;
            fim = pendente.createdAt;

            var models = new Models();

            BD.con = new MySqlConnection(clsAcessoDados.ObjBD.getConnection());
            BD.con.Open();

            var deleteds = await api.SyncDeletes(token, loja, ini, fim);

            foreach (var m in models.List)
            {
                // Deletion rows are matched to a model by comparing the model column with
                // tableNuvem case-insensitively.
                var onlyM = deleteds.AsEnumerable()
                    .Where(r => r.Field<string>("model").ToLower() == m.tableNuvem.ToLower())
                    .Select(r => r.Field<object>("deletedId").ToString()).ToList();
                    

                foreach (var id in onlyM)
                {
                    try
                    {
                        // Each deleted id is removed in its own transaction, and failures are
                        // swallowed. A bad delete therefore stops neither the other deletes nor
                        // the insert phase.
                        BD.executeTransaction(m.delete(id));
                    }
                    catch
                    {
                        //ignore
                    }
                }
            }

            try
            {
                foreach (var model in models.List)
                {
                    try
                    {
                        model.data = await model.sync(api, token, loja, ini, fim);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Erro ao recuperar os dados do modelo: " + model.tableLocal, e);
                    }

                    if (model.data != null && model.data.Rows.Count > 0)
                    {
                        string comando = null;

                        try
                        {
                            // Splits the rows into tables of at most 500 rows; for example, 1,200
                            // rows become chunks of 500, 500 and 200. A failure rolls back only
                            // the current chunk, and earlier chunks stay committed.
                            var data = model.data.AsEnumerable().ToChunks(500).Select(rows => rows.CopyToDataTable());

                            foreach (var _data in data)
                            {
                                comando = model.insert(_data);

                                // Setting BD.trans makes both execute calls join this transaction.
                                // Clearing it after the commit keeps later BD calls from reusing a
                                // finished transaction.
                                BD.trans = BD.con.BeginTransaction();
                                BD.execute(comando);
                                BD.execute(model.posInsert(_data));
                                BD.trans.Commit();
                                BD.trans = null;
                            }
                            
                        }
                        catch (Exception e)
                        {
                            // comando holds the most recent insert text built, or null if no
                            // insert text had been built yet.
                            Log.Write("LOG SINC", "comando.txt", comando);
                            throw new Exception("Erro ao inserir os dados do modelo: " + model.tableLocal, e);
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Log.Write("LOG SINC", "models list.txt", models.List);

                try
                {
                    // BD.trans is non-null only when the failure happened inside a chunk. A
                    // failure while fetching data therefore has nothing to roll back.
                    if (BD.trans != null)
                    {
                        BD.trans.Rollback();
                    }
                }
                catch (SqlException sqlEx)
                {
                    if (BD.trans.Connection != null)
                    {
                        notify("Erro com a sincronização!");
                        throw new Exception(string.Format("Erro tipo {0} durante o roll back da transação!", sqlEx.GetType()), new Exception(sqlEx.Message, e));
                    }
                }

                notify("Erro com a sincronização!");
                throw new Exception(string.Format("Erro tipo {0} durante a alteração dos dados!", e.GetType()), e);
            }
            finally
            {
                try
                {
                    // Errors while closing are ignored. The static connection and transaction are
                    // always cleared, so the next run opens a fresh connection.
                    BD.con.Close();
                }
                catch
                {
                    //ignore
                }

                BD.con = null;
                BD.trans = null;
            }

            // Images are fetched after the connection is closed, through the Produto instance used
            // in this run.
            if (pdvExibeImagens)
            {
                notify("Baixando imagens");

                await models.Produto.syncImages();
            }

            // Reached only when every phase succeeded, so the next run's window starts at this
            // pending event.
            completo = pendente;
            pendente = null;

            notify("Finalizada com sucesso! " + DateTime.Now.ToString());
        }
    }
}
