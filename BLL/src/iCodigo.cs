namespace BLL
{
    /// <summary>
    /// An entity with a database key.
    /// </summary>
    public interface iCodigo
    {
        object getCodigo();
    }
}
