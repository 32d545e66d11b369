/*
 * Carries one payload for a send and MaxId, the highest local id it covers. The payload is either
 * a model object serialized on demand or a ready JSON string. The parameterless form carries no
 * data; the senders below return it when nothing is pending, and ExistData reports it as false.
 * ResponseString and NuvemId are settable by callers and hold no logic.
 */
using API;
using BLL;
using System;
using System.Globalization;
using System.Reflection;
using static CustomControls.Configuracao;

namespace ZalviDor
{
    public class Query
    {
        public Query(iCodigo model)
        {
            Model = model;
            if (Model != null)
            {
                // MaxId comes from the model's getCodigo value converted to long. A null model
                // leaves MaxId at 0.
                MaxId = Convert.ToInt64(model.getCodigo());
            }
        }
        public Query(string json,long maxId = 0)
        {
            StringJSON = json;
            MaxId = maxId;
        }

        public Query() { }

        public string StringJSON { get; }
        public iCodigo Model { get; }
        public long MaxId { get; }

        public bool ExistData => Model != null || !string.IsNullOrEmpty(StringJSON);

        public string JSON
        {
            get
            {
                // A model takes priority over StringJSON. An empty StringJSON is returned as ""
                // rather than throwing, even though ExistData treats it as no data.
                if (Model != null)
                {
                    return util.JSONserialize(Model);
                }

                if (StringJSON != null)
                {
                    return StringJSON;
                }

                throw new Exception("Erro ao converter dados em JSON, Model e Table nulos.");
            }
        }

        string responseString;
        public string ResponseString
        {
            get { return responseString; }
            set { responseString = value; }
        }

        long nuvemId;
        public long NuvemId
        {
            get { return nuvemId; }
            set { nuvemId = value; }
        }

        static CultureInfo culture = new CultureInfo("en-US");
       

        public void AddLojaId(Loja loja)
        {
            // Only model-based queries receive lojaId. JSON-string queries are left unchanged, so
            // the senders write lojaId into their JSON themselves.
            if (Model != null)
            {
                var prop = Model.GetType().GetProperty("lojaId", BindingFlags.Public | BindingFlags.Instance);
                if(null != prop && prop.CanWrite)
                {
                    prop.SetValue(Model, loja.id);
                }
                else
                {
                    throw new Exception("Erro ao atribuir lojaId, verifique se o modelo possui o atributo publico.");
                }
            }
        }
    }
}
