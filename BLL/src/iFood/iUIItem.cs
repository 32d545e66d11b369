namespace iFood
{
    /// <summary>
    /// A row of the order preview lists.
    /// </summary>
    public interface iUIItem
    {
        string UIName { get; }
        bool UISubitem { get; }
        string UITotal { get; }
    }
}
