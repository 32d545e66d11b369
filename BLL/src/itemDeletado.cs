/*
 * Extends item with deletion data: who deleted it, when, why and in which store.
 * retornaItemDeletado loads it from a DataRow. The JsonProperty members shape its JSON, adding the
 * deleter's cloud id and the deletion time in UTC.
 */
using Newtonsoft.Json;
using System;
using System.Data;

namespace BLL
{
    public class itemDeletado : item
    {
        private int func_del_it;
        private DateTime dt_hr_del_it;

        cliente objDeletadoPor;

        [JsonProperty(PropertyName = "lojaId")]
        public int lojaId { get; set; }

        [JsonProperty("motivo")]
        private string motivo;

        public itemDeletado(item i) : base(i)
        {
        }

        public int Func_del_it
        {
            get { return this.func_del_it; }
        }

        public cliente ObjDeletadoPor
        {
            get { return objDeletadoPor; }
            set { objDeletadoPor = value; }
        }

        [JsonProperty("deletadoPorId")]
        public int Nuvem_deletadoPorId
        {
            // ObjDeletadoPor must be set before serializing, because this getter dereferences it.
            get { return objDeletadoPor.NuvemId; }
        }

        public static itemDeletado retornaItemDeletado(DataRow row)
        {
            // Each column is turned into a string before conversion; a DBNull in func_del_it or
            // dt_hr_del_it becomes an empty string, which Convert rejects with FormatException.
            return new itemDeletado(item.retornaItem(row))
            {
                func_del_it = Convert.ToInt32(row["func_del_it"].ToString()),
                dt_hr_del_it = Convert.ToDateTime(row["dt_hr_del_it"].ToString()),
                motivo = row["motivo"].ToString()
            };
        }


        [JsonProperty("deletado_em")]
        public DateTime nuvem_deletado_em
        {
            // A time of Unspecified kind, as parsed from a string with no offset, is treated as
            // local before it is converted.
            get { return dt_hr_del_it.ToUniversalTime(); }
        }
    }
}
