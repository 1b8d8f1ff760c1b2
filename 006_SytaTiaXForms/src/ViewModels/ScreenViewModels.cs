using System.Collections.Generic;
using SytaTia.XForms.Helpers.NI;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>The blank page of a Blank menu entry.</summary>
    public class BlankViewModel : ViewModelBase
    {
    }

    /// <summary>The user's private contacts.</summary>
    public class NIContactListViewModel : ViewModelBase
    {
    }

    /// <summary>The user's routes.</summary>
    public class NIRouteListViewModel : ViewModelBase
    {
    }

    /// <summary>Choosing a route or contact to show around me.</summary>
    public class NIRouteSelectionViewModel : ViewModelBase
    {
    }

    /// <summary>Push-topic switches.</summary>
    public class SettingsViewModel : ViewModelBase
    {
        public static readonly IList<string> Topics = new[] { "promotion", "event", "local", "sport", "tourism", "traffic" };
    }
}
