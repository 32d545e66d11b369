/*
 * A product question with its list of answer options and the minimum and maximum number of
 * selections allowed. Selection state lives in each answer's Qtd_selecionada, and the counting
 * methods sum those against qtd_min and qtd_max. JSON is opt-in: id is never written, and
 * repetir_resposta goes out as 0 or 1.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;


namespace BLL
{
    [JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class pergunta : iCodigo, ICloneable
    {
        int id;
        [JsonProperty(PropertyName = "descricao")]
        string descricao;
        [JsonProperty(PropertyName = "qtd_min")]
        int qtd_min;
        [JsonProperty(PropertyName = "qtd_max")]
        int qtd_max;
        [JsonProperty(PropertyName = "respostas")]
        List<pergunta_resposta> respostas;
        bool repetir_resposta;
        /// <summary>
        /// Getter-only, so Newtonsoft writes it but cannot set it when reading, and
        /// repetir_resposta keeps its default after deserializing.
        /// </summary>
        [JsonProperty(PropertyName = "repetir_resposta")]
        public int app_repetir_resposta { get => repetir_resposta ? 1 : 0; }

        public pergunta()
        {
            respostas = new List<pergunta_resposta>();
        }

        /// <summary>
        /// The respostas list is stored as passed, not copied; Convert.ToInt32 throws on
        /// non-numeric id, qtd_min or qtd_max.
        /// </summary>
        public pergunta(string id, string descricao, string qtd_min, string qtd_max, string repetir_resposta, List<pergunta_resposta> respostas)
        {
            this.id = Convert.ToInt32(id);
            this.descricao = descricao;
            this.qtd_min = Convert.ToInt32(qtd_min);
            this.qtd_max = Convert.ToInt32(qtd_max);
            this.repetir_resposta = util.Boolean(repetir_resposta);
            this.respostas = respostas;
        }

        public decimal ValorMinimo
        {
            // Sums the cheapest qtd_min answers. Example: values 3, 1, 2 with qtd_min 2 give 1 + 2
            // = 3. With fewer answers than qtd_min, Take sums them all.
            get { return qtd_min == 0 ? 0 : respostas.OrderBy(r => r.Valor).Take(qtd_min).Sum(r => r.Valor); }
        }

        public int Id { get => id; set => id = value; }
        public string Descricao { get => descricao; set => descricao = value; }
        public int Qtd_min { get => qtd_min; set => qtd_min = value; }
        public int Qtd_max { get => qtd_max; set => qtd_max = value; }
        public List<pergunta_resposta> Respostas { get => respostas; set => respostas = value; }
        public bool Repetir_resposta { get => repetir_resposta; set => repetir_resposta = value; }

        public int getQtdRespostas()
        {
            return Respostas.Select(p => p.Qtd_selecionada).Sum();
        }

        public bool podeSelecionar()
        {
            // Counts every selection across all answers, so with qtd_max 0 nothing can ever be
            // selected.
            return getQtdRespostas() < qtd_max;
        }

        public bool obrigatoriaSemResposta()
        {
            return Qtd_min > 0 && getQtdRespostas() < Qtd_min;
        }

        public object getCodigo()
        {
            return id;
        }
        public object Clone()
        {
            // MemberwiseClone would share the respostas list, so the copy gets a new list from
            // Extension.Clone instead.
            pergunta r = (pergunta)MemberwiseClone();            
            if (respostas != null)
                r.respostas = Extension.Clone<pergunta_resposta>(respostas).ToList();
            return r;
        }
    }
}
