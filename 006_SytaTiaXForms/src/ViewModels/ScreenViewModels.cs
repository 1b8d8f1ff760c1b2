using System.Collections.Generic;
using SytaTia.XForms.Helpers.NI;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>The blank page of a Blank menu entry.</summary>
    public class BlankViewModel : ViewModelBase
    {
    }

    /// <summary>Push-topic switches.</summary>
    public class SettingsViewModel : ViewModelBase
    {
        public static readonly IList<string> Topics = new[] { "promotion", "event", "local", "sport", "tourism", "traffic" };
    }
}
