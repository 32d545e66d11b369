namespace BLL
{
    /// <summary>
    /// A button of the touch keypad of groups and products.
    /// </summary>
    public interface ButtonGrupoProduto
    {
        string getCor();
        string getDescricao();
    }
}
