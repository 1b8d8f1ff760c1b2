/*
 * Internal class that keeps an app id and an object-typed id passed to its constructor.
 */
using System;

namespace SytaTia.Models.Std.ViewModels
{
    class ReviewRepository
    {
        private string appId;
        private object id;

        public ReviewRepository(String appId, Object id)
        {
            this.appId = appId;
            this.id = id;
            
        }
    }
}
