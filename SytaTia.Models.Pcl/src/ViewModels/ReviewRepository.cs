/*
 * Holds an app id and an id, both stored by the constructor.
 */
namespace SytaTia.Models.Pcl.ViewModels
{
    class ReviewRepository
    {
        string appId;
        object id;

        public ReviewRepository(string appId, object id)
        {
            this.appId = appId;
            this.id = id;
        }
    }
}
