namespace SytaTia.XForms.ViewModels
{
    /// <summary>The blank page of a Blank menu entry.</summary>
    public class BlankViewModel : ViewModelBase
    {
    }

}
