/*
 * A type that can copy itself: Clone returns another prototype.
 */
namespace BLL
{
    public interface prototype
    {
        prototype Clone();
    }
}
