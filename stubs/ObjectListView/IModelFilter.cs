// Stand-in for the ObjectListView library (BrightIdeasSoftware): the model filter contract.
namespace BrightIdeasSoftware
{
    public interface IModelFilter
    {
        /// <summary>
        /// True when the model object is to stay in the list.
        /// </summary>
        bool Filter(object modelObject);
    }
}
