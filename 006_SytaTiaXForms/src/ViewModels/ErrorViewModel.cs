using System.Threading.Tasks;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>
    /// Tells the user that a screen could not be shown.
    /// </summary>
    public class ErrorViewModel : ViewModelBase
    {
        string errorMessage;

        public string PageTitle => "Fehler";

        public string ErrorMessage { get => errorMessage; set { errorMessage = value; RaisePropertyChanged(() => ErrorMessage); } }

        public override Task InitializeAsync(object navigationData)
        {
            ErrorMessage = navigationData as string ?? "Es ist ein unbekannter Fehler aufgetreten.";
            return Task.CompletedTask;
        }
    }
}
