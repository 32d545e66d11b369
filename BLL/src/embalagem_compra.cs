/*
 * Holds a code, a description, an EAN, an entry quantity, a linked produto and a ModoVinculacao
 * value. It can be built from strings or from a DataRow. msgInvalido requires a produto and a
 * positive quantity, and valida checks that result.
 */
using System;
using System.Data;

namespace BLL
{
    public class embalagem_compra
    {
        /// <summary>
        /// The members take the default values 0, 1 and 2, which is how the numeric modoVincula
        /// text maps onto them.
        /// </summary>
        public enum ModoVinculacao
        {
            Multiplica,
            Sempre,
            Fixo
        }
        private Int32 cod_emb_comp;
        private String desc_emb_comp;
        private String ean_emb_comp;
        private produto objProd;
        private Decimal qtd_entrada_emb_comp;
        private ModoVinculacao modoVincula;

        public int Cod_emb_comp { get { return cod_emb_comp; } set { cod_emb_comp = value; } }
        public string Desc_emb_comp { get { return desc_emb_comp; } set { desc_emb_comp = value; } }
        public string Ean_emb_comp { get { return ean_emb_comp; } set { ean_emb_comp = value; } }
        public produto ObjProd { get { return objProd; } set { objProd = value; } }
        public decimal Qtd_entrada_emb_comp { get { return qtd_entrada_emb_comp; } set { qtd_entrada_emb_comp = value; } }
        public ModoVinculacao ModoVincula { get { return modoVincula; } set { modoVincula = value; } }

        public embalagem_compra() { }
        public embalagem_compra(String ean_emb_comp)
        {
            this.ean_emb_comp = ean_emb_comp;
        }
        public embalagem_compra(String cod_emb_comp, String desc_emb_comp, String ean_emb_comp, produto objProd,
            String qtd_entrada_emb_comp, String modoVincula)
        {
            Int32.TryParse(cod_emb_comp, out this.cod_emb_comp);
            this.desc_emb_comp = desc_emb_comp;
            this.ean_emb_comp = ean_emb_comp;
            this.objProd = objProd;
            Decimal.TryParse(qtd_entrada_emb_comp, out this.qtd_entrada_emb_comp);
            // Null or empty text becomes 0, which is Multiplica. Other text goes through
            // Convert.ToInt16, which throws on non-numeric input. Enum.ToObject accepts numbers
            // outside 0-2 without complaint.
            this.modoVincula = (ModoVinculacao)Enum.ToObject(typeof(ModoVinculacao), Convert.ToInt16(string.IsNullOrEmpty(modoVincula) ? "0" : modoVincula));
        }

        public Boolean valida()
        {
            // Returns true only when msgInvalido reports no problem.
            return msgInvalido() == String.Empty;
        }
        public String msgInvalido()
        {
            String inv = String.Empty;
            if (this.objProd == null)
            {
                inv += "Produto inválido\r\n";
            }
            if (this.qtd_entrada_emb_comp <= 0)
            {
                inv += "Quantidade inválida";
            }
            // Messages accumulate in order. For example, no product and a quantity of 0 give
            // "Produto inválido\r\nQuantidade inválida". When only the product message is present,
            // Trim drops its trailing line break.
            return inv.Trim();
        }

        public static embalagem_compra retornaUm(DataRow row)
        {
            // The same row is also handed to produto.retornaProduto, so it must carry whatever
            // columns that method reads.
            return new embalagem_compra(
                row["cod_emb_comp"].ToString(),
                row["desc_emb_comp"].ToString(),
                row["ean_emb_comp"].ToString(),
                produto.retornaProduto(row),
                row["qtd_entrada_emb_comp"].ToString(),
                row["modoVincula"].ToString()
            );
        }
    }
}
