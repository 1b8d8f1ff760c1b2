using System;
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

        /// <summary>The failed load's exception: a LoadException says what is missing, any other failure that nothing could be loaded.</summary>
        public override Task InitializeAsync(object navigationData)
        {
            ErrorMessage = navigationData is Services.LoadException missing ? missing.Message
                : navigationData is Exception ? "Die Daten konnten nicht geladen werden."
                : "Es ist ein unbekannter Fehler aufgetreten.";
            return Task.CompletedTask;
        }
    }
}
