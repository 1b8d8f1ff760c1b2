/*
 * Read-only access to a stream's cards and its app id.
 */
using System.Collections.Generic;

namespace SytaTia.Models.Pcl.ViewModels
{
    public interface IActivityStream
    {
        List<CardViewModel> Cards { get; }
        string AppId { get; }
    }
}
