/*
 * Puts the shared Acr.UserDialogs instance behind an interface, so that view models can show an
 * alert or a yes/no question and await the user's answer; the locator registers one DialogService
 * for the whole app.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;

namespace SytaTia.XForms.Services
{
    public interface IDialogService
    {
        Task ShowAlertAsync(string message, string title, string buttonLabel);
        Task<bool> ShowConfirmAsync(string message, string title, string okText, string cancelText);
    }

    /// <summary>
    /// Alerts and confirms through Acr.UserDialogs.
    /// </summary>
    public class DialogService : IDialogService
    {
        public Task ShowAlertAsync(string message, string title, string buttonLabel)
            => UserDialogs.Instance.AlertAsync(message, title, buttonLabel);

        /// <summary>
        /// Completes with true when the user taps okText.
        /// </summary>
        public Task<bool> ShowConfirmAsync(string message, string title, string okText, string cancelText)
            => UserDialogs.Instance.ConfirmAsync(message, title, okText, cancelText);
    }
}
