namespace BLL
{
    /// <summary>
    /// A line shown in the PDV grid and on receipts: an item, a payment, a cash movement, a TEF
    /// line, free text or a title.
    /// </summary>
    public interface iItemPdv
    {
        int get_iItemPdv_Index();
        string get_iItemPdv_Num();
        string get_iItemPdv_Quantidade();
        string get_iItemPdv_Descricao();
        string get_iItemPdv_ValorUnitario();
        string get_iItemPdv_ValorTotal();
        int get_iItemPdv_ComandaOriginal();
        void is_iItemPdv_Consulta();
        bool get_iItemPdv_Consulta();
    }
}
