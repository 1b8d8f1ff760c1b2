/*
 * Read-only view of an app's id and its list of card view models.
 */
using System.Collections.Generic;


namespace SytaTia.Models.Std.ViewModels
{
    public interface IActivityStream
    {
        List<CardViewModel> Cards { get; }
        string AppId { get; }

    }
}
